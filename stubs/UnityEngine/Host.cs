// The player loop of the engine stand-in, host-facing (not Unity API): the host registers scene
// builders, runs frames, and presses the mouse, types, presses GUI buttons and pauses the app.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static float accumulator;
        internal static int pendingScene = -1;
        internal static bool building;
        internal static string typed, pressedButton;

        /// <summary>What OnGUI drew in the last frame.</summary>
        public static readonly List<string> gui = new List<string>();

        public static void registerScene(int index, Action build) => scenes[index] = build;

        public static void press(float x, float y)
        {
            Input.pressed = true;
            Input.mousePosition = new Vector3(x, y, 0);
        }

        public static void type(string text) => typed = text;
        public static void pressGuiButton(string label) => pressedButton = label;
        public static void sendPause(bool paused) => each(b => send(b, "OnApplicationPause", paused));

        /// <summary>Destroys every object, those kept across loads too, and restores time.</summary>
        public static void reset()
        {
            objects.Where(o => o.transform.parent is null).ToList().ForEach(destroyNow);
            purge();
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            accumulator = 0;
            pendingScene = -1;
        }

        /// <summary>One frame of the given length in seconds: physics, Start and Update, OnGUI, destroys, scene load.</summary>
        public static void runFrame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            accumulator += Time.deltaTime;
            // Unlike Unity, no FixedUpdate is sent for each step, and the steps in one frame have
            // no cap from a maximum delta, so a long frame runs every step it owes: 1 second at
            // 0.02 gives 50.
            for (float step; accumulator >= (step = Math.Max(Time.fixedDeltaTime, 0.0001f)); accumulator -= step)
                physicsStep(step);
            wake(behaviours.ToList());
            each(b => { if (!b.started) { b.started = true; send(b, "Start"); } }, false);
            // Unlike Unity, no LateUpdate follows Update.
            each(b => send(b, "Update"));
            gui.Clear();
            each(b => send(b, "OnGUI"));
            Input.pressed = false;
            typed = pressedButton = null;
            doomed.ForEach(destroyNow);
            purge();
            if (pendingScene >= 0) load();
        }

        static void load()
        {
            int index = pendingScene;
            pendingScene = -1;
            objects.Where(o => o.transform.parent is null && !o.keep).ToList().ForEach(destroyNow);
            purge();
            building = true;
            try { scenes[index](); }
            finally { building = false; }
            wake(behaviours.ToList());
        }

        static void each(Action<MonoBehaviour> call, bool startedOnly = true)
        {
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && (b.started || !startedOnly))
                    call(b);
        }

        internal static void register(Component component)
        {
            if (component is MonoBehaviour b) behaviours.Add(b);
            if (component is Rigidbody2D body) bodies.Add(body);
            if (component is Collider2D box) colliders.Add(box);
        }

        // Awake, once, for the behaviours on active objects.
        internal static void wake(IEnumerable<Component> components)
        {
            foreach (var b in components.OfType<MonoBehaviour>())
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    send(b, "Awake");
                }
        }

        // Calls a message method by name, private ones too; an exception is logged, as Unity does.
        internal static void send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try { method.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        static void physicsStep(float step)
        {
            var moving = new HashSet<GameObject>();
            foreach (var body in bodies.ToArray())
            {
                if (body.destroyed || !body.simulated || !body.gameObject.activeInHierarchy) continue;
                moving.Add(body.gameObject);
                body.velocity += (new Vector2(0, -9.81f) * body.gravityScale + body.force / body.mass) * step;
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * step);
            }
            var active = colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in active.Where(c => moving.Contains(c.gameObject)))
                foreach (var b in active)
                {
                    // Contacts only send enter messages: bodies are not pushed apart, and no Stay
                    // or Exit message is sent, unlike Unity's 2D physics.
                    if (a.gameObject == b.gameObject || !a.overlaps(b)) continue;
                    var pair = a.id < b.id ? (a, b) : (b, a);
                    if (now.Add(pair) && !touching.Contains(pair))
                    {
                        enter(a, b);
                        enter(b, a);
                    }
                }
            touching = now;
        }

        static void enter(Collider2D self, Collider2D other)
        {
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (self.isTrigger || other.isTrigger) send(b, "OnTriggerEnter2D", other);
                else send(b, "OnCollisionEnter2D", new Collision2D { collider = other });
        }

        static void destroyNow(Object target)
        {
            if (target.destroyed) return;
            target.destroyed = true;
            if (target is GameObject go)
            {
                go.transform.children.ToList().ForEach(c => destroyNow(c.gameObject));
                go.transform.SetParent(null, false);
                go.components.ForEach(c => c.destroyed = true);
            }
            else ((Component)target).gameObject.components.Remove((Component)target);
        }

        static void purge()
        {
            doomed.Clear();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            bodies.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }
    }
}
