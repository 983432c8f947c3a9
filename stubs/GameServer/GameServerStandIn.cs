// Stand-in for the game's server, not a rebuild: listens on 127.0.0.1 only, decodes every frame a
// client sends with the GNET registry, prints it, and keeps it for its caller (a test or the example
// program), and sends to the clients whatever protocol its caller hands it. No game rules, no replies
// of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GNET.IO;

namespace GameServer
{
    public class GameServerStandIn
    {
        private readonly int requestedPort;
        private readonly object gate = new object();
        private readonly List<Protocol> received = new List<Protocol>();  // everything, in order
        private readonly List<Protocol> untaken = new List<Protocol>();   // not yet returned by WaitFor
        private readonly List<Session> clients = new List<Session>();
        private TcpListener listener;

        /// <summary>port 0 binds any free port (read it from Port after Start).</summary>
        public GameServerStandIn(int port)
        {
            requestedPort = port;
        }

        /// <summary>The port from the GAME_SERVER_PORT environment variable, 29100 when unset.</summary>
        public static int PortSetting()
        {
            string value = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            int port;
            return !string.IsNullOrEmpty(value) && int.TryParse(value, out port) ? port : 29100;
        }

        /// <summary>The bound port once started, the requested one before.</summary>
        public int Port
        {
            get { TcpListener l = listener; return l != null ? ((IPEndPoint)l.LocalEndpoint).Port : requestedPort; }
        }

        public List<Protocol> Received
        {
            get { lock (gate) return new List<Protocol>(received); }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, requestedPort);
            listener.Start();
            Console.WriteLine("server: listening on 127.0.0.1:" + Port);
            Thread accept = new Thread(AcceptLoop);
            accept.IsBackground = true;
            accept.Name = "game server stand-in accept";
            accept.Start();
        }

        /// <summary>Takes and returns the earliest not-yet-taken received protocol of type T, waiting for
        /// one up to timeoutMs; throws TimeoutException when none comes.</summary>
        public T WaitFor<T>(int timeoutMs = 5000) where T : Protocol
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (gate)
            {
                while (true)
                {
                    int i = untaken.FindIndex(p => p is T);
                    if (i >= 0)
                    {
                        T found = (T)untaken[i];
                        untaken.RemoveAt(i);
                        return found;
                    }
                    TimeSpan left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                        throw new TimeoutException("game server stand-in: no " + typeof(T).Name + " arrived within " + timeoutMs
                            + " ms (received so far: " + (received.Count == 0 ? "nothing" : string.Join(", ", received.ConvertAll(p => p.GetType().Name))) + ")");
                    Monitor.Wait(gate, left);
                }
            }
        }

        /// <summary>Sends p to every connected client. If none is connected yet, waits up to 2 s for one;
        /// after that the protocol is dropped with a line on the console.</summary>
        public void Send(Protocol p)
        {
            List<Session> targets;
            DateTime deadline = DateTime.UtcNow.AddSeconds(2);
            lock (gate)
            {
                while (clients.Count == 0 && listener != null && DateTime.UtcNow < deadline)
                    Monitor.Wait(gate, TimeSpan.FromMilliseconds(50));
                targets = new List<Session>(clients);
            }
            Console.WriteLine("server -> " + p.GetType().Name + " " + Describe(p, 0) + (targets.Count == 0 ? " (no client connected, dropped)" : ""));
            foreach (Session s in targets)
            {
                try { s.Send(p); }
                catch (Exception e) { Console.WriteLine("server: send failed: " + e.Message); s.Close(); }
            }
        }

        public void Stop()
        {
            List<Session> open;
            lock (gate)
            {
                if (listener != null) listener.Stop();
                listener = null;
                open = new List<Session>(clients);
                clients.Clear();
                Monitor.PulseAll(gate);
            }
            foreach (Session s in open) s.Close();
        }

        private void AcceptLoop()
        {
            TcpListener l = listener;
            while (true)
            {
                TcpClient client;
                try { client = l.AcceptTcpClient(); }
                catch (Exception) { return; } // listener stopped
                Session session = new Session(client, OnProtocol, OnClosed);
                lock (gate)
                {
                    clients.Add(session);
                    Monitor.PulseAll(gate);
                }
                Console.WriteLine("server: client connected from " + client.Client.RemoteEndPoint);
                session.Start();
            }
        }

        private void OnProtocol(Session from, Protocol p)
        {
            Console.WriteLine("server <- " + p.GetType().Name + " " + Describe(p, 0));
            lock (gate)
            {
                received.Add(p);
                untaken.Add(p);
                Monitor.PulseAll(gate);
            }
        }

        private void OnClosed(Session s)
        {
            lock (gate) clients.Remove(s);
            Console.WriteLine("server: client disconnected");
        }

        /// <summary>Readable text for a value: strings as is, lists as [a, b], other objects (protocols,
        /// beans) as {field=value, ...} over their public instance fields, recursively.</summary>
        private static string Describe(object value, int depth)
        {
            if (value == null) return "null";
            if (value is string) return (string)value;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is decimal) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (depth > 8) return "...";
            if (value is IDictionary)
                return "{" + string.Join(", ", ((IDictionary)value).Keys.Cast<object>()
                    .Select(k => Describe(k, depth + 1) + ": " + Describe(((IDictionary)value)[k], depth + 1))) + "}";
            if (value is IEnumerable)
                return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(x => Describe(x, depth + 1))) + "]";
            return "{" + string.Join(", ", t.GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(f => f.Name + "=" + Describe(f.GetValue(value), depth + 1))) + "}";
        }
    }
}
