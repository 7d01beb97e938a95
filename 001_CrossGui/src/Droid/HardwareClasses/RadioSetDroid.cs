/*
 * Push-to-talk voice link. While the button is held, microphone audio at 8000 Hz mono 16-bit PCM
 * is read in 2048-byte blocks, compressed and sent through the controller's socket. Received sound
 * is decompressed, widened to stereo and played. Recording and playback exclude each other, since
 * PlaySound drops data while record is set. StartCommunication starts the recorder and a watcher
 * task. StopCommunication only clears isPress, and the watcher calls stop once both the countdown
 * and the press have ended.
 */
using System;
using System.Timers;
using System.Threading.Tasks;
using Android.Media;
using RenvaLia.HardwareClasses;
using RenvaLia.PCLHelpers;
using Plugin.CurrentActivity;
using RenvaLia.Droid.CrossGUI;
using RenvaLia.ScreenControllers;
using RenvaLia.Bean;

namespace RenvaLia.Droid.HardwareClasses
{
    sealed class RadioSetDroid : IRadioSetManager
    {
        AudioRecord audioRecord;
        GameSC controller;

        readonly int sampleRate = 8000;
        readonly ChannelOut channelConfigOut = ChannelOut.Stereo;
        readonly ChannelIn channelConfigIn = ChannelIn.Mono;
        readonly Encoding audioFormat = Encoding.Pcm16bit;
        int minInternalBufferSize;
        int internalBufferSize;

        public AudioTrack mAudioTrack;

        byte[] myBuffer;

        int myBuferSize = 2048;

        int readSize = 0;

        volatile bool record = false;
        volatile int BtnPress = 0;
        volatile bool isPress = false;

        public RadioSetDroid (GameSC controller)
        {
            this.controller = controller;

            // The recorder buffer is four times the platform minimum for these settings.
            minInternalBufferSize = AudioRecord.GetMinBufferSize (sampleRate, channelConfigIn, audioFormat);
			internalBufferSize = minInternalBufferSize * 4;

            audioRecord = new AudioRecord(AudioSource.Mic, sampleRate, channelConfigIn, audioFormat, internalBufferSize);
            
            audioRecord.SetPositionNotificationPeriod(minInternalBufferSize);
            audioRecord.SetNotificationMarkerPosition(internalBufferSize);
            myBuffer = new byte[myBuferSize];

            PrepareAudioTrack();
        }
        
        /// <summary>
        /// Runs on the UI thread. A press while already recording just resets the countdown to 20,
        /// so recording goes on.
        /// </summary>
        public void StartCommunication()
        {
            AppDroid.Activity.RunOnUiThread(() =>
            {
                if (record) { BtnPress = 20; isPress = true; }
                else
                {
                    BtnPress = 20;
                    isPress = true;
                    start();
                    ButtonUpControl();
                }
            });
        }

        void start()
        {
            if (audioRecord.State == State.Initialized)
            {
                controller.Sound.Play(HardwareInterfaces.SoundHandler.radio_on, controller.VolumeFX);
                record = true;
                audioRecord.StartRecording();
                StartSending();
            }
        }

        public void StopCommunication()
        {
            isPress = false;
        }

        void stop()
        {
            try
            {
                lock (audioRecord)
                {
                    record = false;

                    myBuffer = new byte[myBuferSize];
                    audioRecord.Stop();
                }
                mAudioTrack.Stop();
            }
            catch (Exception e) { mAudioTrack.Stop(); }
        }

        void StartSending ()
        {
            Task.Factory.StartNew(() =>
            {
                // One block is read and sent about every 10 ms. The lock keeps stop from halting
                // the recorder mid-read, and record is checked again inside the lock.
                while (record)
                {
                    try { Task.Delay(10).Wait(); } catch (Exception e) { }

                    lock (audioRecord)
                    {
                        if (!record) break;
                        readSize += audioRecord.Read(myBuffer, 0, myBuffer.Length);

                        // The whole buffer is compressed even when Read returned fewer bytes. A
                        // new array follows so the next read does not write into the one just
                        // sent.
                        controller.GetSocket().SendSoundMsg(AudioHelper.Compress(myBuffer));
                        myBuffer = new byte[myBuferSize];
                    }
                }
            });
        }

        public void PrepareAudioTrack()
        {
            // Playback is stereo, which is why incoming mono data goes through MonoToStereo.
            int mBufferSize = AudioTrack.GetMinBufferSize(sampleRate, channelConfigOut, audioFormat)*4;
            mAudioTrack = new AudioTrack(Stream.Music, sampleRate,
                    channelConfigOut, audioFormat,
                    mBufferSize, AudioTrackMode.Stream);
        }

        public void PlaySound (byte[] data)
        {
            if (record) return;

            data = AudioHelper.Decompress(data);
            data = AudioHelper.MonoToStereo(data);

            // The lock serialises calls from concurrent callers; in stream mode Write hands the
            // PCM data to the playing track.
            lock (mAudioTrack)
            { mAudioTrack.Play(); mAudioTrack.Write(data, 0, data.Length); }
        }

        void ButtonUpControl()
        {
            Task.Factory.StartNew(() =>
            {
                // Each tick takes about 10 ms and lowers BtnPress by one. A short tap therefore
                // keeps recording for about 200 ms (20 ticks), while a longer hold stops on the
                // first tick after isPress is cleared.
                do
                {
                    Task.Delay(10).Wait();
                    BtnPress--;
                } while (BtnPress > 0 || isPress);
                BtnPress = 0;
                isPress = false;
                stop();
            });
        }
    }
}
