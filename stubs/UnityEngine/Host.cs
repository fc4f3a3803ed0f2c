// Plain stand-in for the Unity engine's player loop: what the host (example and tests) drives instead of Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        internal static readonly List<Touch> touches = new List<Touch>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> building;
        internal static string sceneToLoad;
        internal static double time;
        internal static int frameCount;

        public static string sceneName { get; private set; }

        /// <summary>Empties the engine: objects, scenes, resources, prefs, time and input.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(DestroyNow);
            coroutines.Clear(); resources.Clear(); layers.Clear(); touches.Clear(); scenes.Clear(); destroyQueue.Clear();
            PlayerPrefs.DeleteAll();
            sceneToLoad = sceneName = null;
            time = frameCount = 0;
            Time.deltaTime = 0;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;
        public static void RegisterResource(string path, Object resource) => resources[path] = resource;
        public static void NameLayer(int index, string name) => layers[name] = index;
        public static void MakePrefab(GameObject go) => go.prefab = true;

        public static void SetTouch(Vector2 position, TouchPhase phase)
        {
            touches.Clear();
            touches.Add(new Touch { position = position, phase = phase });
        }

        public static void ClearTouches() => touches.Clear();

        /// <summary>Builds objects as a scene is built: their Awake and OnEnable wait until the builder is done.</summary>
        static void Build(Action builder)
        {
            building = new List<MonoBehaviour>();
            try
            {
                builder();
            }
            finally
            {
                List<MonoBehaviour> tempBuilt = building;
                building = null;
                foreach (MonoBehaviour tempBehaviour in tempBuilt)
                {
                    if (!tempBehaviour.awoken && InScene(tempBehaviour.gameObject) && tempBehaviour.gameObject.activeInHierarchy) Enable(tempBehaviour);
                }
            }
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.prefab && !go.keepOnLoad).ToList()) DestroyNow(go);
            sceneName = name;
            Build(scenes[name]);
        }

        /// <summary>One frame: input, Start, Update, coroutines, then what waits for the end of the frame.</summary>
        public static void Frame(float deltaTime, Action input = null)
        {
            frameCount++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            input?.Invoke();
            List<MonoBehaviour> tempLive = SceneObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour tempBehaviour in tempLive.Where(b => !b.started && Runs(b)))
            {
                tempBehaviour.started = true;
                Send(tempBehaviour, "Start");
            }
            foreach (MonoBehaviour tempBehaviour in tempLive.Where(b => b.started && Runs(b))) Send(tempBehaviour, "Update");
            foreach (Coroutine tempCoroutine in coroutines.ToList())
            {
                if (coroutines.Contains(tempCoroutine) && tempCoroutine.frameStepped < frameCount && time >= tempCoroutine.resumeTime - 1e-4
                    && (tempCoroutine.waitOperation == null || tempCoroutine.waitOperation.isDone)) Step(tempCoroutine);
            }
            foreach (Object tempObject in destroyQueue.ToList()) DestroyNow(tempObject);
            destroyQueue.Clear();
            if (sceneToLoad != null)
            {
                string tempScene = sceneToLoad;
                sceneToLoad = null;
                LoadScene(tempScene);
            }
        }

        internal static bool InScene(GameObject go) => !go.destroyed && !go.transform.root.gameObject.prefab;
        /// <summary>The active objects of the loaded scenes, prefabs left out.</summary>
        public static IEnumerable<GameObject> SceneObjects() => objects.Where(go => InScene(go) && go.activeInHierarchy);
        static bool Runs(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.awoken && behaviour.gameObject.activeInHierarchy && InScene(behaviour.gameObject);

        // The messages (Awake, OnEnable, Start, Update, OnDestroy) are found by reflection, whatever their access, as Unity does.
        static void Send(MonoBehaviour behaviour, string message)
        {
            (Type, string) tempKey = (behaviour.GetType(), message);
            if (!messages.TryGetValue(tempKey, out MethodInfo tempMethod))
            {
                for (Type tempType = tempKey.Item1; tempMethod == null && tempType != typeof(MonoBehaviour); tempType = tempType.BaseType)
                    tempMethod = tempType.GetMethod(message, AnyInstance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[tempKey] = tempMethod;
            }
            try
            {
                tempMethod?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown by a message leaves Frame, or whatever call sent the
                // message, with its own stack trace. Unity instead logs such an exception and
                // carries on with the other behaviours.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static void Enable(MonoBehaviour behaviour)
        {
            if (building != null)
            {
                building.Add(behaviour);
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy) Send(behaviour, "OnEnable");
        }

        static void Wake(GameObject go)
        {
            foreach (MonoBehaviour tempBehaviour in go.components.OfType<MonoBehaviour>().ToList()) Enable(tempBehaviour);
            foreach (Transform tempChild in go.transform.children.ToList())
            {
                if (tempChild.gameObject.activeSelf) Wake(tempChild.gameObject);
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            bool tempWasActive = go.activeInHierarchy;
            go.active = value;
            if (!InScene(go) || tempWasActive == go.activeInHierarchy) return;
            if (value)
            {
                Wake(go);
            }
            else
            {
                // No OnDisable is sent here or when an object is destroyed, unlike Unity, which
                // calls OnDisable on enabled behaviours when their object goes inactive or is
                // destroyed.
                HashSet<GameObject> tempTree = Tree(go);
                coroutines.RemoveAll(c => tempTree.Contains(c.owner.gameObject));
            }
        }

        static HashSet<GameObject> Tree(GameObject go)
        {
            HashSet<GameObject> tempTree = new HashSet<GameObject> { go };
            foreach (Transform tempChild in go.transform.children) tempTree.UnionWith(Tree(tempChild.gameObject));
            return tempTree;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component tempComponent = (Component)Activator.CreateInstance(type, true);
            tempComponent.owner = go;
            InitSerialized(tempComponent);
            if (tempComponent is RectTransform tempRect)
            {
                Transform tempOld = go.transform;
                tempRect.localPosition = tempOld.localPosition;
                tempRect.parentTransform = tempOld.parentTransform;
                tempRect.children.AddRange(tempOld.children);
                tempOld.children.ForEach(c => c.parentTransform = tempRect);
                if (tempOld.parentTransform != null) tempOld.parentTransform.children[tempOld.parentTransform.children.IndexOf(tempOld)] = tempRect;
                go.components[0] = tempRect;
                return tempRect;
            }
            go.components.Add(tempComponent);
            if (tempComponent is MonoBehaviour tempBehaviour && InScene(go) && go.activeInHierarchy) Enable(tempBehaviour);
            return tempComponent;
        }

        // As Unity's serialization on load: new UnityEvents and [Serializable] classes, empty arrays.
        static void InitSerialized(object target)
        {
            foreach (FieldInfo tempField in SerializedFields(target.GetType()))
            {
                Type tempType = tempField.FieldType;
                if (tempField.GetValue(target) != null) continue;
                if (tempType.IsArray)
                    tempField.SetValue(target, Array.CreateInstance(tempType.GetElementType(), 0));
                else if (tempType.IsClass && tempType.IsSerializable && !typeof(Delegate).IsAssignableFrom(tempType) && tempType.Assembly != typeof(object).Assembly && tempType.GetConstructor(Type.EmptyTypes) != null)
                    tempField.SetValue(target, Activator.CreateInstance(tempType));
            }
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo tempField in type.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (!tempField.IsNotSerialized && (tempField.IsPublic || tempField.IsDefined(typeof(SerializeField)))) yield return tempField;
                }
            }
        }

        internal static T Clone<T>(T original, Transform parent, Action<Transform> place) where T : Object
        {
            Dictionary<object, object> tempMap = new Dictionary<object, object>();
            if (original is ScriptableObject)
            {
                Object tempCopy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, tempCopy, tempMap);
                tempCopy.name = original.name + "(Clone)";
                return (T)tempCopy;
            }
            GameObject tempSource = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject tempClone = CloneTree(tempSource, tempMap);
            foreach (KeyValuePair<object, object> tempPair in tempMap.ToList())
            {
                if (tempPair.Key is Component) CopyFields(tempPair.Key, tempPair.Value, tempMap);
            }
            tempClone.name = tempSource.name + "(Clone)";
            if (parent != null) tempClone.transform.SetParent(parent, false);
            place?.Invoke(tempClone.transform);
            if (InScene(tempClone) && tempClone.activeInHierarchy) Wake(tempClone);
            return (T)tempMap[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject tempClone = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = tempClone;
            foreach (Component tempComponent in source.components)
            {
                Component tempCopy = tempComponent is Transform && !(tempComponent is RectTransform) ? tempClone.transform : (Component)Activator.CreateInstance(tempComponent.GetType(), true);
                tempCopy.owner = tempClone;
                if (tempComponent is Transform) tempClone.components[0] = tempCopy;
                else tempClone.components.Add(tempCopy);
                map[tempComponent] = tempCopy;
            }
            foreach (Transform tempChild in source.transform.children) CloneTree(tempChild.gameObject, map).transform.SetParent(tempClone.transform, false);
            return tempClone;
        }

        // Copies the serialized fields; references into the original hierarchy point at the copy.
        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo tempField in SerializedFields(source.GetType()))
            {
                object tempValue = tempField.GetValue(source);
                if (tempValue != null && map.TryGetValue(tempValue, out object tempMapped)) tempValue = tempMapped;
                else if (tempValue is UnityEvent tempEvent) tempValue = tempEvent.CloneFor(map);
                // Arrays and [Serializable] class values are handed to the copy by reference, so
                // the original and the clone share them. Unity's serialization gives the clone its
                // own copies.
                tempField.SetValue(target, tempValue);
            }
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (immediate) DestroyNow(obj);
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        // OnDestroy goes to the behaviours that had awoken, as in Unity.
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Transform tempChild in go.transform.children.ToList()) DestroyNow(tempChild.gameObject);
                go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList().ForEach(b => Send(b, "OnDestroy"));
                go.components.ForEach(c => c.destroyed = true);
                go.transform.SetParent(null, false);
                objects.Remove(go);
            }
            else if (obj is Component tempComponent)
            {
                if (obj is MonoBehaviour tempBehaviour && tempBehaviour.awoken) Send(tempBehaviour, "OnDestroy");
                tempComponent.gameObject.components.Remove(tempComponent);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // The coroutine is started and stepped at once, whatever the state of its owner. Unity
            // refuses to start a coroutine on an inactive object.
            Coroutine tempCoroutine = new Coroutine { owner = owner, routine = routine, frameStepped = frameCount };
            coroutines.Add(tempCoroutine);
            Step(tempCoroutine);
            return tempCoroutine;
        }

        static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            object tempYield = coroutine.routine.Current;
            coroutine.frameStepped = frameCount;
            // Only WaitForSeconds and an AsyncOperation hold a coroutine back. Any other yielded
            // value, including another coroutine or IEnumerator, lets it resume on the next frame,
            // whereas Unity waits for a yielded coroutine to finish.
            coroutine.resumeTime = tempYield is WaitForSeconds tempWait ? time + tempWait.seconds : 0;
            coroutine.waitOperation = tempYield as AsyncOperation;
        }
    }
}
