// Stand-in for the outside audio wrapper WinMM (the sound card is a device, not on this machine).
// Only the members that 001 Filter and 005 Scounter_CS call. WaveIn reads 16-bit PCM samples from the
// WAV file named by the environment variable WINMM_WAVEIN (looped; no file: silence) and raises DataReady
// with BufferSize samples a block on its own thread, paced in real time. WaveOut appends what it is given
// to the WAV file named by WINMM_WAVEOUT (no variable: nothing is written), keeping the header valid.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;

namespace WinMM
{
    public class WaveFormat
    {
        public int SampleRate { get; }
        public int BitsPerSample { get; }
        public int BlockAlign => BitsPerSample / 8;

        public WaveFormat(int sampleRate, int bitsPerSample)
        {
            SampleRate = sampleRate;
            BitsPerSample = bitsPerSample;
        }

        public static WaveFormat Pcm8Khz16BitMono => new WaveFormat(8000, 16);
        public static WaveFormat Pcm11Khz16BitMono => new WaveFormat(11025, 16);
        public static WaveFormat Pcm12Khz16BitMono => new WaveFormat(12000, 16);
        public static WaveFormat Pcm16Khz16BitMono => new WaveFormat(16000, 16);
        public static WaveFormat Pcm22Khz16BitMono => new WaveFormat(22050, 16);
        public static WaveFormat Pcm24Khz16BitMono => new WaveFormat(24000, 16);
        public static WaveFormat Pcm32Khz16BitMono => new WaveFormat(32000, 16);
        public static WaveFormat Pcm44Khz16BitMono => new WaveFormat(44100, 16);
        public static WaveFormat Pcm48Khz16BitMono => new WaveFormat(48000, 16);
        public static WaveFormat Pcm96Khz16BitMono => new WaveFormat(96000, 16);
        public static WaveFormat Pcm48Khz24BitMono => new WaveFormat(48000, 24);
        public static WaveFormat Pcm96Khz24BitMono => new WaveFormat(96000, 24);
    }

    public class WaveInDeviceCaps
    {
        public int DeviceId { get; internal set; }
        public string Manufacturer { get; internal set; }
        public string Name { get; internal set; }
    }

    public class WaveOutDeviceCaps
    {
        public int DeviceId { get; internal set; }
        public string Manufacturer { get; internal set; }
        public string Name { get; internal set; }
    }

    public class DataReadyEventArgs : EventArgs
    {
        public byte[] Data { get; }
        public DataReadyEventArgs(byte[] data) { Data = data; }
    }

    public class WaveIn : IDisposable
    {
        public static ReadOnlyCollection<WaveInDeviceCaps> Devices { get; } = new ReadOnlyCollection<WaveInDeviceCaps>(
            new[] { new WaveInDeviceCaps { DeviceId = 0, Manufacturer = "stand-in", Name = "WAV file (WINMM_WAVEIN)" } });

        public WaveInDeviceCaps Capabilities { get; }
        public int BufferQueueSize { get; set; }
        public int BufferSize { get; set; }
        public event EventHandler<DataReadyEventArgs> DataReady;

        private WaveFormat _format;
        private short[] _samples = new short[0];
        private Thread _thread;
        private volatile bool _running;

        /// <summary>-1 is the default device; any other number past the list throws, as a real card does.</summary>
        public WaveIn(int deviceId)
        {
            if (deviceId < -1 || deviceId >= Devices.Count) { throw new ArgumentOutOfRangeException(nameof(deviceId)); }
            Capabilities = Devices[Math.Max(deviceId, 0)];
        }

        public void Open(WaveFormat format)
        {
            _format = format;
            _samples = ReadWav(Environment.GetEnvironmentVariable("WINMM_WAVEIN"));
        }

        public void Start()
        {
            _running = true;
            _thread = new Thread(Run) { IsBackground = true, Name = "WinMM WaveIn" };
            _thread.Start();
        }

        public void Stop()
        {
            _running = false;
            if (_thread != null && _thread != Thread.CurrentThread) { _thread.Join(1000); }
        }

