// Stand-in for the Unity engine: the player loop that runs the scripts, and the small API through which
// a host (the example, the tests) adds scenes and resources, loads the first scene, feeds input and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float step = 0.02f;
        const BindingFlags AnyMember = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int sceneIndex = -1;
        internal static int pendingScene = -1;
        static bool building;
        static double time;
        static int frame;
        static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        public static bool quitRequested { get; internal set; }

        // Host API //////////////////////////////////////////////////

        public static void AddScene(string name, Action build)
        {
            int index = scenes.FindIndex(scene => scene.Key == name);
            var entry = new KeyValuePair<string, Action>(name, build);
            if (index < 0) scenes.Add(entry);
            else scenes[index] = entry;
        }

        public static void AddResource(string path, Object asset)
        {
            var go = asset as GameObject;
            if (go != null) MarkAsset(go);
            Resources.assets[path] = asset;
        }

        public static void LoadFirstScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go);
            }
            destroyQueue.Clear();
            coroutines.Clear();
            touching.Clear();
            quitRequested = false;
            Time.timeScale = 1f;
            time = 0;
            ClearInput();
            Application.LoadLevel(name);
            LoadPendingScene();
        }

        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            // FixedUpdate and the trigger checks run exactly once per frame here, while Unity runs
            // FixedUpdate zero or more times a frame to keep its fixed rate.
            if (Time.timeScale > 0f)
            {
                Send("FixedUpdate");
                Triggers();
            }
            Send("Update");
            StepCoroutines();
            // LateUpdate is never sent, and OnGUI comes once per frame, where Unity calls it once
            // for each GUI event.
            Send("OnGUI");
            foreach (Object obj in destroyQueue.ToArray())
            {
                Remove(obj);
            }
            destroyQueue.Clear();
            LoadPendingScene();
            ClearInput();
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / step));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void PressKey(KeyCode key)
        {
            Input.keyDown = key;
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.frameTouches = touches;
        }

        // Scenes and objects //////////////////////////////////////////////////

        static void ClearInput()
        {
            Input.keyDown = KeyCode.None;
            Input.frameTouches = new Touch[0];
        }

        static void LoadPendingScene()
        {
            if (pendingScene < 0) return;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.keep) Kill(go);
            }
            sceneIndex = pendingScene;
            pendingScene = -1;
            building = true;
            scenes[sceneIndex].Value();
            building = false;
            foreach (GameObject go in objects.ToArray())
            {
                AwakeObject(go);
            }
        }

        static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                MarkAsset(child.gameObject);
            }
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                Kill(child.gameObject);
            }
            objects.Remove(go);
        }

        static void Remove(Object obj)
        {
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null && !go.destroyed)
            {
                Kill(go);
                go.transform.parent = null;
            }
            else if (component != null && !(component is Transform))
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        internal static GameObject Clone(GameObject original, bool placed, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            foreach (var pair in map)
            {
                var go = pair.Value as GameObject;
                if (go != null) AwakeObject(go);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.activeSelf = original.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (component is Transform) continue;
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Field values are copied; a reference to a part of the original points at the same part of the copy.
        static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                if (type == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo field in type.GetFields(AnyMember))
                {
                    field.SetValue(target, Remap(field.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object copy;
            var obj = value as Object;
            if (obj != null && map.TryGetValue(obj, out copy)) return copy;
            var array = value as Object[];
            if (array == null) return value;
            array = (Object[])array.Clone();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (Object)Remap(array[i], map);
            }
            return array;
        }

        // Messages //////////////////////////////////////////////////

        static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void AwakeObject(GameObject go)
        {
            if (building || sceneIndex < 0 || go.isAsset || go.destroyed || !go.activeInHierarchy) return;
            foreach (Component component in go.components.ToArray())
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour == null || behaviour.awoken) continue;
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            AwakeObject(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) AwakeTree(child.gameObject);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component component in go.components)
                {
                    var behaviour = component as MonoBehaviour;
                    if (behaviour != null) behaviours.Add(behaviour);
                }
            }
            return behaviours;
        }

        // Start comes once, before the first FixedUpdate or Update of an enabled behaviour on an active object.
        static void Send(string message)
        {
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (behaviour.started || !behaviour.awoken || !Live(behaviour)) continue;
                    behaviour.started = true;
                    started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && Live(behaviour)) Call(behaviour, message);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo method;
            if (methods.TryGetValue(key, out method)) return method;
            for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethod(name, AnyMember);
            }
            methods[key] = method;
            return method;
        }

        static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), message);
            if (method == null) return;
            // An exception in a message is rethrown to the host and ends the frame, while Unity
            // logs it and goes on with the other scripts.
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        // Coroutines //////////////////////////////////////////////////

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine();
            coroutine.owner = owner;
            coroutine.routine = routine;
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine coroutine)
        {
            coroutine.lastFrame = frame;
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            var wait = coroutine.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds, a nested coroutine included, resumes on the
            // next frame, where Unity waits for that coroutine to finish.
            coroutine.resumeAt = wait == null ? 0 : time + wait.seconds;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                // A coroutine stops only when its owner is destroyed; Unity also stops it when the
                // owner's GameObject is deactivated.
                if (coroutine.owner.destroyed) coroutines.Remove(coroutine);
                else if (coroutine.lastFrame != frame && time + 1e-4 >= coroutine.resumeAt) Advance(coroutine);
            }
        }

        // Triggers //////////////////////////////////////////////////

        internal static List<Collider> Colliders()
        {
            var colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component component in go.components)
                {
                    var collider = component as Collider;
                    if (collider != null && collider.enabled) colliders.Add(collider);
                }
            }
            return colliders;
        }

        static void Triggers()
        {
            List<Collider> colliders = Colliders();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Trigger pairs need no Rigidbody here, unlike Unity, where one of the two
                    // must have one.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b.transform.position, b.extent))
                    {
                        now.Add(new KeyValuePair<Collider, Collider>(a, b));
                    }
                }
            }
            foreach (var pair in now)
            {
                if (!touching.Contains(pair)) Touch(pair, "OnTriggerEnter");
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair) && colliders.Contains(pair.Key) && colliders.Contains(pair.Value)) Touch(pair, "OnTriggerExit");
            }
            touching = now;
        }

        static void Touch(KeyValuePair<Collider, Collider> pair, string message)
        {
            Tell(pair.Key.gameObject, message, pair.Value);
            Tell(pair.Value.gameObject, message, pair.Key);
        }

        static void Tell(GameObject go, string message, Collider other)
        {
            foreach (Component component in go.components.ToArray())
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.started && Live(behaviour)) Call(behaviour, message, other);
            }
        }
    }
}
