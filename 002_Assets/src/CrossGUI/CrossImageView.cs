/*
 * Declares an image view that loads pictures from several sources, fades or switches frames, and
 * plays frame animations built from image names or CrossImage arrays.
 */
namespace RenvaLia.CrossGUI
{
    public interface CrossImageView : CrossView
    {
        CrossImage Image { set; }
        void SetImage(string name);
        void SetImageBase64(string base64data);
        void SetImageByUrl(string URL);
        void SetImageData(byte[] data);
        void SetAnimation(string[] names, int frameDuration = 40);
        void SetAnimation(CrossImage[] images, int frameDuration = 40);

        void AnimatedShow(bool show, int duration = 300);
        void AnimatedShow(string name, int duration = 300);
        void AnimatedShowFrame(int id, int duration = 300);
        

        void StartAnimation(int time = 40);
        /// <summary>
        /// A call with one int binds to StartAnimation(int time), and one with two ints binds here
        /// rather than to the frame range, since C# prefers overloads needing no default arguments;
        /// pass replay to play a range.
        /// </summary>
        void StartAnimation(int time, int replay = 1);
        void StartAnimation(int firstFrame, int lastFrame, int replay = 1);
        void StartAnimation(int[] framesList, int replay = 1);
        void ShowFrame(int frameId);
        void StopAnimation();
        void Dispose();

    }

}
