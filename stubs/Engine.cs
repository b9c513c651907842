// Stand-in for the Unity engine's player loop, not the engine: it runs the scripts' messages,
// coroutines and scene loads frame by frame, and lets a host build the scenes that the editor would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Called with a scene's name when that scene must be built.</summary>
        public static Action<string> BuildScene;
        public static string Scene { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static string nextScene;
        static long frame;
        internal static double time => frame * 0.02;

        /// <summary>Empties the world, kept objects too, and builds the named scene.</summary>
        public static void Load(string scene)
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            held.Clear();
            nextScene = null;
            Scene = scene;
            BuildScene(scene);
        }

        /// <summary>Holds the key down during the next frame.</summary>
        public static void Hold(KeyCode key) => held.Add(key);

        /// <summary>Runs one frame of Time.deltaTime.</summary>
        public static void Step()
        {
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate runs exactly once in each frame, just before the bodies move, unlike
            // Unity, where the count of fixed steps in a frame varies with the time that has
            // passed.
            foreach (var b in Behaviours().Where(b => b.started)) Send(b, "FixedUpdate");
            foreach (var body in objects.ToArray().SelectMany(o => o.components.OfType<Rigidbody2D>())) body.Step();
            foreach (var b in Behaviours().Where(b => b.started)) Send(b, "Update");
            foreach (var r in routines.ToArray())
            {
                if (r.owner && time >= r.wake - 1e-6) r.Resume();
            }
            held.Clear();
            frame++;
            foreach (var o in doomed) Kill(o);
            doomed.Clear();
            routines.RemoveAll(r => !r.owner);
            if (nextScene != null)
            {
                foreach (var o in objects.Where(o => !o.kept).ToArray()) Kill(o);
                Scene = nextScene;
                nextScene = null;
                BuildScene(Scene);
            }
        }

        static void Kill(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
        }

        static Component[] Behaviours() => objects.ToArray().SelectMany(o => o.components).Where(c => c is MonoBehaviour).ToArray();

        /// <summary>Calls the named method, private ones too, logging what it throws.</summary>
        internal static object Send(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, body = routine };
            routines.Add(r);
            r.Resume();
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;

            public void Resume()
            {
                try
                {
                    if (!body.MoveNext())
                    {
                        routines.Remove(this);
                        return;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    routines.Remove(this);
                    return;
                }
                wake = time + (body.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
            }
        }
    }
}
