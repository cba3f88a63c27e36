// Stand-in for the Unity engine: time, input, the application, the log, and the host's part
// (Engine), which runs the scene's frames as the player loop would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host's part, not Unity API: the scene, its frames, collisions and a new start.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>
        /// True once Application.Quit has been called; the host's loop stops.
        /// </summary>
        public static bool Quitting { get; internal set; }

        private static MonoBehaviour[] Behaviours()
        {
            return objects.ToArray().SelectMany(o => o.Components).OfType<MonoBehaviour>().ToArray();
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.gameObject.activeSelf && behaviour.Runs;
        }

        /// <summary>
        /// Advances Time, then calls Start, FixedUpdate, Update, LateUpdate and OnPostRender, then
        /// the pending Destroys.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();
            GL.Drawn.Clear();

            foreach (var behaviour in Behaviours())
            {
                if (Live(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (var message in new[] { "FixedUpdate", "Update", "LateUpdate" })
            {
                foreach (var behaviour in Behaviours())
                {
                    if (Live(behaviour) && behaviour.started)
                        behaviour.Send(message);
                }
            }
            foreach (var behaviour in Behaviours())
            {
                if (Live(behaviour) && behaviour.GetComponent<Camera>() is Camera camera && camera.enabled)
                    behaviour.Send("OnPostRender");
            }

            foreach (var obj in pendingDestroys.ToArray())
                Object.DestroyImmediate(obj);
            pendingDestroys.Clear();
        }

        /// <summary>
        /// Sends OnCollisionEnter to both sides, each with the other's Collider.
        /// </summary>
        public static void Collide(GameObject a, GameObject b)
        {
            Send(a, new Collision { collider = b.GetComponent<Collider>() });
            Send(b, new Collision { collider = a.GetComponent<Collider>() });
        }

        private static void Send(GameObject obj, Collision collision)
        {
            foreach (var behaviour in obj.Components.OfType<MonoBehaviour>())
            {
                if (Live(behaviour))
                    behaviour.Send("OnCollisionEnter", collision);
            }
        }

        /// <summary>
        /// Empties the scene and sets time and Application back, as a new player start.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            pendingDestroys.Clear();
            GL.Drawn.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            // Twice: no key pressed, none down.
            Input.NextFrame();
            Input.NextFrame();
            Application.isEditor = false;
            Application.isPlaying = true;
            Quitting = false;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; } = 0.02f;
    }

    public enum KeyCode
    {
        M = 109,
        Menu = 319
    }

    public static class Input
    {
        private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// The host's part: presses a key, which GetKeyDown sees in the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Application
    {
        // The host may set these to run edit mode.
        public static bool isEditor { get; set; }
        public static bool isPlaying { get; set; } = true;

        public static void Quit()
        {
            Engine.Quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
