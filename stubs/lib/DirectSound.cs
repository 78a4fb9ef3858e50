// Stand-in for Managed DirectX DirectSound (Microsoft.DirectX.DirectSound), which does not exist
// on Linux/Mono. Only the members that 015/PlaySound.cs and 009/Main/SoundCapture.cs call are here.
// There is no sound hardware behind it: a SecondaryBuffer keeps the bytes written to it and, while
// playing, moves its play cursor at the format's byte rate and signals the registered position
// notifications as the cursor passes them; a CaptureBuffer records silence at the capture rate the
// same way. WaveFormat is a class here (PlaySound initialises its field with null), and a buffer
// takes a copy of the rate it was created with. With NR_DIRECTSOUND_LOG=<file> each run of a
// buffer (bytes, time, rate) is written to that file.
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel { Normal = 1 }
    public enum LockFlag { None = 0 }
    public enum BufferPlayFlags { Looping = 1 }
    public enum WaveFormatTag : short { Pcm = 1 }

    public class WaveFormat
    {
        public WaveFormatTag FormatTag = WaveFormatTag.Pcm;
        public short Channels;
        public int SamplesPerSecond;
        public short BitsPerSample;
        public short BlockAlign;
        public int AverageBytesPerSecond;
    }

    public struct BufferPositionNotify
    {
        public int Offset;
        public IntPtr EventNotifyHandle;
    }

    public class Device : IDisposable
    {
        public void SetCooperativeLevel(Control owner, CooperativeLevel level) { }
        public void Dispose() { }
    }

    public class BufferDescription : IDisposable
    {
        public BufferDescription(WaveFormat format) { Format = format; }
        public bool ControlPositionNotify;
        public bool GlobalFocus;
        public bool LocateInSoftware;
        public int BufferBytes;
        public WaveFormat Format;
        public void Dispose() { }
    }

    public class BufferStatus
    {
        private readonly SoundCursor m_cursor;
        internal BufferStatus(SoundCursor cursor) { m_cursor = cursor; }
        public bool Playing { get { return m_cursor.Running; } }
        public bool BufferLost { get { return false; } }
    }

    /// <summary>
    /// Moves a cursor through a ring of the given size at the given byte rate on its own thread and
    /// signals the events registered at the offsets it passes.
    /// </summary>
    internal class SoundCursor
    {
        private readonly int m_size;
        private readonly int m_byteRate;
        private readonly object m_lock = new object();
        private int[] m_offsets = new int[0];
        private EventWaitHandle[] m_events = new EventWaitHandle[0];
        private Thread m_thread;
        private volatile bool m_running;
        private bool m_looping;
        private long m_startPos;
        private DateTime m_startTime;
        private long m_stopPos;

        internal SoundCursor(int size, int byteRate)
        {
            m_size = Math.Max(size, 1);
            m_byteRate = Math.Max(byteRate, 1);
        }

        internal bool Running { get { return m_running; } }

        internal void SetNotifications(BufferPositionNotify[] positions, int count)
        {
            int[] offsets = new int[count];
            EventWaitHandle[] events = new EventWaitHandle[count];
            for (int i = 0; i < count; i++)
            {
                offsets[i] = positions[i].Offset;
                // Wraps the caller's event handle so it can be set from here.
                events[i] = new EventWaitHandle(false, EventResetMode.AutoReset);
                events[i].SafeWaitHandle = new SafeWaitHandle(positions[i].EventNotifyHandle, false);
            }
            lock (m_lock)
            {
                m_offsets = offsets;
                m_events = events;
            }
        }

        /// <summary>Absolute number of bytes the cursor has passed since creation.</summary>
        internal long AbsolutePosition
        {
            get
            {
                lock (m_lock)
                {
                    if (!m_running) return m_stopPos;
                    long pos = m_startPos + (long)((DateTime.UtcNow - m_startTime).TotalMilliseconds * m_byteRate / 1000.0);
                    if (!m_looping && pos > m_startPos - m_startPos % m_size + m_size)
                        pos = m_startPos - m_startPos % m_size + m_size;
                    return pos;
                }
            }
        }

        internal int Position { get { return (int)(AbsolutePosition % m_size); } }

        internal void Start(bool looping)
        {
            lock (m_lock)
            {
                if (m_running) return;
                m_looping = looping;
                m_startPos = m_stopPos;
                m_startTime = DateTime.UtcNow;
                m_running = true;
                m_thread = new Thread(Run);
                m_thread.IsBackground = true;
                m_thread.Name = "DirectSound stand-in cursor";
                m_thread.Start();
            }
        }

        internal void Stop()
        {
            lock (m_lock)
            {
                if (!m_running) return;
                m_stopPos = AbsolutePositionUnlocked();
                m_running = false;
            }
            Played();
        }

        /// <summary>"play" or "capture": names the buffer's runs in the log.</summary>
        internal string Kind = "play";

        /// <summary>With NR_DIRECTSOUND_LOG=file, writes there how many bytes one run of the cursor passed.</summary>
        private void Played()
        {
            string log = Environment.GetEnvironmentVariable("NR_DIRECTSOUND_LOG");
            if (string.IsNullOrEmpty(log)) return;
            System.IO.File.AppendAllText(log, string.Format("{0:HH:mm:ss.fff} {1}: {2} bytes in {3:F0} ms at {4} bytes/s\n",
                DateTime.Now, Kind, m_stopPos - m_startPos, (DateTime.UtcNow - m_startTime).TotalMilliseconds, m_byteRate));
        }

        private long AbsolutePositionUnlocked()
        {
            return m_startPos + (long)((DateTime.UtcNow - m_startTime).TotalMilliseconds * m_byteRate / 1000.0);
        }

        private void Run()
        {
            long prev = m_startPos;
            long end = m_startPos - m_startPos % m_size + m_size;
            bool ended = false;
            while (m_running)
            {
                Thread.Sleep(5);
                long now;
                int[] offsets;
                EventWaitHandle[] events;
                lock (m_lock)
                {
                    if (!m_running) break;
                    now = AbsolutePositionUnlocked();
                    if (!m_looping && now >= end)
                    {
                        now = end;
                        m_stopPos = end;
                        m_running = false;
                        ended = true;
                    }
                    offsets = m_offsets;
                    events = m_events;
                }
                // Every offset o with prev < k*size + o <= now was passed.
                for (int i = 0; i < offsets.Length; i++)
                {
                    long first = prev - prev % m_size + offsets[i];
                    if (first <= prev) first += m_size;
                    if (first <= now)
                    {
                        try { events[i].Set(); }
                        catch (Exception) { }
                    }
                }
                prev = now;
            }
            if (ended) Played();
        }
    }

    public class SecondaryBuffer : IDisposable
    {
        private readonly byte[] m_data;
        internal readonly SoundCursor Cursor;
        private readonly BufferStatus m_status;
        private bool m_disposed;

        public SecondaryBuffer(BufferDescription desc, Device device)
        {
            m_data = new byte[desc.BufferBytes];
            // The rate is copied now: the caller may change the format object afterwards.
            Cursor = new SoundCursor(desc.BufferBytes, desc.Format != null ? desc.Format.AverageBytesPerSecond : 1);
            m_status = new BufferStatus(Cursor);
        }

        public BufferStatus Status { get { return m_status; } }
        public bool Disposed { get { return m_disposed; } }
        public void Restore() { }

        /// <summary>Copies data into the ring at the offset, wrapping at its end.</summary>
        public void Write(int bufferStartingLocation, Array data, LockFlag flag)
        {
            if (m_disposed || data == null || m_data.Length == 0) return;
            byte[] bytes = data as byte[];
            if (bytes == null) return;
            lock (m_data)
            {
                for (int i = 0; i < bytes.Length; i++)
                    m_data[(bufferStartingLocation + i) % m_data.Length] = bytes[i];
            }
        }

        public void Play(int priority, BufferPlayFlags flags)
        {
            if (!m_disposed) Cursor.Start(flags == BufferPlayFlags.Looping);
        }

        public void Stop() { Cursor.Stop(); }

        public void Dispose()
        {
            Cursor.Stop();
            m_disposed = true;
        }
    }

    public class Notify : IDisposable
    {
        private readonly SoundCursor m_cursor;
        public Notify(SecondaryBuffer buffer) { m_cursor = buffer.Cursor; }
        public Notify(CaptureBuffer buffer) { m_cursor = buffer.Cursor; }
        public void SetNotificationPositions(BufferPositionNotify[] positions, int numberOfPositions)
        {
            m_cursor.SetNotifications(positions, numberOfPositions);
        }
        public void Dispose() { m_cursor.SetNotifications(new BufferPositionNotify[0], 0); }
    }

    /// <summary>A capture device with no input: it records silence.</summary>
    public class Capture : IDisposable
    {
        public Capture(Guid deviceGuid) { }
        public void Dispose() { }
    }

    public class CaptureBufferDescription
    {
        public int BufferBytes;
        public WaveFormat Format;
    }

    public class CaptureBuffer : IDisposable
    {
        internal readonly SoundCursor Cursor;
        private readonly int m_size;
        private readonly byte m_silence;
        private bool m_disposed;

        public CaptureBuffer(CaptureBufferDescription desc, Capture device)
        {
            m_size = desc.BufferBytes;
            Cursor = new SoundCursor(desc.BufferBytes, desc.Format != null ? desc.Format.AverageBytesPerSecond : 1) { Kind = "capture" };
            // 8-bit PCM is unsigned, so its silence is the mid value.
            m_silence = (byte)(desc.Format != null && desc.Format.BitsPerSample == 8 ? 0x80 : 0);
        }

        public bool Disposed { get { return m_disposed; } }

        public void Start(bool looping) { if (!m_disposed) Cursor.Start(looping); }
        public void Stop() { Cursor.Stop(); }

        /// <summary>Both positions are the capture cursor: everything before it is readable.</summary>
        public void GetCurrentPosition(out int capturePosition, out int readPosition)
        {
            capturePosition = Cursor.Position;
            readPosition = capturePosition;
        }

        /// <summary>Returns the captured bytes (silence) of the requested length.</summary>
        public Array Read(int bufferStartingLocation, Type returnedDataType, LockFlag flag, params int[] ranks)
        {
            int length = (ranks != null && ranks.Length > 0) ? ranks[0] : m_size;
            byte[] data = new byte[length];
            if (m_silence != 0)
                for (int i = 0; i < length; i++) data[i] = m_silence;
            return data;
        }

        public void Dispose()
        {
            Cursor.Stop();
            m_disposed = true;
        }
    }
}
