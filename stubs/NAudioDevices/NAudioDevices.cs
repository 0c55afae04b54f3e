// Stand-in for NAudio's Windows audio devices (winmm WaveIn/WaveInEvent, WASAPI WasapiOut, the MMDevice enumerator), which
// can't open under Mono: one microphone recording silence and one speaker playing out its provider, both in real time on
// a timer. 010 compiles this file in (off Windows) so that these names win over NAudio's; the rest of NAudio stays the real one.
using System;
using System.Collections.Generic;
using System.Threading;
using NAudio.CoreAudioApi;

namespace NAudio.CoreAudioApi
{
    public class MMDevice
    {
        public string ID => "stand-in:speaker";
        public string FriendlyName => "スピーカー (stand-in)";
    }

    public class MMDeviceEnumerator
    {
        static readonly MMDevice Speaker = new MMDevice();
        public IEnumerable<MMDevice> EnumerateAudioEndPoints(DataFlow dataFlow, DeviceState dwStateMask) => dataFlow == DataFlow.Capture ? new MMDevice[0] : new[] { Speaker };
        public MMDevice GetDevice(string id) => id == Speaker.ID ? Speaker : throw new ArgumentException("no such device: " + id);
    }
}

namespace NAudio.Wave
{
    public struct WaveInCapabilities
    {
        public string ProductName => "マイク (stand-in)";
    }

    public static class WaveIn
    {
        public static int DeviceCount => 1;
        public static WaveInCapabilities GetCapabilities(int devNumber) => devNumber == 0 ? new WaveInCapabilities() : throw new ArgumentOutOfRangeException(nameof(devNumber));
    }

    public class WaveInEvent : IDisposable
    {
        Timer timer;
        public event EventHandler<WaveInEventArgs> DataAvailable;
        public int DeviceNumber { get; set; }
        public WaveFormat WaveFormat { get; set; } = new WaveFormat(8000, 16, 1);
        public int BufferMilliseconds { get; set; } = 100;

        public void StartRecording()
        {
            WaveIn.GetCapabilities(DeviceNumber);
            int n = WaveFormat.AverageBytesPerSecond * BufferMilliseconds / 1000 / WaveFormat.BlockAlign * WaveFormat.BlockAlign;
            timer = new Timer(_ => DataAvailable?.Invoke(this, new WaveInEventArgs(new byte[n], n)), null, BufferMilliseconds, BufferMilliseconds);
        }

        public void StopRecording()
        {
            timer?.Dispose();
            timer = null;
        }

        public void Dispose() => StopRecording();
    }

    public class WasapiOut : IDisposable
    {
        readonly int latency;
        IWaveProvider source;
        Timer timer;

        public WasapiOut(MMDevice device, AudioClientShareMode shareMode, bool useEventSync, int latency) => this.latency = latency;
        public void Init(IWaveProvider waveProvider) => source = waveProvider;

        public void Play()
        {
            var buffer = new byte[source.WaveFormat.AverageBytesPerSecond * latency / 1000 / source.WaveFormat.BlockAlign * source.WaveFormat.BlockAlign];
            timer = new Timer(_ => source.Read(buffer, 0, buffer.Length), null, latency, latency);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }

        public void Dispose() => Stop();
    }
}
