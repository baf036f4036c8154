// Stand-in for Unity's engine (UnityEngine): the player loop, scenes, prefabs and Instantiate. Engine is
// the stand-in's own hook: the host registers scenes and resources, feeds input and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        private static List<Action> laterActions = new List<Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int prefabDepth;
        private static bool building;
        private static bool inFrame;
        private static string pendingScene;
        private static AsyncOperation pendingOperation;
        private static MonoBehaviour pressTarget;
        internal static string activeScene = "";
        internal static int frameCount;

        public static event Action Updated;
        public static event Action<string> SceneLoaded;
        public static bool QuitRequested { get; internal set; }

        public static void Reset(string persistentDataPath)
        {
            foreach (var go in live.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            live.Clear();
            coroutines.Clear();
            resources.Clear();
            scenes.Clear();
            destroys.Clear();
            laterActions.Clear();
            SceneLoaded = null;
            pendingScene = null;
            pressTarget = null;
            activeScene = "";
            frameCount = 0;
            Time.time = 0f;
            QuitRequested = false;
            Input.Clear();
            Application.dataPath = persistentDataPath;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        public static GameObject Prefab(Func<GameObject> build)
        {
            prefabDepth++;
            try
            {
                return build();
            }
            finally
            {
                prefabDepth--;
            }
        }

        public static void Later(Action action)
        {
            laterActions.Add(action);
        }

        public static void MouseDown(Vector3 screen)
        {
            Input.mouse = screen;
            Input.pendingDown = true;
        }

        public static void MouseMove(Vector3 screen)
        {
            Input.mouse = screen;
        }

        public static void MouseUp()
        {
            Input.pendingUp = true;
        }

        public static void KeyDown(KeyCode key)
        {
            Input.keysHeld.Add(key);
            Input.pendingKeys.Add(key);
        }

        public static void KeyUp(KeyCode key)
        {
            Input.keysHeld.Remove(key);
        }

        public static void Quit()
        {
            ForEachScript(mb => mb.awoken, mb => Send(mb, "OnApplicationQuit"));
        }

        public static void Frame()
        {
            inFrame = true;
            Input.BeginFrame();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // per frame on its own fixed timestep.
            ForEachScript(Running, mb => Send(mb, "FixedUpdate"));
            StepCoroutines(true);
            if (Input.GetMouseButtonUp(0) && pressTarget != null && pressTarget.gameObject.activeInHierarchy)
                Send(pressTarget, "OnMouseUp");
            if (Input.GetMouseButtonDown(0))
                pressTarget = PickMouseTarget();
            RunStarts();
            var actions = laterActions;
            laterActions = new List<Action>();
            foreach (var action in actions)
                action();
            ForEachScript(Running, mb => Send(mb, "Update"));
            Updated?.Invoke();
            StepCoroutines(false);
            // OnRenderImage gets two new screen-sized RenderTextures every frame, not the camera's
            // rendered image as in Unity.
            foreach (var camera in Object.FindObjectsOfType<Camera>())
                foreach (var mb in camera.gameObject.components.ToArray())
                    if (mb is MonoBehaviour script && Running(script) && Method(script.GetType(), "OnRenderImage") != null)
                        Send(script, "OnRenderImage", new RenderTexture(Screen.width, Screen.height), new RenderTexture(Screen.width, Screen.height));
            if (pendingScene != null)
                LoadNow();
            foreach (var d in destroys.ToArray())
            {
                if (d.time <= Time.time + 1e-4f)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
            }
            Input.EndFrame();
            inFrame = false;
            frameCount++;
            // Time advances by a fixed Time.deltaTime each frame, whereas Unity's time follows
            // real elapsed time.
            Time.time = frameCount * Time.deltaTime;
        }

        internal static void LoadScene(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
            // Outside a frame the scene loads at once; Unity always finishes
            // SceneManager.LoadScene on a later frame.
            if (!inFrame)
                LoadNow();
        }

        private static void LoadNow()
        {
            var name = pendingScene;
            var operation = pendingOperation;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var go in live.ToArray())
                if (!go.keep && go.transform.parent == null)
                    DestroyNow(go);
            activeScene = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (var go in live.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    Wake(go, false);
            if (operation != null)
                operation.isDone = true;
            SceneLoaded?.Invoke(name);
        }

        internal static void Register(GameObject go)
        {
            if (prefabDepth > 0)
                go.isPrefab = true;
            else
                live.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && !building && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy)
            {
                Awake(mb);
                Enable(mb);
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (building || go.isPrefab)
                return;
            if (active)
            {
                Wake(go, true);
                return;
            }
            foreach (var mb in Scripts(go, true))
                Disable(mb);
            coroutines.RemoveAll(c => c.owner.gameObject == go || IsChildOf(c.owner.transform, go.transform));
        }

        private static bool IsChildOf(Transform t, Transform ancestor)
        {
            for (var p = t.parent; p != null; p = p.parent)
                if (p == ancestor)
                    return true;
            return false;
        }

        private static void Wake(GameObject go, bool children)
        {
            foreach (var mb in Scripts(go, children))
            {
                if (!mb.gameObject.activeInHierarchy)
                    continue;
                if (!mb.awoken)
                    Awake(mb);
                Enable(mb);
            }
        }

        private static List<MonoBehaviour> Scripts(GameObject go, bool children)
        {
            var list = new List<MonoBehaviour>();
            foreach (var c in go.components)
                if (c is MonoBehaviour mb)
                    list.Add(mb);
            if (children)
                foreach (var child in go.transform.children.ToArray())
                    list.AddRange(Scripts(child.gameObject, true));
            return list;
        }

        private static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Send(mb, "Awake");
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.enabled && !mb.enableSent && !mb.destroyed)
            {
                mb.enableSent = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.enableSent)
            {
                mb.enableSent = false;
                Send(mb, "OnDisable");
            }
        }

        private static bool Running(MonoBehaviour mb)
        {
            return mb.enabled && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy;
        }

        private static void ForEachScript(Func<MonoBehaviour, bool> filter, Action<MonoBehaviour> action)
        {
            foreach (var go in live.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !go.destroyed && !mb.destroyed && filter(mb))
                        action(mb);
        }

        private static void RunStarts()
        {
            ForEachScript(mb => Running(mb) && !mb.started, mb =>
            {
                mb.started = true;
                if (Send(mb, "Start") is IEnumerator routine)
                    StartCoroutine(mb, routine);
            });
        }

        /// <summary>
        /// Unity finds the OnMouseUp receiver by raycasting against colliders and messages every
        /// script on that object. This stub picks a single running script that has an OnMouseUp
        /// method. Its object must be nearest the mouse in world x and y, within 0.5 units.
        /// </summary>
        private static MonoBehaviour PickMouseTarget()
        {
            MonoBehaviour best = null;
            float bestDistance = 0.5f;
            if (Camera.main == null)
                return null;
            var point = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            ForEachScript(Running, mb =>
            {
                float distance = (point - (Vector2)mb.transform.position).magnitude;
                if (Method(mb.GetType(), "OnMouseUp") != null && distance < bestDistance)
                {
                    best = mb;
                    bestDistance = distance;
                }
            });
            return best;
        }

        private static MethodInfo Method(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var method))
                return method;
            for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return messages[(type, name)] = method;
        }

        private static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            var method = Method(mb.GetType(), name);
            try
            {
                return method?.Invoke(mb, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception: " + e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            Step(c);
            if (!c.done)
                coroutines.Add(c);
            return c;
        }

        private static void StepCoroutines(bool fixedStep)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner == null || c.done)
                {
                    coroutines.Remove(c);
                    continue;
                }
                if (c.lastFrame == frameCount || (c.wait is WaitForFixedUpdate) != fixedStep)
                    continue;
                bool ready = c.wait switch
                {
                    WaitForSeconds _ => Time.time >= c.resumeAt - 1e-4f,
                    AsyncOperation op => op.isDone,
                    Coroutine other => other.done || other.owner == null,
                    _ => true
                };
                if (ready)
                    Step(c);
                if (c.done)
                    coroutines.Remove(c);
            }
        }

        private static void Step(Coroutine c)
        {
            c.lastFrame = frameCount;
            try
            {
                while (c.stack.Count > 0)
                {
                    var top = c.stack.Peek();
                    if (!top.MoveNext())
                    {
                        c.stack.Pop();
                        continue;
                    }
                    c.wait = top.Current;
                    if (c.wait is IEnumerator nested)
                    {
                        c.stack.Push(nested);
                        continue;
                    }
                    if (c.wait is WaitForSeconds seconds)
                        c.resumeAt = Time.time + seconds.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e);
            }
            c.done = true;
        }

        internal static void Destroy(Object o, float t)
        {
            if (o != null)
                destroys.Add((o, Time.time + t));
        }

        private static void DestroyNow(Object o)
        {
            if (o == null)
                return;
            if (o is GameObject go)
            {
                foreach (var mb in Scripts(go, true))
                    Disable(mb);
                foreach (var mb in Scripts(go, true))
                    if (mb.awoken)
                        Send(mb, "OnDestroy");
                MarkDestroyed(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken)
                        Send(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                o.destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            live.Remove(go);
            foreach (var c in go.components)
                c.destroyed = true;
            foreach (var child in go.transform.children)
                MarkDestroyed(child.gameObject);
            coroutines.RemoveAll(c => c.owner.gameObject == go);
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, pair.Value, from is MonoBehaviour, map);
            if (parent != null)
                copy.transform.SetParent(parent, false);
            if (!building && !copy.isPrefab && copy.activeInHierarchy)
                Wake(copy, true);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool wasBuilding = building;
            building = true;
            var copy = new GameObject(source.name);
            map[source] = copy;
            var from = source.transform;
            var to = from is RectTransform ? copy.AddComponent<RectTransform>() : copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (from is RectTransform rect)
                ((RectTransform)to).sizeDelta = rect.sizeDelta;
            map[from] = to;
            foreach (var c in source.components)
            {
                if (c is Transform)
                    continue;
                var added = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(added);
                map[c] = added;
            }
            copy.SetActive(source.activeSelf);
            foreach (var child in from.children)
                CopyTree(child.gameObject, map).transform.SetParent(to, false);
            building = wasBuilding;
            return copy;
        }

        private static void CopyFields(object from, object to, bool script, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (script ? !Serialized(f) : f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)))
                        continue;
                    if (TryCopy(f.GetValue(from), script, map, out var value))
                        f.SetValue(to, value);
                }
            }
            if (from is Behaviour b)
                ((Behaviour)to).enabledSelf = b.enabledSelf;
        }

        // The fields Unity serializes on a script or [Serializable] class.
        internal static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        private static bool TryCopy(object value, bool script, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType)
                return true;
            if (value is Object o)
            {
                copy = map.TryGetValue(o, out var mapped) ? mapped : o;
                return true;
            }
            var type = value.GetType();
            if (value is Array array)
            {
                var newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (TryCopy(array.GetValue(i), script, map, out var item))
                        newArray.SetValue(item, i);
                copy = newArray;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var element in (IList)value)
                    list.Add(TryCopy(element, script, map, out var item) ? item : null);
                copy = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == typeof(Engine).Assembly && !(value is Delegate))
            {
                copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, script, map);
                return true;
            }
            return !script;
        }
    }
}
