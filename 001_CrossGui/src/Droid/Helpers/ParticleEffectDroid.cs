/*
 * Plays a short animation of a bullet hole with particles moving out from it in an ImageView.
 * SetSize must run first: it sets the drawing area to half the given size, loads the bullet bitmap
 * and creates the reusable temp bitmap and canvas. SetParticles then gives each particle its own
 * random Vector and scales the bullet to the first particle's width. Start records the frame count
 * and, when nothing is playing, ShowFrames resets the vectors and on a background task builds one
 * new bitmap per frame, posts it to the UI thread and waits FrameTime milliseconds between frames.
 * At the end Renew shows the blank temp bitmap and isStarted is cleared; the single canvas is
 * retargeted between temp and every new frame bitmap.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using System;
using System.Threading.Tasks;

namespace RenvaLia.Droid.Helpers
{
    public class ParticleEffectDroid
    {
        Activity activity;

        ImageView view;

        public int Widht = 0;
        public int Height = 0;
        int CenterX = 0;
        int CenterY = 0;

        Bitmap bullet;

        volatile Bitmap tempBullet;
        volatile Bitmap temp;
        volatile Canvas canvas;

        volatile Bitmap[] particles;
        volatile Vector[] vectors;

        /// <summary>
        /// Largest random step in pixels per frame on each axis before the particle-width push in
        /// Vector.Clear.
        /// </summary>
        const float DEVIATION = 30f;
        float bx;
        float by;
        /// <summary>
        /// Milliseconds between frames, so 100 frames take about 3 seconds plus drawing time.
        /// </summary>
        const int FrameTime = 30;

        /// <summary>
        /// Set by Start and cleared when the background task ends; it keeps a second Start from
        /// launching another playback loop.
        /// </summary>
        public volatile bool isStarted = false;
        public volatile int count = 0;
        public volatile int frames = 0;

        Paint paint;

        float Scale = 1f;

        public ParticleEffectDroid(Activity activity, ImageView view)
        {
            this.activity = activity;
            this.view = view;
            paint = new Paint();
        }

        public void SetSize(int width, int hight)
        {
            // Example: SetSize(800, 600) gives a 400 by 300 area with its center at (200, 150).
            Widht = width / 2;
            Height = hight / 2;
            CenterX = width / 4;
            CenterY = hight / 4;
            bullet = ImgConverter.GetBitmapByName("bullet_hole");
            temp = Bitmap.CreateBitmap(Widht, Height, Bitmap.Config.Argb8888);
            canvas = new Canvas(temp);
        }

        public void SetParticles(Bitmap[] particles)
        {
            this.particles = particles;
            vectors = new Vector[particles.Length];
            int a = 0;
            foreach (var particle in particles)
            {
                // One Vector per particle, so vectors[i] moves particles[i].
                vectors[a] = new Vector(DEVIATION);
                a++;
            }
            // The bullet is scaled square to the first particle's width, and all particles must be
            // non-empty because index 0 is read.
            tempBullet = Bitmap.CreateScaledBitmap(bullet, particles[0].Width, particles[0].Width, true);
            // The bullet sits near the center, shifted by a quarter of vector 0's current step;
            // later Reset calls re-randomize the steps but do not move this position.
            bx = (CenterX - tempBullet.Width / 2) + vectors[0].stepX / 4;
            by = (CenterY - tempBullet.Height / 2) + vectors[0].stepY / 4;
        }

        /// <summary>
        /// Fills an array of the given size with the same bitmap reference in every slot, then
        /// reuses the array overload.
        /// </summary>
        public void SetParticles(Bitmap particle, int size)
        {
            particles = new Bitmap[size];
            int a = 0;
            // The loop only uses the array's length; every slot is still null while it runs.
            foreach (var prt in particles)
            {
                particles[a] = particle;
                a++;
            }
            SetParticles(particles);
        }

        public void Start(int frames = 100, float scale = 1f)
        {
            Scale = scale;
            // frames is stored even when an animation is already running; the running loop rereads
            // it on each pass, so a second Start changes the length of the current playback.
            this.frames = frames;
            if (isStarted)
                return;
            isStarted = true;
            ShowFrames();
        }

        public void ShowFrame(Bitmap bitmap)
        {
            activity.RunOnUiThread(() =>
            {
                view.SetImageBitmap(bitmap);
            });
        }

        /// <summary>
        /// Plays frames that were built beforehand, with the same timing and alpha rules as the
        /// overload below.
        /// </summary>
        void ShowFrames(Bitmap[] bitmaps)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    for (int i = 0; i < bitmaps.Length; i++)
                    {
                        int n = i;
                        activity.RunOnUiThread(() =>
                        {
                            // Only the final index satisfies n > Length - 2, so the last frame
                            // alone is shown at half alpha (128).
                            if (n > bitmaps.Length - 2)
                                view.SetAlpha(128);
                            else
                                view.SetAlpha(255);
                            if (n < bitmaps.Length)
                                view.SetImageBitmap(bitmaps[n]);
                        });
                        Task.Delay(FrameTime).Wait();
                    }
                    Renew();
                }
                catch (Exception ex)
                {
                    isStarted = false;
                }
                isStarted = false;
            });
        }

        void ShowFrames()
        {
            // Runs on the caller's thread so every particle starts from the center before the
            // first frame is built.
            Reset();
            Task.Factory.StartNew(() =>
            {
                try
                {
                    for (int i = 0; i < frames; i++)
                    {
                        // Each frame gets a new bitmap, and n copies i, so every posted lambda
                        // shows its own frame and index even if it runs after the loop has moved
                        // on.
                        var b = CreateFrame();
                        int n = i;
                        activity.RunOnUiThread(() =>
                        {
                            // With the default 100 frames, frame 99 is drawn at alpha 128 and all
                            // earlier ones at 255.
                            if (n > frames - 2)
                                view.SetAlpha(128);
                            else
                                view.SetAlpha(255);
                            if (n < frames)
                                view.SetImageBitmap(b);
                        });
                        Task.Delay(FrameTime).Wait();
                    }
                    // Renew clears and shows the empty temp bitmap before isStarted drops.
                    Renew();
                }
                catch (Exception ex)
                {
                    isStarted = false;
                }
                isStarted = false;
            });
        }

        /// <summary>
        /// Builds every frame up front into an array, for use with the array overload of
        /// ShowFrames.
        /// </summary>
        Bitmap[] CreateFrames()
        {
            Reset();
            Bitmap[] frames = new Bitmap[this.frames];
            for (int i = 0; i < this.frames; i++)
            {
                frames[i] = CreateFrame();
            }
            return frames;
        }

        Bitmap CreateFrame(Bitmap bitmap = null)
        {
            if (bitmap == null)
                bitmap = Bitmap.CreateBitmap(Widht, Height, Bitmap.Config.Argb8888);
            // The shared canvas is pointed at the target bitmap, so it must not be drawing
            // anything else at the same time.
            canvas.SetBitmap(bitmap);
            canvas.DrawBitmap(tempBullet, bx, by, paint);
            for (int i = 0; i < particles.Length; i++)
            {
                var a = particles[i];
                // Each particle is centered on CenterX/CenterY plus its vector's offset; the
                // offset is 0 in the first frame after Reset and grows by one step per frame.
                var x = (CenterX + vectors[i].X - a.Width / 2);
                var y = (CenterY + vectors[i].Y - a.Height / 2);
                canvas.DrawBitmap(a, x, y, paint);
                // Advancing after drawing means frame k draws particle i at k times its step from
                // the center.
                vectors[i].Next();
            }
            return bitmap;
        }

        public void Renew()
        {
            // Reset erases temp to transparent and points the canvas back at it, so the view ends
            // on an empty image.
            Reset();
            activity.RunOnUiThread(() =>
            {
                view.SetImageBitmap(temp);
            });
        }

        public void Reset()
        {
            try
            {
                temp.EraseColor((int)Color.Transparent);
                canvas.SetBitmap(temp);
                int size = 0;
                // The particle width is passed to each Vector so horizontal steps start at least
                // that far from zero.
                if (particles != null)
                    size = particles[0].Width;
                foreach (var item in vectors)
                {
                    item.Clear(size);
                }
            }
            catch (Exception e)
            {
                // Exceptions are swallowed, for example when SetSize or SetParticles have not run
                // yet.
                e.ToString();
            }
        }

        public void Clear()
        {
            if (particles == null)
            {
                return;
            }
            for (int a = 0; a < particles.Length; a++)
            {
                // Recycles every entry; after SetParticles(Bitmap, int) all entries are the same
                // bitmap.
                particles[a].Recycle();
                particles[a] = null;
            }
            particles = null;
        }
    }

    /// <summary>
    /// Position and per-frame step of one particle, relative to the animation center.
    /// </summary>
    public class Vector
    {
        /// <summary>
        /// Shared by all vectors and locked in Clear because frames are built on background tasks.
        /// </summary>
        static readonly Random random = new Random();

        public float X, Y, stepX, stepY;

        public float deviation;

        public Vector(float deviation = 5f)
        {
            this.deviation = deviation;
            Clear();
        }

        public void Clear(int size = 0)
        {
            X = 0;
            Y = 0;
            lock (random)
            {
                // Uniform in [-deviation, deviation); with DEVIATION 30 each step is between -30
                // and just under 30 pixels.
                stepX = (float)random.NextDouble() * deviation * 2 - deviation;
                stepY = (float)random.NextDouble() * deviation * 2 - deviation;
            }
            // Pushes stepX away from zero by size: with size 16, a step of 10 becomes 26 and -4
            // becomes -20, while stepY is left as drawn.
            if (stepX > 0)
                stepX += size;
            if (stepX < 0)
                stepX -= size;
        }

        public void Next()
        {
            X += stepX;
            Y += stepY;
        }
    }
}