        public void Dispose() { Stop(); }

        private void Run()
        {
            long pos = 0, blocks = 0;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (_running)
            {
                var data = new byte[BufferSize * _format.BlockAlign];
                for (int i = 0; i < BufferSize; i++)
                {
                    int s = _samples.Length == 0 ? 0 : _samples[pos++ % _samples.Length];
                    if (_format.BitsPerSample == 24) { s <<= 8; }
                    for (int b = 0; b < _format.BlockAlign; b++) { data[i * _format.BlockAlign + b] = (byte)(s >> (8 * b)); }
                }
                blocks++;
                long due = blocks * BufferSize * 1000L / _format.SampleRate - clock.ElapsedMilliseconds;
                if (due > 0) { Thread.Sleep((int)due); }
                if (_running) { DataReady?.Invoke(this, new DataReadyEventArgs(data)); }
            }
        }

        /// <summary>The 16-bit samples of the first channel of a PCM WAV file; none when there is no file.</summary>
        internal static short[] ReadWav(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) { return new short[0]; }
            using (var r = new BinaryReader(File.OpenRead(path)))
            {
                r.ReadBytes(12);
                int channels = 1;
                while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
                {
                    string id = new string(r.ReadChars(4));
                    int len = r.ReadInt32();
                    if (id == "fmt ") { r.ReadInt16(); channels = r.ReadInt16(); r.ReadBytes(len - 4); }
                    else if (id == "data")
                    {
                        int n = Math.Min(len, (int)(r.BaseStream.Length - r.BaseStream.Position)) / 2 / channels;
                        var res = new short[n];
                        for (int i = 0; i < n; i++) { res[i] = r.ReadInt16(); r.ReadBytes(2 * (channels - 1)); }
                        return res;
                    }
                    else { r.ReadBytes(len); }
                }
                return new short[0];
            }
        }
    }

    public class WaveOut
    {
        public static ReadOnlyCollection<WaveOutDeviceCaps> Devices { get; } = new ReadOnlyCollection<WaveOutDeviceCaps>(
            new[] { new WaveOutDeviceCaps { DeviceId = 0, Manufacturer = "stand-in", Name = "WAV file (WINMM_WAVEOUT)" } });

        public WaveOutDeviceCaps Capabilities { get; }
        private string _path;
        private bool _paused;

        public WaveOut(int deviceId)
        {
            if (deviceId < -1 || deviceId >= Devices.Count) { throw new ArgumentOutOfRangeException(nameof(deviceId)); }
            Capabilities = Devices[Math.Max(deviceId, 0)];
        }

        /// <summary>Starts a new WAV file with an empty data chunk.</summary>
        public void Open(WaveFormat format)
        {
            _path = Environment.GetEnvironmentVariable("WINMM_WAVEOUT");
            if (string.IsNullOrEmpty(_path)) { return; }
            using (var w = new BinaryWriter(File.Create(_path)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36); w.Write("WAVEfmt ".ToCharArray());
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(format.SampleRate);
                w.Write(format.SampleRate * format.BlockAlign); w.Write((short)format.BlockAlign);
                w.Write((short)format.BitsPerSample); w.Write("data".ToCharArray()); w.Write(0);
            }
        }

        /// <summary>Appends the bytes and updates both chunk sizes, so the file is valid after every call.</summary>
        public void Write(byte[] data)
        {
            if (string.IsNullOrEmpty(_path) || _paused) { return; }
            lock (this)
            {
                using (var f = new FileStream(_path, FileMode.Open, FileAccess.ReadWrite))
                {
                    f.Seek(0, SeekOrigin.End);
                    f.Write(data, 0, data.Length);
                    var w = new BinaryWriter(f);
                    f.Seek(4, SeekOrigin.Begin); w.Write((int)f.Length - 8);
                    f.Seek(40, SeekOrigin.Begin); w.Write((int)f.Length - 44);
                }
            }
        }

        public void Pause() { _paused = true; }
        public void Resume() { _paused = false; }
        public void Stop() { _path = null; }
    }
}
