// Stand-in for the Windows Media Player ActiveX (AxInterop.WMPLib with the WMPLib types of Interop.WMPLib): a plain
// device. It plays nothing; its position and state are those a clock gives from play/pause/stop/seek. The duration is
// read from the header of a .wav file, else 0 (then the clock runs on without end).
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using WMPLib;

namespace WMPLib
{
    public enum WMPPlayState { wmppsUndefined, wmppsStopped, wmppsPaused, wmppsPlaying, wmppsScanForward, wmppsScanReverse, wmppsBuffering, wmppsWaiting, wmppsMediaEnded, wmppsTransitioning, wmppsReady, wmppsReconnecting, wmppsLast }
    public interface IWMPControls { void play(); void pause(); void stop(); double currentPosition { get; set; } }
    public interface IWMPSettings { bool autoStart { get; set; } }
    public interface IWMPMedia { string getItemInfo(string bstrItemName); }
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize, IWMPControls, IWMPSettings, IWMPMedia
    {
        readonly Stopwatch clock = new Stopwatch();
        string url = "";
        double start, duration;
        WMPPlayState state;

        public IWMPControls Ctlcontrols => this;
        public IWMPSettings settings => this;
        public IWMPMedia currentMedia => this;
        public AxHost.State OcxState { get; set; }
        bool IWMPSettings.autoStart { get; set; } = true;
        public string URL
        {
            get => url;
            set
            {
                close();
                url = value ?? "";
                var file = url.StartsWith("file:///") ? url.Substring(8) : url;
                duration = WavSeconds(file);
                if (url != "") { state = WMPPlayState.wmppsReady; if (settings.autoStart) ((IWMPControls)this).play(); }
            }
        }
        public WMPPlayState playState
        {
            get
            {
                if (state == WMPPlayState.wmppsPlaying && duration > 0 && start + clock.Elapsed.TotalSeconds >= duration) { clock.Reset(); start = 0; state = WMPPlayState.wmppsStopped; }
                return state;
            }
        }
        public void close() { clock.Reset(); start = duration = 0; url = ""; state = WMPPlayState.wmppsUndefined; }

        void IWMPControls.play() { if (url == "" || playState == WMPPlayState.wmppsPlaying) return; clock.Restart(); state = WMPPlayState.wmppsPlaying; }
        void IWMPControls.pause() { if (playState != WMPPlayState.wmppsPlaying) return; start = Ctlcontrols.currentPosition; clock.Reset(); state = WMPPlayState.wmppsPaused; }
        void IWMPControls.stop() { if (url == "") return; clock.Reset(); start = 0; state = WMPPlayState.wmppsStopped; }
        double IWMPControls.currentPosition
        {
            get => playState == WMPPlayState.wmppsPlaying ? start + clock.Elapsed.TotalSeconds : start;
            set { start = Math.Max(0, duration > 0 ? Math.Min(value, duration) : value); if (clock.IsRunning) clock.Restart(); }
        }
        string IWMPMedia.getItemInfo(string bstrItemName) => bstrItemName == "duration" ? duration.ToString() : "";

        // Seconds of sound in a RIFF/WAVE file: the data chunk's size over the fmt chunk's byte rate.
        static double WavSeconds(string file)
        {
            try
            {
                if (!file.EndsWith(".wav", StringComparison.OrdinalIgnoreCase)) return 0;
                using (var r = new BinaryReader(File.OpenRead(file)))
                {
                    if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "RIFF") return 0;
                    r.ReadBytes(8);
                    double byteRate = 0;
                    while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
                    {
                        string id = Encoding.ASCII.GetString(r.ReadBytes(4));
                        uint size = r.ReadUInt32();
                        if (id == "data") return byteRate > 0 ? size / byteRate : 0;
                        long next = r.BaseStream.Position + size + (size & 1);
                        if (id == "fmt ") { r.ReadBytes(8); byteRate = r.ReadUInt32(); }
                        r.BaseStream.Position = next;
                    }
                }
            }
            catch { }
            return 0;
        }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
