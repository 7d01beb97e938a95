/*
 * Runs an SSD object detector with TensorFlow Lite on a square RGB image and turns its output into
 * labelled boxes. create reads the labels and the model from assets and allocates the input buffer
 * and four output buffers once; the caller then fills Bytes and calls recognizeImage, which copies
 * Bytes in, runs the interpreter and reads the outputs back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content.Res;
using Java.Nio;
using RenvaLia.PCLHelpers.Helpers;
using Xamarin.TensorFlow.Lite;

namespace RenvaLia.Droid.TF
{
    // Детектор объектов TensorFlow Lite (SSD MobileNet, квантованная модель uint8)
    sealed internal class TFObjectDetection
    {
        const int NUM_DETECTIONS = 10;
        // первая строка labelmap.txt - "???"
        const int LABEL_OFFSET = 1;

        int inputSize;
        List<string> labels = new List<string>();
        Interpreter tfLite;
        ByteBuffer imgData;
        // 0 - рамки (top, left, bottom, right от 0 до 1), 1 - классы, 2 - точность, 3 - количество
        ByteBuffer[] outputs;

        // RGB входного изображения inputSize x inputSize
        public byte[] Bytes;

        public static TFObjectDetection create(AssetManager assets, string modelFile, string labelsFile, int inputSize, bool isQuantized)
        {
            var d = new TFObjectDetection { inputSize = inputSize };
            using (var reader = new StreamReader(assets.Open(labelsFile)))
                while (!reader.EndOfStream) d.labels.Add(reader.ReadLine());
            var model = new MemoryStream();
            using (var stream = assets.Open(modelFile)) stream.CopyTo(model);
            var modelBuffer = ByteBuffer.AllocateDirect((int)model.Length).Order(ByteOrder.NativeOrder());
            modelBuffer.Put(model.ToArray());
            d.tfLite = new Interpreter(modelBuffer);
            d.Bytes = new byte[inputSize * inputSize * 3];
            d.imgData = ByteBuffer.AllocateDirect(d.Bytes.Length).Order(ByteOrder.NativeOrder());
            // Sizes are in floats, 4 bytes each: 40 box coordinates, 10 classes, 10 scores and 1
            // count.
            d.outputs = new[] { NUM_DETECTIONS * 4, NUM_DETECTIONS, NUM_DETECTIONS, 1 }
                .Select(n => ByteBuffer.AllocateDirect(n * 4).Order(ByteOrder.NativeOrder())).ToArray();
            return d;
        }

        public List<Recognition> recognizeImage()
        {
            // Rewinding lets each call write from the start; otherwise the second Put would run
            // past the end of the buffer.
            imgData.Rewind();
            imgData.Put(Bytes);
            var outputMap = new Dictionary<Java.Lang.Integer, Java.Lang.Object>();
            for (int i = 0; i < outputs.Length; i++)
            {
                outputs[i].Rewind();
                outputMap.Add(new Java.Lang.Integer(i), outputs[i]);
            }
            tfLite.RunForMultipleInputsOutputs(new Java.Lang.Object[] { imgData }, outputMap);

            var results = new List<Recognition>();
            int count = Math.Min(NUM_DETECTIONS, (int)outputs[3].GetFloat(0));
            for (int i = 0; i < count; i++)
            {
                // GetFloat takes a byte offset, hence the outer *4; coordinate k of detection i is
                // float i*4+k, scaled to pixels, e.g. 0.25 with inputSize 300 gives 75.
                Func<int, int> box = k => (int)(outputs[0].GetFloat((i * 4 + k) * 4) * inputSize);
                var location = new RectD(box(1), box(0), box(3), box(2));
                // Class ids are stored as floats; LABEL_OFFSET maps id 0 to the second line of the
                // label file.
                string title = labels[(int)outputs[1].GetFloat(i * 4) + LABEL_OFFSET];
                results.Add(new Recognition(title, outputs[2].GetFloat(i * 4), location));
            }
            return results;
        }
    }
}
