// Replacement for the GNET network library: GNET.IO.Protocol, the base of every message, and the
// registry of one prototype per type id. A frame on the wire is [type int][body length int][body],
// big-endian. Protocol classes register themselves in their static constructors, so before decoding the
// registry runs the static constructor of every Protocol subclass in the loaded assemblies.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace GNET.IO
{
    public abstract class Protocol : GNET.Common.Marshal, ICloneable
    {
        private static readonly Dictionary<int, Protocol> prototypes = new Dictionary<int, Protocol>();
        private static readonly object scanLock = new object();
        private static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        private static bool scannedOnce;

        /// <summary>size and prio are taken for the protocol classes' sake; this replacement neither
        /// limits sizes nor orders by priority.</summary>
        protected Protocol(int type, int size, int prio)
        {
        }

        /// <summary>Keeps prototype as the one for type (a later registration replaces an earlier one).</summary>
        public static void Register(int type, Protocol prototype)
        {
            if (prototype == null) throw new ArgumentNullException(nameof(prototype));
            lock (prototypes) prototypes[type] = prototype;
        }

        public abstract void Process(Manager manager, Session session);
        public abstract int getType();
        public abstract object Clone();
        public abstract GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os);
        public abstract GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os);

        /// <summary>The whole frame: [getType()][body length][body].</summary>
        public byte[] Encode()
        {
            byte[] body = marshal(new GNET.Common.OctetsStream()).ToArray();
            byte[] frame = new byte[8 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, getType());
            BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 4, 4), body.Length);
            body.CopyTo(frame, 8);
            return frame;
        }

        /// <summary>A clone of the prototype registered for type, unmarshalled from body. Returns null
        /// when no class registers that type id; a body that does not fit the class throws.</summary>
        public static Protocol Decode(int type, byte[] body)
        {
            if (!Volatile.Read(ref scannedOnce)) RunSubclassConstructors();
            Protocol prototype = Find(type);
            if (prototype == null)
            {
                RunSubclassConstructors(); // an assembly loaded since the last scan may register it
                prototype = Find(type);
                if (prototype == null) return null;
            }
            Protocol p = (Protocol)prototype.Clone();
            p.unmarshal(new GNET.Common.OctetsStream(body));
            return p;
        }

        private static Protocol Find(int type)
        {
            lock (prototypes)
            {
                Protocol p;
                return prototypes.TryGetValue(type, out p) ? p : null;
            }
        }

        /// <summary>Runs the static constructor of every non-abstract Protocol subclass in assemblies not
        /// scanned before (only assemblies that are, or reference, this one can hold subclasses).</summary>
        private static void RunSubclassConstructors()
        {
            lock (scanLock)
            {
                Assembly own = typeof(Protocol).Assembly;
                string ownName = own.GetName().Name;
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (!scanned.Add(assembly)) continue;
                    if (assembly != own && Array.TrueForAll(assembly.GetReferencedAssemblies(), r => r.Name != ownName)) continue;
                    Type[] types;
                    try { types = assembly.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                    {
                        if (t != null && !t.IsAbstract && !t.ContainsGenericParameters && t.IsSubclassOf(typeof(Protocol)))
                            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    }
                }
                Volatile.Write(ref scannedOnce, true);
            }
        }
    }
}
