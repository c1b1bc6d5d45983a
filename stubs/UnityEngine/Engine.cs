// Stand-in for the Unity engine: the frame loop that the host steps, a fixed 1/60 s a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Coroutine
        {
            public Component Owner;
            public IEnumerator Routine;
            public double Wake;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static bool InFrame;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static double time;

        public static void Step()
        {
            InFrame = true;
            time += Time.deltaTime;
            // Every Start pending in the frame runs before its Updates.
            foreach (Behaviour behaviour in Live().ToList())
            {
                // Only Start and Update are sent each frame; Unity also calls Awake, OnEnable,
                // FixedUpdate and LateUpdate, which scripts here never receive.
                if (!behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (Behaviour behaviour in Live().ToList())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            // A coroutine stops with its object's deactivation, not its component's.
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.Owner.gameObject.activeInHierarchy || coroutine.Wake <= time + 1e-6 && !Resume(coroutine))
                {
                    coroutines.Remove(coroutine);
                }
            }
            // Physics moves once a frame, after Update and coroutines, whereas Unity steps physics
            // on a fixed timestep ahead of Update.
            Physics.Simulate(Time.deltaTime);
            Input.EndFrame();
            InFrame = false;
            UnityEngine.SceneManagement.SceneManager.LoadPending();
        }

        internal static void Clear()
        {
            Objects.Clear();
            coroutines.Clear();
        }

        static IEnumerable<Behaviour> Live()
        {
            return Objects.SelectMany(o => o.components.OfType<Behaviour>());
        }

        // Calls the message's method where the component has one, private or not.
        internal static void Send(Component target, string message, params object[] arguments)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        internal static void StartCoroutine(Component owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { Owner = owner, Routine = routine };
            if (Resume(coroutine))
            {
                coroutines.Add(coroutine);
            }
        }

        static bool Resume(Coroutine coroutine)
        {
            if (!coroutine.Routine.MoveNext())
            {
                return false;
            }
            coroutine.Wake = time + (coroutine.Routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
    }
}
