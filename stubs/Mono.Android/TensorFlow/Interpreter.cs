// Stand-in for Xamarin.TensorFlow.Lite's Interpreter, for running the app here.
// No served package runs TensorFlow Lite: this one runs no network and writes zero detections (all outputs zero, count 0).
using System.Collections.Generic;

namespace Xamarin.TensorFlow.Lite
{
    public class Interpreter : Java.Lang.Object
    {
        public Interpreter(Java.Nio.ByteBuffer model) { }

        public void RunForMultipleInputsOutputs(Java.Lang.Object[] inputs, IDictionary<Java.Lang.Integer, Java.Lang.Object> outputs)
        {
            foreach (var o in outputs.Values)
                if (o is Java.Nio.ByteBuffer b)
                    for (int i = 0; i + 4 <= b.Capacity(); i += 4) b.PutFloat(i, 0f);
        }
    }
}
