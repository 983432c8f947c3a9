// Replacement for the GNET network library: GNET.IO.Manager, the client side. Connect opens a Session
// to a host and port; protocols that arrive are queued on the reader thread and Processed on the
// caller's thread when it calls Poll (the game polls from its Update). The game subclasses it.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;

namespace GNET.IO
{
    public class Manager
    {
        private readonly ConcurrentQueue<(Protocol, Session)> received = new ConcurrentQueue<(Protocol, Session)>();
        private volatile Session session;

        public bool Connected
        {
            get { Session s = session; return s != null && !s.Closed; }
        }

        /// <summary>Opens a session (closing any earlier one). Throws SocketException if nobody listens.</summary>
        public void Connect(string host, int port)
        {
            Close();
            TcpClient client = new TcpClient();
            try { client.Connect(host, port); }
            catch { client.Close(); throw; }
            Session s = new Session(client, (from, p) => { if (from == session) received.Enqueue((p, from)); });
            session = s;
            s.Start();
        }

        /// <summary>Writes p's frame; when not connected (or the write fails) logs a line and drops it.</summary>
        public virtual void SendProtocol(Protocol p)
        {
            Session s = session;
            if (s == null || s.Closed)
            {
                Console.WriteLine("GNET: not connected, dropped " + p.GetType().Name);
                return;
            }
            try { s.Send(p); }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                Console.WriteLine("GNET: send failed, dropped " + p.GetType().Name + ": " + e.Message);
                s.Close();
            }
        }

        /// <summary>Processes, on the caller's thread and in arrival order, every protocol received so
        /// far. If a Process throws, the protocols after it stay queued for the next Poll.</summary>
        public void Poll()
        {
            (Protocol, Session) item;
            while (received.TryDequeue(out item))
                item.Item1.Process(this, item.Item2);
        }

        /// <summary>Ends the session; protocols not yet polled are dropped.</summary>
        public void Close()
        {
            Session s = session;
            session = null;
            if (s != null) s.Close();
            received.Clear();
        }
    }
}
