/*
 * Declares what each cross-platform view offers: background image or color, transparency, rotation
 * and scale, showing and enabling, posting an Action, size and name queries, offset animation,
 * vibration and touch callbacks.
 */
using System;


namespace RenvaLia.CrossGUI
{
    public interface CrossView
    {
        void SetBackImage(string name);
        void SetBackImageBase64(string data);
        void SetBackImageByUrl(string URL);
        void SetBackColor(int color);
        void SetTransparent(float value);
        void Rotate(float rotate);
        void Scale(float scale);
        void Show(bool show);
        bool IsShow();
        void Avaible(bool value);
        void Post(Action action);
        int GetWidth();
        int GetHeigth();
        string GetName();
        /// <summary>
        /// Moves the view between start and end offsets over duration, can call animationStoped and
        /// can hide it afterwards.
        /// </summary>
        void Animation(float startXdelta, float startYdelta, float endXdelta, float endYdelta, int duration = 300, int repeat = 0, Action animationStoped = null, bool hideAfter = false);
        void Vibration(float intesity, int duration);
        void OnTouchDown(Action action);
        void OnTouchUp(Action action);
    }
}
