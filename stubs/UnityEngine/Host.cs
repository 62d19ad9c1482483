// Stand-in for the Unity player loop (not a rebuild of Unity): the frame step, the lifecycle
// calls, coroutines, Invoke, deferred Destroy, Instantiate and the settings that the start and the
// tests give the engine and the SDK stand-ins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float frameTime = 0.02f;

        // Settings, read by Reset.
        public static string dataFolder = Path.Combine(Path.GetTempPath(), "game-data");
        public static string webFolder = Path.Combine(AppContext.BaseDirectory, "web");
        public static string databaseSeed = Path.Combine(AppContext.BaseDirectory, "database-seed.json");
        public static string facebookAccount; // "id,name,email" of the account the login dialog signs in
        public static int screenWidth = 1920, screenHeight = 1080;
        public static int seed = 1;

        // What the engine shows or plays, one line each, and the game's log.
        public static TextWriter output = Console.Out;
        public static TextWriter log = Console.Error;

        // Builds a scene that SceneManager.LoadScene names.
        public static Action<string> sceneLoader;

        public static bool closed { get; private set; }
        internal static bool quitRequested;
        internal static string pendingScene;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string text)> guiLabels = new List<(MonoBehaviour, string)>();

        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Queue<Action> inputs = new Queue<Action>();
        static MonoBehaviour guiOwner;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float time;
            public bool endOfFrame;
            public AsyncOperation operation;
        }

        class Timer
        {
            public Component owner;
            public float time;
            public float repeat;
            public Action action;
        }

        public static void show(string line)
        {
            lock (output)
            {
                output.WriteLine(line);
                output.Flush();
            }
        }

        internal static void writeLog(string line)
        {
            lock (log)
            {
                log.WriteLine(line);
                log.Flush();
            }
        }

        // Starts anew with the settings above: an empty scene, time 0, the data folder's
        // PlayerPrefs and fresh SDK stand-ins.
        public static void Reset()
        {
            foreach (var root in roots.ToList())
                destroyNow(root);
            roots.Clear();
            routines.Clear();
            timers.Clear();
            destroyQueue.Clear();
            inputs.Clear();
            guiLabels.Clear();
            Input.clear();
            Time.reset();
            Screen.reset();
            // A fixed seed makes every run draw the same numbers; Unity seeds its generator
            // differently at each start.
            Random.InitState(seed);
            closed = quitRequested = false;
            pendingScene = null;
            Directory.CreateDirectory(dataFolder);
            PlayerPrefs.load();
            Facebook.Unity.FB.reset();
            Firebase.Auth.FirebaseAuth.reset();
            Firebase.Database.FirebaseDatabase.reset();
            Firebase.Messaging.FirebaseMessaging.reset();
        }

        public static void tap()
        {
            inputs.Enqueue(() => Input.mouseDown = true);
            inputs.Enqueue(() => Input.mouseUp = true);
        }

        public static void escape() => inputs.Enqueue(() => Input.escapeDown = true);

        // The app sent to (true) or back from (false) the background.
        public static void pause(bool paused)
        {
            foreach (var behaviour in activeBehaviours())
                behaviour.call("OnApplicationPause", paused);
        }

        // One frame of 0.02 s.
        public static void Step()
        {
            if (closed)
                return;
            Time.advance();
            Input.clear();
            if (inputs.Count > 0)
                inputs.Dequeue()();

            // Only Start, FixedUpdate, Update, OnGUI, coroutines and timers run in a frame here;
            // LateUpdate, OnEnable and OnDisable, which Unity's player loop also calls, never do,
            // and FixedUpdate runs exactly once per frame.
            foreach (var behaviour in activeBehaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.call("Start");
            }
            foreach (var behaviour in activeBehaviours())
                behaviour.call("FixedUpdate");
            foreach (var behaviour in activeBehaviours())
                behaviour.call("Update");

            foreach (var routine in routines.ToList())
                if (!routine.endOfFrame && due(routine) && routines.Contains(routine))
                    resume(routine);
            foreach (var timer in timers.ToList())
                if (timer.time <= Time.time + 1e-4f && alive(timer.owner))
                {
                    if (timer.repeat >= 0)
                        timer.time += timer.repeat;
                    else
                        timers.Remove(timer);
                    guard(timer.action);
                }

            guiLabels.Clear();
            foreach (var behaviour in activeBehaviours())
            {
                guiOwner = behaviour;
                // OnGUI is called once per frame here, whereas Unity calls it once per GUI event,
                // at least for layout and repaint.
                behaviour.call("OnGUI");
            }
            guiOwner = null;
            foreach (var routine in routines.ToList())
                if (routine.endOfFrame && routines.Contains(routine))
                    resume(routine);

            foreach (var obj in destroyQueue.ToList())
                destroyNow(obj);
            destroyQueue.Clear();
            routines.RemoveAll(r => !alive(r.owner) || !r.owner.gameObject.activeInHierarchy);
            timers.RemoveAll(t => !alive(t.owner));
            Screen.endOfFrame();
            if (pendingScene != null)
                loadScene();
            if (quitRequested)
                shutdown();
        }

        // The app closed: OnApplicationQuit, then every object destroyed and PlayerPrefs saved.
        public static void shutdown()
        {
            if (closed)
                return;
            foreach (var behaviour in activeBehaviours())
                behaviour.call("OnApplicationQuit");
            foreach (var root in roots.ToList())
                destroyNow(root);
            PlayerPrefs.Save();
            closed = true;
        }

        static void loadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            // Every root is destroyed, with no way to keep an object across scenes as Unity's
            // DontDestroyOnLoad allows.
            foreach (var root in roots.ToList())
                destroyNow(root);
            show("scene: " + name);
            sceneLoader?.Invoke(name);
        }

        public static IEnumerable<GameObject> allObjects()
        {
            var stack = new Stack<GameObject>(Enumerable.Reverse(roots.ToList()));
            while (stack.Count > 0)
            {
                var next = stack.Pop();
                yield return next;
                foreach (var child in Enumerable.Reverse(next.transform.children.ToList()))
                    stack.Push(child.gameObject);
            }
        }

        // The object at a path such as "Canvas/GameOver/Runs", active or not.
        public static GameObject find(string path) => allObjects().FirstOrDefault(o => pathOf(o) == path);

        public static string pathOf(GameObject obj) =>
            obj.transform.parent == null ? obj.name : pathOf(obj.transform.parent.gameObject) + "/" + obj.name;

        public static IEnumerable<(MonoBehaviour owner, string text)> labels => guiLabels;

        static List<MonoBehaviour> activeBehaviours() =>
            allObjects().Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.enabled && !b.destroyed).ToList();

        static bool alive(Component c) => c != null && !c.destroyed && !c.gameObject.destroyed;

        // An exception in a script's callback is logged and the frame goes on, as in Unity.
        internal static void guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Debug.LogException(e);
            }
        }

        // Awake for each script of an object that has just become active, and its children.
        internal static void wake(GameObject obj)
        {
            if (!obj.activeInHierarchy)
                return;
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToList())
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.call("Awake");
                }
            foreach (var child in obj.transform.children.ToList())
                wake(child.gameObject);
        }

        // As Unity's serializer does: public lists and arrays start empty and strings "".
        internal static void serializedDefaults(Component component)
        {
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(component) != null)
                    continue;
                var type = field.FieldType;
                if (type == typeof(string))
                    field.SetValue(component, "");
                else if (type.IsArray)
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    field.SetValue(component, Activator.CreateInstance(type));
            }
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            resume(routine);
            return new Coroutine();
        }

        internal static void stopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static bool due(Routine routine) =>
            routine.operation != null ? routine.operation.isDone
                : Time.frameCount >= routine.frame && Time.time >= routine.time - 1e-4f;

        static void resume(Routine routine)
        {
            bool more = false;
            guard(() => more = routine.body.MoveNext());
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            var wait = routine.body.Current;
            routine.frame = Time.frameCount + 1;
            routine.time = wait is WaitForSeconds seconds ? Time.time + seconds.seconds : 0;
            routine.endOfFrame = wait is WaitForEndOfFrame;
            routine.operation = wait as AsyncOperation;
        }

        internal static void invoke(MonoBehaviour owner, string method, float time, float repeat) =>
            after(owner, time, () => owner.call(method), repeat);

        internal static void after(Component owner, float time, Action action, float repeat = -1) =>
            timers.Add(new Timer { owner = owner, time = Time.time + time, repeat = repeat, action = action });

        internal static void addLabel(string text)
        {
            if (guiOwner != null)
                guiLabels.Add((guiOwner, text));
        }

        internal static void destroyLater(Object obj)
        {
            if (obj is GameObject || obj is Component)
                destroyQueue.Add(obj);
            else if (obj != null)
                obj.destroyed = true;
        }

        static void destroyNow(Object obj)
        {
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                    behaviour.call("OnDestroy");
                return;
            }
            var gameObject = (GameObject)obj;
            if (gameObject.destroyed)
                return;
            foreach (var child in gameObject.transform.children.ToList())
                destroyNow(child.gameObject);
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>())
            {
                behaviour.destroyed = true;
                if (behaviour.awoken)
                    behaviour.call("OnDestroy");
            }
            gameObject.destroyed = true;
            gameObject.transform.attachTo(null);
            roots.Remove(gameObject);
        }

        // Copies an object with its children and components; the copy's references to parts of
        // the original point at the copy's own parts, and the copy wakes.
        internal static GameObject instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = copyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var component in map.Values.OfType<Component>())
                remap(component, map);
            wake(copy);
            return copy;
        }

        static GameObject copyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { active = original.active };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and unserialized ones too, whereas
                // Unity's Instantiate copies only serialized fields and leaves the rest as a new
                // instance has them.
                var clone = component.copy();
                if (clone is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
                clone.gameObject = copy;
                map[component] = clone;
            }
            foreach (var child in original.transform.children)
                copyTree(child.gameObject, map).transform.attachTo(copy.transform);
            return copy;
        }

        static void remap(Component component, Dictionary<Object, Object> map)
        {
            for (var type = component.GetType();
                 type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component);
                 type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                     BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    if (value is Object obj && map.TryGetValue(obj, out var mapped))
                        field.SetValue(component, mapped);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(field.FieldType.GetElementType()))
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out var mappedItem))
                                copy.SetValue(mappedItem, i);
                        field.SetValue(component, copy);
                    }
                }
        }
    }
}
