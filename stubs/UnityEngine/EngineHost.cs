// Host side of the Unity engine stand-in: the frame loop (messages, coroutines, physics steps,
// tweens, destruction and scene changes), the pointer and keys, the scene builders, and what the
// host reads back. Called by the tests and the example, never by the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float at)> destroyQueue = new List<(Object, float)>();
        static readonly HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        static readonly List<int> sceneLoads = new List<int>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static readonly Dictionary<Coroutine, int> yieldFrames = new Dictionary<Coroutine, int>();

        static bool inFrame;
        static int frame;
        static float fixedAccumulator;
        static bool pendingPress;
        static bool pendingRelease;
        static GameObject pressTarget;
        static GameObject pressed;

        /// <summary>The frame length that Run uses: the game asks for 30 frames a second.</summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>The build index of the scene that the game last loaded (0 at the start).</summary>
        public static int ActiveScene { get; private set; }

        /// <summary>Every scene index that the game asked for, in order.</summary>
        public static IReadOnlyList<int> SceneLoads => sceneLoads;

        /// <summary>Every line that the game logged.</summary>
        public static IReadOnlyList<string> Log => Debug.lines;

        /// <summary>The analytics events that the game sent, by name.</summary>
        public static IReadOnlyList<string> AnalyticsEvents => UnityEngine.Analytics.Analytics.events;

        /// <summary>The addresses that the game asked to open.</summary>
        public static IReadOnlyList<string> OpenedUrls => Application.openedUrls;

        public static bool QuitRequested => Application.quitRequested;

        /// <summary>Every trigger ever set on this animator, in order.</summary>
        public static IReadOnlyList<string> Triggers(Animator animator) => animator.triggerHistory;

        public static void SetScreen(int width, int height)
        {
            Screen.screenWidth = width;
            Screen.screenHeight = height;
        }

        /// <summary>The builder makes the objects of that scene when the game loads it.</summary>
        public static void RegisterScene(int buildIndex, Action builder) => sceneBuilders[buildIndex] = builder;

        /// <summary>Makes the object an asset (a prefab): outside the scene until instantiated.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            bool wasActive = prefab.activeInHierarchy;
            prefab.isAsset = true;
            if (wasActive) Deactivated(prefab);
        }

        // ---- pointer, keys, GUI ----

        /// <summary>Presses the pointer on this object, which gets OnMouseDown if one of its colliders is live.</summary>
        public static void Press(GameObject target)
        {
            var cam = Camera.main;
            if (cam is not null) Input.pointer = cam.WorldToScreenPoint(target.transform.position);
            pressTarget = target;
            pendingPress = true;
        }

        /// <summary>Presses the pointer at a screen point; the collider under it gets OnMouseDown.</summary>
        public static void Press(Vector2 screenPoint)
        {
            Input.pointer = new Vector3(screenPoint.x, screenPoint.y, 0);
            pressTarget = null;
            pendingPress = true;
        }

        public static void Drag(Vector2 screenPoint) => Input.pointer = new Vector3(screenPoint.x, screenPoint.y, 0);

        /// <summary>Releases the pointer; the pressed object gets OnMouseUp.</summary>
        public static void Release() => pendingRelease = true;

        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void KeyDown(KeyCode key) => pendingKeys.Add(key);

        /// <summary>GUI.Button with this label answers true once, in the next frame.</summary>
        public static void ClickGui(string label) => GUI.clickedLabel = label;

        /// <summary>Sends OnApplicationPause to every active behaviour.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var mb in Behaviours())
                if (mb.gameObject.activeInHierarchy) Invoke(mb, "OnApplicationPause", paused, true);
        }

        // ---- frames ----

        public static void Run(float seconds)
        {
            // Every frame lasts exactly FrameTime, so Run(1) makes 30 Steps whatever
            // Application.targetFrameRate holds, unlike a real player, whose frame times vary.
            for (float t = 0; t < seconds - 1e-5f; t += FrameTime) Step(FrameTime);
        }

        /// <summary>One frame of the given real length.</summary>
        public static void Step(float seconds = FrameTime)
        {
            inFrame = true;
            try
            {
                frame++;
                foreach (var mb in awakeQueue.ToArray()) RunAwake(mb);
                awakeQueue.Clear();

                Time.unscaledFrameDelta = seconds;
                Time.frameDelta = seconds * Time.timeScale;
                Time.gameTime += Time.frameDelta;
                Time.realTime += seconds;
                Input.keysDown.Clear();
                Input.keysDown.UnionWith(pendingKeys);
                pendingKeys.Clear();

                RunStarts();
                fixedAccumulator += Time.frameDelta;
                while (fixedAccumulator >= Time.FixedStep - 1e-6f)
                {
                    fixedAccumulator -= Time.FixedStep;
                    Time.inFixedStep = true;
                    try { Broadcast("FixedUpdate"); }
                    finally { Time.inFixedStep = false; }
                    Physics.StepTriggers(triggerPairs);
                }

                MouseEvents();
                RunStarts();
                Broadcast("Update");
                ResumeCoroutines(endOfFrame: false);
                // No LateUpdate message is broadcast anywhere in this stub, unlike Unity, which
                // calls LateUpdate after Update and the coroutine pass.
                LeanTween.Step(Time.frameDelta, seconds);
                // OnGUI goes out once per frame and before OnRenderImage, unlike Unity, which
                // calls it once per GUI event and only after the camera has rendered.
                Broadcast("OnGUI");
                GUI.clickedLabel = null;
                RenderImage();
                ResumeCoroutines(endOfFrame: true);
                DestroyDue();
                Input.buttonDown = Input.buttonUp = false;
                Input.keysDown.Clear();
            }
            finally
            {
                inFrame = false;
            }
            LoadPendingScene();
        }

        /// <summary>
        /// Only OnMouseDown and OnMouseUp are sent here. Unity also sends OnMouseDrag,
        /// OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseUpAsButton, none of which this stub
        /// produces.
        /// </summary>
        static void MouseEvents()
        {
            if (pendingPress)
            {
                pendingPress = false;
                Input.buttonDown = true;
                GameObject target = pressTarget is not null ? (HasLiveCollider(pressTarget) ? pressTarget : null) : PickUnderPointer();
                pressTarget = null;
                if (target is not null && target.activeInHierarchy)
                {
                    pressed = target;
                    SendTo(target, "OnMouseDown", null);
                }
            }
            if (pendingRelease)
            {
                pendingRelease = false;
                Input.buttonUp = true;
                GameObject target = pressed;
                pressed = null;
                if (target is not null && target.activeInHierarchy) SendTo(target, "OnMouseUp", null);
            }
        }

        static bool HasLiveCollider(GameObject go)
        {
            if (go.destroyed) return false;
            foreach (var c in go.components)
                if (c is Collider col && col.Live) return true;
            return false;
        }

        static GameObject PickUnderPointer()
        {
            var cam = Camera.main;
            if (cam is null) return null;
            Vector3 w = cam.ScreenToWorldPoint(Input.pointer);
            var ray = new Ray(new Vector3(w.x, w.y, cam.transform.position.z), Vector3.forward);
            GameObject best = null;
            float bestDistance = float.MaxValue;
            foreach (var c in Physics.LiveColliders())
            {
                c.GetBox(out var min, out var max);
                if (Physics.Intersect(ray, min, max, out float d) && d < bestDistance)
                {
                    bestDistance = d;
                    best = c.gameObject;
                }
            }
            return best;
        }

        static void RenderImage()
        {
            var cam = Camera.main;
            if (cam is null) return;
            foreach (var c in cam.gameObject.components.ToArray())
            {
                if (c is not MonoBehaviour mb || !mb.enabled || c.destroyed) continue;
                foreach (var m in Methods(mb.GetType(), "OnRenderImage"))
                {
                    if (m.GetParameters().Length != 2) continue;
                    Call(m, mb, new object[] { new RenderTexture(Screen.width, Screen.height), new RenderTexture(Screen.width, Screen.height) });
                    break;
                }
            }
        }

        static void DestroyDue()
        {
            foreach (var item in destroyQueue.ToArray())
            {
                if (item.at > Time.gameTime + 1e-5f) continue;
                destroyQueue.Remove(item);
                item.target.DestroyNow();
            }
        }

        static void LoadPendingScene()
        {
            if (SceneManager.pending is not int index) return;
            SceneManager.pending = null;
            ActiveScene = index;
            sceneLoads.Add(index);
            foreach (var go in objects.ToArray())
                if (!go.isAsset && go.transform.parent is null) go.DestroyNow();
            destroyQueue.Clear();
            triggerPairs.Clear();
            pressed = null;
            if (sceneBuilders.TryGetValue(index, out var builder)) builder();
        }

        // ---- objects and messages (used by the stand-in) ----

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Unregister(GameObject go) => objects.Remove(go);

        /// <summary>Scene objects (no prefabs), in the order they were made.</summary>
        internal static List<GameObject> Objects()
        {
            var list = new List<GameObject>(objects.Count);
            foreach (var go in objects)
                if (!go.destroyed && !go.isAsset) list.Add(go);
            return list;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in Objects())
                foreach (var c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        internal static void QueueAwake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            // Outside Step, Awake waits until the start of the next Step, unlike Unity, which
            // calls Awake during Instantiate or AddComponent itself.
            if (inFrame) RunAwake(mb);
            else if (!awakeQueue.Contains(mb)) awakeQueue.Add(mb);
        }

        static void RunAwake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Invoke(mb, "Awake", null, false);
        }

        static void RunStarts()
        {
            foreach (var mb in Behaviours())
            {
                if (mb.started || !mb.awoken || mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Invoke(mb, "Start", null, false);
            }
        }

        static void Broadcast(string message)
        {
            foreach (var mb in Behaviours())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                    Invoke(mb, message, null, false);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.owner.gameObject.activeInHierarchy) Stop(co);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            if (target is null || target.destroyed) return;
            destroyQueue.Add((target, Time.gameTime + delay));
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            if (!go.activeInHierarchy) return;
            if (!SendTo(go, name, value) && options == SendMessageOptions.RequireReceiver)
                Debug.Write("SendMessage " + name + " has no receiver!");
        }

        /// <summary>Calls the named method, with the value where it takes one, on every script of the object.</summary>
        internal static bool SendTo(GameObject go, string name, object value)
        {
            bool found = false;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    found |= Invoke(mb, name, value, value is not null);
            return found;
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var cached)) return cached;
            var list = new List<MethodInfo>();
            var seen = new HashSet<string>();
            for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsAbstract || m.ContainsGenericParameters) continue;
                    var signature = string.Join(",", Array.ConvertAll(m.GetParameters(), p => p.ParameterType.FullName));
                    if (seen.Add(signature)) list.Add(m);
                }
            return methodCache[(type, name)] = list.ToArray();
        }

        static bool Invoke(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo chosen = null;
            foreach (var m in Methods(mb.GetType(), name))
            {
                var ps = m.GetParameters();
                if (hasValue && ps.Length == 1 && Accepts(ps[0].ParameterType, value)) { chosen = m; break; }
                if (ps.Length == 0 && (chosen is null || hasValue)) chosen = m;
                if (!hasValue && ps.Length == 1 && chosen is null) chosen = m;
            }
            if (chosen is null) return false;
            var parameters = chosen.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                Type pt = parameters[0].ParameterType;
                args = new[] { hasValue && Accepts(pt, value) ? Convert(pt, value) : (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            if (Call(chosen, mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
            return true;
        }

        static bool Accepts(Type type, object value) =>
            value is null ? !type.IsValueType : type.IsInstanceOfType(value) || (type.IsPrimitive && value is IConvertible && !(value is string));

        static object Convert(Type type, object value) => type.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, type);

        static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException is not null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine is null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Write("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0)
                {
                    Stop(co);
                    return;
                }
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingOn = current;
                if (current is WaitForSeconds wait) co.resumeAt = Time.gameTime + wait.seconds;
                yieldFrames[co] = frame;
                return;
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    Stop(co);
                    continue;
                }
                bool ready;
                if (endOfFrame) ready = co.waitingOn is WaitForEndOfFrame;
                else if (co.waitingOn is WaitForEndOfFrame) ready = false;
                else if (yieldFrames.TryGetValue(co, out int yielded) && yielded >= frame) ready = false;
                else if (co.waitingOn is WaitForSeconds) ready = Time.gameTime >= co.resumeAt - 1e-5f;
                else if (co.waitingOn is Coroutine other) ready = other.done;
                else ready = true;
                if (ready) Advance(co);
            }
        }

        static void Stop(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            yieldFrames.Remove(co);
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
        {
            if (routine is not null && routine.owner == owner) Stop(routine);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner == owner && ReferenceEquals(co.root, routine)) Stop(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.ToArray())
                if (ReferenceEquals(co.owner, owner)) Stop(co);
        }

        // ---- between tests ----

        /// <summary>
        /// Destroys every object and empties PlayerPrefs, tweens, time, the scene, the scene
        /// builders, the recorded events and the service stand-ins.
        /// </summary>
        public static void Clear()
        {
            foreach (var go in objects.ToArray()) go.DestroyNow();
            objects.Clear();
            awakeQueue.Clear();
            coroutines.Clear();
            yieldFrames.Clear();
            destroyQueue.Clear();
            triggerPairs.Clear();
            sceneBuilders.Clear();
            sceneLoads.Clear();
            pendingKeys.Clear();
            ActiveScene = 0;
            frame = 0;
            fixedAccumulator = 0;
            pendingPress = pendingRelease = false;
            pressTarget = pressed = null;
            SceneManager.pending = null;
            Time.Reset();
            Input.pointer = Vector3.zero;
            Input.buttonDown = Input.buttonUp = false;
            Input.keysDown.Clear();
            GUI.clickedLabel = null;
            SetScreen(1920, 1080);
            PlayerPrefs.values.Clear();
            Debug.lines.Clear();
            UnityEngine.Analytics.Analytics.events.Clear();
            Application.openedUrls.Clear();
            Application.quitRequested = false;
            Application.targetFrameRate = -1;
            Random.Source = new System.Random(1);
            LeanTween.reset();
            NPBinding.Reset();
        }
    }
}
