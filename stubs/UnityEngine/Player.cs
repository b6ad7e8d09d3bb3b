// Stand-in-only entry of the Unity engine stand-in (not a Unity API): the host boots the game and runs the frame
// loop through it, as the Unity player would. The example and the tests drive the engine only through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static int FrameCount { get; private set; }

        // Calls every static method of the game marked [RuntimeInitializeOnLoadMethod], as Unity does at start.
        public static void Boot(Assembly game = null)
        {
            game = game ?? Assembly.Load("Game");
            foreach (Type t in game.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false))
                        m.Invoke(null, null);
        }

        // Destroys every object and sets time, keys, platform and the social user back to their start.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray())
                Object.Destroy(go);
            roots.Clear();
            coroutines.Clear();
            heldKeys.Clear();
            Resources.cache.Clear();
            Time.Restart();
            FrameCount = 0;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.isQuitting = false;
            Social.localUser = new Social.LocalUser();
        }

        // One frame: time advances, then Start, Update and the coroutines of every live script run.
        public static void Frame(float seconds = 1f / 30f)
        {
            Time.Advance(seconds);
            FrameCount++;
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                root.Collect(live, false);
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    object r = Call(b, "Start");
                    if (r is IEnumerator)
                        b.StartCoroutine((IEnumerator)r);
                }
            }
            foreach (MonoBehaviour b in live)
                if (b.started && Running(b))
                    Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !c.Ready())
                    continue;
                if (!c.Step())
                    coroutines.Remove(c);
            }
        }

        // Runs frames of the given length until the time has passed.
        public static void Wait(float seconds, float frame = 1f / 30f)
        {
            for (float t = 0f; t < seconds - 0.0001f; t += frame)
                Frame(Math.Min(frame, seconds - t));
        }

        public static void HoldKey(KeyCode key, bool held)
        {
            if (held)
                heldKeys.Add(key);
            else
                heldKeys.Remove(key);
        }

        // The application loses or gets back the focus (a page or another app in front): Unity's
        // OnApplicationPause and OnApplicationFocus messages to every live script.
        public static void Pause(bool paused)
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                root.Collect(live, false);
            foreach (MonoBehaviour b in live)
            {
                Call(b, "OnApplicationFocus", !paused);
                Call(b, "OnApplicationPause", paused);
            }
        }

        public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        // An active object by path from a root ("Root/Child/Leaf"), or by name anywhere for a single name. A step
        // below the root written Name#n is the n-th active child of that name, counting from 1.
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            if (parts.Length == 1)
                return GameObject.Find(path);
            foreach (GameObject root in roots.ToArray())
            {
                if (root.name != parts[0] || !root.activeSelf)
                    continue;
                Transform t = root.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    string[] step = parts[i].Split('#');
                    t = t.children.Where(c => c.gameObject.name == step[0] && c.gameObject.activeSelf)
                        .Skip(step.Length > 1 ? int.Parse(step[1]) - 1 : 0).FirstOrDefault();
                }
                if (t != null)
                    return t.gameObject;
            }
            return null;
        }

        static bool Running(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.methodName = methodName;
            c.stack.Push(routine);
            if (c.Step())
                coroutines.Add(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == owner && c.methodName == methodName)
                    Drop(c);
        }

        internal static void StopAll(Component owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (ReferenceEquals(c.owner, owner))
                    Drop(c);
        }

        static void Drop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        // Finds a method by name as Unity does for its messages: private ones too, the most derived first.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m))
                return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
            methods[key] = m;
            return m;
        }

        internal static object Call(Component c, string name, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null)
                return null;
            ParameterInfo[] ps = m.GetParameters();
            try
            {
                return m.Invoke(c, ps.Length == 0 ? null : new object[] { Convert(arg, ps[0].ParameterType) });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // Turns a typed argument (text from the host, or a value) into the parameter's type.
        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value == null && type.IsValueType ? Activator.CreateInstance(type) : value;
            string s = System.Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type.IsEnum)
                return Enum.Parse(type, s, true);
            return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }
    }
}
