// Stand-in for the Unity engine (not the real engine): the player loop and Time. Nothing runs by
// itself: the host (a test or the example, in Unity's place) calls Engine.Frame(seconds) to play
// one frame, in this order:
//   1. Start, once, for each enabled script on an active object that has not started (creation
//      order; scripts added during a frame start in the next one),
//   2. Time advances by seconds * Time.timeScale,
//   3. FixedUpdate (one fixed step per frame), then the physics step (see Physics.cs),
//   4. Update,
//   5. due Invoke / InvokeRepeating calls (a repeating call fires at most once a frame; invokes go
//      on while the object is inactive and end when it is destroyed or on CancelInvoke),
//   6. coroutine steps (yield null: next frame; WaitForSeconds: once game time reaches it),
//   7. objects passed to Object.Destroy: OnDisable, OnDestroy, detached from the parent and marked
//      destroyed (== null from then on).
// Engine.Reset() empties the scene (every object becomes destroyed) and clears Time, PlayerPrefs,
// the Resources registry, invokes and coroutines. Messages are found by reflection whatever their
// access modifier; an exception thrown by one is written to the console as an error, as Unity's
// console does, and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Game time within this tolerance of a due time counts as due (float sums of frame times).
        const double Slack = 1e-4;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int frameCount;
        internal static double now;

        sealed class InvokeCall
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double due;
            public float rate;
            public bool repeat;
        }

        public static void Frame(float seconds = 0.02f)
        {
            frameCount++;
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour b in list)
            {
                if (b.started || !IsRunning(b))
                    continue;
                b.started = true;
                if (Message(b, "Start") is IEnumerator routine)
                    b.StartCoroutine(routine);
            }
            Time.Advance(seconds);
            Send(list, "FixedUpdate");
            foreach (GameObject go in scene.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is Rigidbody body && !body.destroyed && go.activeInHierarchy)
                        body.Step(Time.deltaTime);
            Send(list, "Update");
            RunInvokes();
            RunCoroutines();
            while (pendingDestroy.Count > 0)
                DestroyNow(pendingDestroy[0]);
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray())
                MarkDestroyed(go);
            behaviours.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            frameCount = 0;
            now = 0;
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Resources.Clear();
        }

        static bool IsRunning(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        static void Send(MonoBehaviour[] list, string message)
        {
            foreach (MonoBehaviour b in list)
                if (b.started && IsRunning(b))
                    Message(b, message);
        }

        // ---- messages ----

        // A method of the script's class (or a base class below MonoBehaviour) with that name and
        // number of parameters, any access modifier; the most derived one wins.
        static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            if (methodCache.TryGetValue((type, name, parameterCount), out MethodInfo result))
                return result;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && result == null; t = t.BaseType)
                result = Array.Find(t.GetMethods(flags), m => m.Name == name && m.GetParameters().Length == parameterCount);
            return methodCache[(type, name, parameterCount)] = result;
        }

        static object Call(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static object Message(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, 0);
            return m == null ? null : Call(m, b, null);
        }

        // The scripts of go and of its descendants that are active themselves become active
        // (Awake if new, OnEnable) or inactive (OnDisable, their coroutines end).
        internal static void Notify(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed)
                    continue;
                if (active)
                    b.Activate();
                else
                    b.Deactivate();
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Notify(child.gameObject, active);
        }

        // Calls the method on every script of the object, active or not: the one-parameter form
        // when it takes the value, else the one without parameters.
        internal static void SendMessage(GameObject go, string methodName, object value)
        {
            int receivers = 0;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed)
                    continue;
                MethodInfo m = FindMethod(c.GetType(), methodName, 1);
                Type parameter = m?.GetParameters()[0].ParameterType;
                if (m != null && (value == null ? !parameter.IsValueType : parameter.IsInstanceOfType(value)))
                    Call(m, c, new object[] { value });
                else if ((m = FindMethod(c.GetType(), methodName, 0)) != null)
                    Call(m, c, null);
                else
                    continue;
                receivers++;
            }
            if (receivers == 0)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay, float rate, bool repeat)
        {
            MethodInfo m = FindMethod(owner.GetType(), methodName, 0);
            if (m == null)
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
            else
                invokes.Add(new InvokeCall { owner = owner, method = m, due = now + delay, rate = rate, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && i.method.Name == methodName);

        static void RunInvokes()
        {
            invokes.RemoveAll(i => i.owner.destroyed);
            foreach (InvokeCall call in invokes.ToArray())
            {
                // Skips calls not yet due and calls cancelled by an earlier one in this loop.
                if (call.due > now + Slack || !invokes.Contains(call))
                    continue;
                if (call.repeat)
                    call.due += call.rate;
                else
                    invokes.Remove(call);
                Call(call.method, call.owner, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = frameCount;
            try
            {
                c.done = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                c.done = true;
            }
            object yielded = c.done ? null : c.routine.Current;
            c.resumeAt = yielded is WaitForSeconds wait ? now + wait.seconds : double.NegativeInfinity;
            c.waitFor = yielded as Coroutine;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    c.done = true;
                if (c.done || c.lastFrame == frameCount || c.resumeAt > now + Slack || (c.waitFor != null && !c.waitFor.done))
                    continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.owner, owner))
                    c.done = true;
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj))
                pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            pendingDestroy.Remove(obj);
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Notify(go, false);
                SendOnDestroy(go);
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                MarkDestroyed(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.gameObject.activeInHierarchy)
                        b.Deactivate();
                    if (b.awoken)
                        Message(b, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.awoken && !b.destroyed)
                    Message(b, "OnDestroy");
            foreach (Transform child in go.transform.children.ToArray())
                SendOnDestroy(child.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            scene.Remove(go);
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }
    }

    public static class Time
    {
        // Game time: deltaTime is the frame's seconds times timeScale, and time sums it.
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;
        // Unscaled seconds played since the start (or the last Engine.Reset).
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            Engine.now += deltaTime;
            time = (float)Engine.now;
            realtimeSinceStartup += seconds;
        }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0f;
            timeScale = 1f;
        }
    }
}
