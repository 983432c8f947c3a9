// Stand-in for the Unity engine (not the real engine): Component, Behaviour and MonoBehaviour,
// with coroutines (WaitForSeconds, Coroutine) and Invoke/InvokeRepeating/CancelInvoke. The engine
// reaches a script's messages (Awake, OnEnable, Start, Update, ...) by reflection, whatever their
// access modifier; Engine.Frame plays them.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        // Turning a script on or off on an active object sends it OnEnable or OnDisable.
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value)
                    return;
                enabledValue = value;
                if (this is MonoBehaviour b && b.awoken && go.activeInHierarchy)
                    Engine.Message(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // The object became active in the hierarchy (or the script was added to an active one).
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Message(this, "Awake");
            }
            if (enabled && !destroyed && gameObject.activeInHierarchy)
                Engine.Message(this, "OnEnable");
        }

        // The object stopped being active in the hierarchy: OnDisable, and its coroutines end.
        internal void Deactivate()
        {
            if (awoken && enabled)
                Engine.Message(this, "OnDisable");
            Engine.StopCoroutines(this);
        }

        // Runs the routine to its first yield at once; the engine resumes it in later frames.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject.activeInHierarchy)
                return Engine.StartCoroutine(this, routine);
            Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            return null;
        }

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, 0f, false);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate, true);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // A running coroutine; another coroutine may yield it to wait until it ends.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int lastFrame;
        internal double resumeAt;
        internal Coroutine waitFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }
}
