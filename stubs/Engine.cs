// Stand-in for the Unity player loop: the host's part, which the example and the tests call. It
// holds the scene's objects, runs frames (Awake and Start, Update, coroutines, Invokes, destroys,
// scene loads), takes input buttons and prints what the game says.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly List<string> Log = new List<string>();

        internal static double now;
        static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int yieldFrame;
            public bool nextFrame, done;
        }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static string pendingScene;
        static AsyncOperation pendingLoad;
        static HashSet<string> down = new HashSet<string>(), next = new HashSet<string>();

        public static void Print(string line)
        {
            Console.WriteLine(line);
            Log.Add(line);
        }

        // Scenes are registered in build order: the first is build index 0.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // Destroys every object and builds the named scene at once.
        public static void Open(string name)
        {
            foreach (GameObject g in objects.ToList())
            {
                DestroyNow(g);
            }
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            pendingScene = null;
            Print("scene: " + name);
            scenes.First(s => s.name == name).build();
        }

        // A button ("take") or a key (KeyCode name) held down for the next frame only.
        public static void Press(string buttonOrKey) => next.Add(buttonOrKey);
        internal static bool IsDown(string buttonOrKey) => down.Contains(buttonOrKey);

        public static void Run(float seconds, Action afterEachFrame = null)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--)
            {
                Frame();
                afterEachFrame?.Invoke();
            }
        }

        public static void Frame()
        {
            frame++;
            now += FrameTime;
            (down, next) = (next, down);
            foreach (Behaviour b in behaviours.ToList().Where(b => Live(b) && !b.started))
            {
                b.started = true;
                Call(b, "Awake");
                // In this stub, Awake runs only in the first frame a behaviour is enabled and
                // active, right before its Start. Unity calls Awake as soon as the object loads or
                // is instantiated, even for a disabled component.
                Call(b, "Start");
            }
            foreach (Behaviour b in behaviours.ToList().Where(b => b.started && Live(b)))
            {
                Call(b, "Update");
            }
            for (int i = 0; i < routines.Count; i++)
            {
                Routine r = routines[i];
                if (!r.done && !r.owner.destroyed && (r.nextFrame ? frame > r.yieldFrame : Due(r.resumeAt)))
                {
                    Step(r);
                }
            }
            routines.RemoveAll(r => r.done || r.owner.destroyed);
            foreach (var due in invokes.Where(v => Due(v.at)).ToList())
            {
                invokes.Remove(due);
                if (!due.owner.destroyed)
                {
                    Call(due.owner, due.method);
                }
            }
            foreach (var due in destroys.Where(d => Due(d.at)).ToList())
            {
                destroys.Remove(due);
                DestroyNow(due.target);
            }
            behaviours.RemoveAll(b => b.destroyed);
            down.Clear();
            if (pendingScene != null)
            {
                Open(pendingScene);
                if (pendingLoad != null)
                {
                    pendingLoad.isDone = true;
                    pendingLoad = null;
                }
            }
        }

        static bool Due(double at) => now + 1e-6 >= at;

        static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static MethodInfo Method(Type type, string name) =>
            type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);

        static bool Call(Component target, string method)
        {
            MethodInfo m = Method(target.GetType(), method);
            // A script's exception escapes and stops the rest of the frame here. Unity logs it and
            // goes on with the other scripts.
            m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            return m != null;
        }

        // Calls the method on every component of the object that has it: a UI click or an
        // animation event.
        internal static void SendMessage(GameObject target, string method)
        {
            bool received = false;
            foreach (Component c in target.components.ToList())
            {
                received |= Call(c, method);
            }
            if (!received)
            {
                // Throws here, where Unity's SendMessage with its default option only logs an
                // error.
                throw new MissingMethodException("SendMessage " + method + " has no receiver on " + target.name);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                r.done = true;
            }
            else if (r.body.Current is WaitForSeconds wait)
            {
                r.nextFrame = false;
                r.resumeAt = now + wait.seconds;
            }
            else
            {
                // Any other yielded value, such as null, a nested coroutine or an AsyncOperation,
                // resumes on the next frame here. Unity waits for nested coroutines and async
                // operations to finish.
                r.nextFrame = true;
                r.yieldFrame = frame;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, now + delay));
        internal static void CancelInvoke(MonoBehaviour owner) => invokes.RemoveAll(v => v.owner == owner);

        internal static void Destroy(Object target, float delay) => destroys.Add((target, now + delay));

        static void DestroyNow(Object target)
        {
            if (target is null || target.destroyed)
            {
                return;
            }
            if (target is GameObject gameObject)
            {
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                foreach (GameObject g in gameObject.SelfAndChildren().ToList())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    objects.Remove(g);
                }
            }
            else if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Only the object's own components are copied, not its children. Unity's Instantiate
            // clones the whole hierarchy.
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)c.Copy();
                clone.gameObject = copy;
                if (clone is Behaviour b)
                {
                    b.started = false;
                }
                copy.Attach(clone);
            }
            return copy;
        }

        internal static void LoadScene(string name) => pendingScene = name;

        internal static AsyncOperation LoadScene(int buildIndex)
        {
            LoadScene(scenes[buildIndex].name);
            return pendingLoad = new AsyncOperation();
        }
    }
}
