// Stand-in for Android's Android.Media (AudioRecord, AudioTrack, SoundPool): the mic reads the host's PCM file (HostDevices.MicFile), playing only reports, for running the app here.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Runtime;

namespace Android.Media
{
    public enum ChannelIn { Mono = 16 }
    public enum ChannelOut { Stereo = 12 }
    public enum Encoding { Pcm16bit = 2 }
    public enum AudioSource { Mic = 1 }
    public enum Stream { Music = 3, NotificationDefault = 5 }
    public enum AudioTrackMode { Stream = 1 }
    public enum State { Initialized = 1 }
    public enum RecordState { Stopped = 1, Recording = 3 }

    public class AudioRecord : Java.Lang.Object
    {
        readonly int sampleRate;
        FileStream mic;
        DateTime started;
        long given;

        public AudioRecord(AudioSource source, int sampleRate, ChannelIn channel, Encoding format, int bufferSize) { this.sampleRate = sampleRate; }

        public static int GetMinBufferSize(int sampleRate, ChannelIn channel, Encoding format) => Math.Max(640, sampleRate / 10 * 2);

        /// <summary>
        /// State is Initialized whatever the arguments, and the notification setters fire nothing,
        /// unlike Android, where a bad setup fails to initialise and listeners get called.
        /// </summary>
        public State State => State.Initialized;
        public RecordState RecordingState { get; private set; } = RecordState.Stopped;

        public int SetPositionNotificationPeriod(int periodInFrames) => 0;
        public int SetNotificationMarkerPosition(int markerInFrames) => 0;

        public void StartRecording()
        {
            var f = HostDevices.MicFile;
            mic = f != null && File.Exists(f) ? File.OpenRead(f) : null;
            started = DateTime.UtcNow;
            given = 0;
            RecordingState = RecordState.Recording;
        }

        public void Stop()
        {
            lock (this) { RecordingState = RecordState.Stopped; mic?.Dispose(); mic = null; }
        }

        // Blocks until the audio of this many bytes has "been spoken" (real time), then gives the file's next bytes (silence after its end).
        public int Read(byte[] audioData, int offsetInBytes, int sizeInBytes)
        {
            if (RecordingState != RecordState.Recording) return -3;   // ERROR_INVALID_OPERATION
            var due = started.AddSeconds((given + sizeInBytes) / 2.0 / sampleRate) - DateTime.UtcNow;
            if (due > TimeSpan.Zero) System.Threading.Thread.Sleep(due);
            Array.Clear(audioData, offsetInBytes, sizeInBytes);
            lock (this)
                for (int n = 0, r = 1; mic != null && n < sizeInBytes && r > 0; n += r)
                    r = mic.Read(audioData, offsetInBytes + n, sizeInBytes - n);
            given += sizeInBytes;
            return sizeInBytes;
        }
    }

    public class AudioTrack : Java.Lang.Object
    {
        public AudioTrack(Stream streamType, int sampleRate, ChannelOut channel, Encoding format, int bufferSize, AudioTrackMode mode) { }

        public static int GetMinBufferSize(int sampleRate, ChannelOut channel, Encoding format) => Math.Max(1024, sampleRate / 10 * 4);

        public void Play() { }
        public void Stop() { }

        /// <summary>
        /// Returns at once without playing or pacing, where Android's streaming AudioTrack blocks
        /// until the buffer has room.
        /// </summary>
        public int Write(byte[] audioData, int offsetInBytes, int sizeInBytes)
        {
            HostDevices.Report("sound radio " + sizeInBytes + " bytes");
            return sizeInBytes;
        }
    }

    public class SoundPool : Java.Lang.Object
    {
        readonly List<string> names = new List<string>();

        public SoundPool(int maxStreams, Stream streamType, int srcQuality) { }

        public int Load(Android.Content.Context context, int resId, int priority)
        {
            if (context.Resources.FindFile(resId, "raw") == null) throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + resId.ToString("x"));
            var name = context.Resources.NameOf(resId);
            lock (names) { names.Add(name); return names.Count; }
        }

        public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            string name;
            lock (names) name = soundID > 0 && soundID <= names.Count ? names[soundID - 1] : null;
            if (name == null) return 0;
            HostDevices.Report("sound " + name);
            // Hands back the sound ID as the stream ID, whereas Android returns a new stream ID
            // for each play.
            return soundID;
        }
    }
}
