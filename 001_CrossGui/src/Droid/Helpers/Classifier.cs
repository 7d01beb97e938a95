/*
 * Contract for image classifiers: a bitmap goes in, a list of Recognition results comes out, plus
 * logging, thread and shutdown controls.
 */
using System.Collections.Generic;
using Android.Graphics;
using RenvaLia.PCLHelpers.Helpers;

namespace RenvaLia.Droid.Helpers
{
    public interface Classifier
    {
        List<Recognition> recognizeImage(Bitmap bitmap);

        void enableStatLogging(bool debug);

        string getStatString();

        void close();

        void setNumThreads(int num_threads);

        void setUseNNAPI(bool isChecked);
    }
}
