// Replacement for the GNET network library: GNET.IO.Session, one TCP connection. A background thread
// reads frames [type int][body length int][body], decodes each with Protocol.Decode and hands it to the
// owner's callback; Send writes a protocol's frame. Used by Manager (client) and by the server stand-in.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace GNET.IO
{
    public class Session
    {
        private const int MaxBody = 16 * 1024 * 1024;
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly Action<Session, Protocol> onProtocol;
        private readonly Action<Session> onClosed;
        private readonly object writeLock = new object();
        private volatile bool closed;

        /// <summary>onProtocol runs on the reader thread for every decoded protocol; onClosed (may be
        /// null) runs once when the connection ends. Reading begins with Start().</summary>
        public Session(TcpClient client, Action<Session, Protocol> onProtocol, Action<Session> onClosed = null)
        {
            this.client = client;
            this.onProtocol = onProtocol;
            this.onClosed = onClosed;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public bool Closed { get { return closed; } }

        public void Start()
        {
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Name = "GNET session reader";
            reader.Start();
        }

        public void Send(Protocol p)
        {
            if (closed) throw new InvalidOperationException("GNET: session is closed");
            byte[] frame = p.Encode();
            lock (writeLock) stream.Write(frame, 0, frame.Length);
        }

        public void Close()
        {
            closed = true;
            client.Close();
        }

        private void ReadLoop()
        {
            byte[] header = new byte[8];
            try
            {
                while (!closed && ReadExactly(header))
                {
                    int type = BinaryPrimitives.ReadInt32BigEndian(header);
                    int length = BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(header, 4, 4));
                    if (length < 0 || length > MaxBody)
                        throw new InvalidDataException("bad frame length " + length + " for type " + type);
                    byte[] body = new byte[length];
                    if (!ReadExactly(body)) break;
                    Protocol p;
                    try { p = Protocol.Decode(type, body); }
                    catch (Exception e)
                    {
                        Console.WriteLine("GNET: could not decode protocol type " + type + ": " + e.Message);
                        continue;
                    }
                    if (p == null) Console.WriteLine("GNET: unknown protocol type " + type + " (" + length + " bytes), dropped");
                    else onProtocol(this, p);
                }
            }
            catch (Exception e)
            {
                if (!closed) Console.WriteLine("GNET: connection lost: " + e.Message);
            }
            closed = true;
            client.Close();
            if (onClosed != null) onClosed(this);
        }

        /// <summary>Fills buf; false if the peer closed the connection first.</summary>
        private bool ReadExactly(byte[] buf)
        {
            int done = 0;
            while (done < buf.Length)
            {
                int n = stream.Read(buf, done, buf.Length - done);
                if (n <= 0) return false;
                done += n;
            }
            return true;
        }
    }
}
