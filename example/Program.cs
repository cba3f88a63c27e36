// The host's part, which Unity would do: builds one scene of every script, runs the player loop in
// real time at 50 frames a second and prints once a second what the scene shows. Lines typed on
// standard input press keys (m, menu) or choose on the menu (play, options, exit) once it shows.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    private const float FrameTime = 0.02f;

    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10;

        var typed = new ConcurrentQueue<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                typed.Enqueue(line.Trim().ToLowerInvariant());
        });
        reader.IsBackground = true;
        reader.Start();

        // Game with its main menu, which starts hidden.
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.transform.localScale = Vector3.zero;
        new GameObject("Game").AddComponent<Game>().mainMenu = menu;

        new GameObject("Wave").AddComponent<Wave>();

        // A target moving on a circle, a looker turning toward it and a child locked to it.
        var target = new GameObject("Target");
        var looker = new GameObject("Looker");
        looker.transform.position = new Vector3(6, 0, 0);
        looker.SetActive(false);
        var look = looker.AddComponent<LookAtObject>();
        looker.AddComponent<Animator>();
        look.targetObject = target.transform;
        look.doLerp = true;
        look.lerpTime = 5;
        look.positionAdjust = new Vector3(0, 1, 0);
        look.animationByDistance = true;
        look.animationDistanceRangeFrom = 2;
        look.animationDistanceRangeTo = 20;
        looker.SetActive(true);

        var child = new GameObject("Child");
        child.transform.parent = target.transform;
        child.AddComponent<LockToParent>().posAdjust = new Vector3(0, 2, 0);

        var locked = new GameObject("Locked");
        locked.AddComponent<LockTransform>().lockRotation = true;

        var turned = new GameObject("Turned");
        turned.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        var held = new GameObject("Held");
        held.transform.parent = turned.transform;
        held.AddComponent<RotationLock>().rotation = new Vector3(0, 45, 0);

        // A body kept asleep until a ball hits it hard enough.
        var body = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        body.name = "Body";
        body.AddComponent<SleepEx>().wakeImpactStrength = 2;
        var ball = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        ball.name = "Ball";
        ball.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);

        new GameObject("Sleeper").AddComponent<RigidBodySleep>();
        new GameObject("Tentacles").AddComponent<Tentacles>();
        new GameObject("Timed").AddComponent<DestroyAtLifetime>().time = 5;

        var blend = new GameObject("Blend").AddComponent<TextureBlendAnimation>();
        blend.textures.Add(new Texture2D(64, 64) { name = "Day" });
        blend.textures.Add(new Texture2D(64, 64) { name = "Night" });

        var animated = new GameObject("Door");
        var door = animated.AddComponent<AnimatorParameterBool>();
        door.anim = animated.AddComponent<Animator>();
        door.parameterName = "Open";

        var parameters = new GameObject("Parameters");
        var map = parameters.AddComponent<AnimatorParameterMap>();
        map.name = "Speed";
        map.value = "1.5";
        map.type = AnimatorParameterType.Float;
        parameters.AddComponent<AnimatorParameters>().parameters = new[] { map };

        new GameObject("Arm").AddComponent<BoneLink>().bone = child.transform;

        var clock = Stopwatch.StartNew();
        int frames = (int)Math.Round(seconds / FrameTime);
        string choice = null;
        GameObject middle = null;
        for (int frame = 1; frame <= frames && !Engine.Quitting; frame++)
        {
            string line;
            while (typed.TryDequeue(out line))
            {
                if (line == "m")
                    Input.PressKey(KeyCode.M);
                else if (line == "menu")
                    Input.PressKey(KeyCode.Menu);
                else if (line == "play" || line == "options" || line == "exit")
                    choice = char.ToUpperInvariant(line[0]) + line.Substring(1);
            }

            // The menu's buttons can be clicked only while it is shown.
            if (choice != null && menu.IsVisible && !menu.inAnimation)
            {
                menu.Select(choice);
                choice = null;
            }

            float t = frame * FrameTime;
            target.transform.position = new Vector3(10 * (float)Math.Cos(t), 0, 10 * (float)Math.Sin(t));
            blend.blendPosition = (float)(1 - Math.Cos(t)) / 2;
            door.value = frame % 100 < 50;
            if (frame == 150)
                Engine.Collide(body, ball);

            Engine.Frame(FrameTime);

            // The wave's middle sphere is found and lifted once Wave has made its spheres.
            if (frame == 1)
            {
                middle = Engine.Objects.First(o => o.name == "Sphere" && o.transform.position.x == 0);
                middle.transform.position = new Vector3(0, 5, 0);
            }

            if (frame % 50 == 0)
            {
                Rigidbody rb = body.GetComponent<Rigidbody>();
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "{0,4:F1}s menu {1} ({2}) | wave {3:F2} | looker faces {4} anim {5:F2} | body {6} | timed {7} | blend {8}",
                    Time.time, menu.IsVisible && !menu.inAnimation ? "shown" : menu.inAnimation ? "moving" : "hidden",
                    Game.Current.state, middle.transform.position.y, looker.transform.rotation * Vector3.forward,
                    looker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime,
                    (rb.constraints != 0 ? "frozen" : "free") + (rb.IsSleeping() ? ", asleep" : ", awake"),
                    Engine.Objects.Any(o => o.name == "Timed") ? "alive" : "gone",
                    string.Join("/", GL.Drawn.Select(m => m.GetFloat("_Alpha").ToString("F2", CultureInfo.InvariantCulture)))));
            }

            int wait = (int)(frame * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
                Thread.Sleep(wait);
        }
    }
}
