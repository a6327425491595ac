// Stand-in for System.IO.Ports.SerialPort, built into GT only off Windows: Mono 6.8 never raises
// DataReceived and cannot open a pseudo-terminal (DTR/RTS ioctl). Only the members that 002 MisureAVW,
// 003 MisureFA2 and 004 MisureGps call. It opens PortName as a file path (a relative name in the current
// folder, such as the link COM4 that socat makes to a pseudo-terminal) and raises DataReceived from its
// own threads when bytes arrive.
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace System.IO.Ports
{
    public class SerialDataReceivedEventArgs : EventArgs { }

    public delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    public class SerialPort : Component
    {
        public const int InfiniteTimeout = -1;
        private readonly List<byte> _in = new List<byte>();
        private readonly object _eventLock = new object();
        private FileStream _reader, _writer;
        private string _portName = "COM1";

        public SerialPort() { }
        public SerialPort(IContainer container) { container.Add(this); }

        public event SerialDataReceivedEventHandler DataReceived;

        public string PortName
        {
            get { return _portName; }
            set { if (IsOpen) { throw new InvalidOperationException("The port is open."); } _portName = value; }
        }
        public int BaudRate { get; set; } = 9600;
        public int ReadTimeout { get; set; } = InfiniteTimeout;
        public int ReadBufferSize { get; set; } = 4096;
        public bool IsOpen => _reader != null;

        /// <summary>The port links (COM1, COM2, ...) in the current folder.</summary>
        public static string[] GetPortNames()
        {
            var names = new List<string>();
            foreach (string f in Directory.GetFiles(Environment.CurrentDirectory, "COM*")) { names.Add(Path.GetFileName(f)); }
            return names.ToArray();
        }

        public void Open()
        {
            if (IsOpen) { throw new InvalidOperationException("The port is already open."); }
            string path = Path.Combine(Environment.CurrentDirectory, PortName);
            if (!File.Exists(path)) { throw new IOException("The port '" + PortName + "' does not exist."); }
            _reader = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _writer = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            // A serial line keeps nothing for a closed port; a pseudo-terminal keeps what the device sent meanwhile.
            tcflush((int)_reader.SafeFileHandle.DangerousGetHandle(), 0);   // TCIFLUSH
            lock (_in) { _in.Clear(); }
            var thread = new Thread(ReadLoop) { IsBackground = true, Name = "SerialPort " + PortName };
            thread.Start(_reader);
        }

        [DllImport("libc")]
        private static extern int tcflush(int fd, int queue);

        public void Close()
        {
            if (!IsOpen) { return; }
            _reader.Dispose(); _writer.Dispose();
            _reader = null; _writer = null;
            lock (_in) { Monitor.PulseAll(_in); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { Close(); }
            base.Dispose(disposing);
        }

        public int BytesToRead { get { lock (_in) { return _in.Count; } } }

        public void DiscardInBuffer() { lock (_in) { _in.Clear(); } }

        /// <summary>Writes go straight to the device, so there is no output buffer to drop.</summary>
        public void DiscardOutBuffer() { if (!IsOpen) { throw new InvalidOperationException("The port is closed."); } }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen) { throw new InvalidOperationException("The port is closed."); }
            _writer.Write(buffer, offset, count);
            _writer.Flush();
        }

        /// <summary>Waits for at least one byte (up to ReadTimeout), then takes up to count bytes.</summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            lock (_in)
            {
                WaitFor(() => _in.Count > 0);
                int n = Math.Min(count, _in.Count);
                _in.CopyTo(0, buffer, offset, n);
                _in.RemoveRange(0, n);
                return n;
            }
        }

        /// <summary>Waits for a whole line (up to ReadTimeout) and returns it without the "\n".</summary>
        public string ReadLine()
        {
            lock (_in)
            {
                WaitFor(() => _in.Contains((byte)'\n'));
                int n = _in.IndexOf((byte)'\n');
                string line = Encoding.ASCII.GetString(_in.GetRange(0, n).ToArray());
                _in.RemoveRange(0, n + 1);
                return line;
            }
        }

        private void WaitFor(Func<bool> ready)
        {
            var clock = Diagnostics.Stopwatch.StartNew();
            while (!ready())
            {
                if (!IsOpen) { throw new InvalidOperationException("The port is closed."); }
                int left = ReadTimeout == InfiniteTimeout ? 100 : ReadTimeout - (int)clock.ElapsedMilliseconds;
                if (left <= 0) { throw new TimeoutException("The operation has timed out."); }
                Monitor.Wait(_in, Math.Min(left, 100));
            }
        }

        private void ReadLoop(object state)
        {
            var stream = (FileStream)state;
            var chunk = new byte[4096];
            while (true)
            {
                int n;
                try { n = stream.Read(chunk, 0, chunk.Length); }
                catch (Exception) { return; }
                if (n <= 0 || stream != _reader) { return; }
                lock (_in)
                {
                    for (int i = 0; i < n; i++) { _in.Add(chunk[i]); }
                    Monitor.PulseAll(_in);
                }
                ThreadPool.QueueUserWorkItem(_ => { lock (_eventLock) { if (IsOpen) { DataReceived?.Invoke(this, new SerialDataReceivedEventArgs()); } } });
            }
        }
    }
}
