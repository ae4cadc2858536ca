// Stand-in for the game engine's object model: objects, components, transforms, behaviours and
// coroutines, as far as this project calls them. The engine itself is not on these machines.
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Dead
        {
            get { return destroyed; }
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.Dead;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b))
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // Only prefabs from Resources are instantiated: each clone is built anew by its recipe.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject prefab = original as GameObject;
            GameObject clone = Host.Build(Host.prefabs[prefab.prefabPath]);
            clone.name = prefab.name + "(Clone)";
            return clone as T;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Host.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            Host.Kill((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            ((GameObject)obj).keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.objects.ToArray())
            {
                T c = go.GetComponent<T>();
                if (go.activeInHierarchy && c != null)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool keep;
        internal string prefabPath;
        bool active = true;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            if (inScene)
            {
                Host.objects.Add(this);
            }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Host.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (transform != null && activeInHierarchy && Host.building == 0)
            {
                Host.WakeComponent(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Host.Call((MonoBehaviour)c, methodName, value);
                }
            }
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Host.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool Dead
        {
            get { return destroyed || (!ReferenceEquals(gameObject, null) && gameObject.destroyed); }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            T c = GetComponent<T>();
            for (int i = 0; c == null && i < transform.children.Count; i++)
            {
                c = transform.children[i].GetComponentInChildren<T>();
            }
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentT; }
        }

        public Transform root
        {
            get { return parentT == null ? this : parentT.root; }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
            set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentT != null)
            {
                parentT.children.Remove(this);
            }
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public void SetAsFirstSibling()
        {
            parentT.children.Remove(this);
            parentT.children.Insert(0, this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            return children.Find(c => c.gameObject.name == n);
        }
    }

    // Every transform is a RectTransform here; the anchored position is the local x and y.
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        // The stand-in's own: the work an engine part does each frame (animators, agents).
        internal virtual void Tick(float dt)
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public MonoBehaviour()
        {
        }

        // Runs to the first yield at once; a behaviour whose object is inactive starts none.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                return null;
            }
            Coroutine co = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(co);
            co.Step();
            return co;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
        internal bool done;

        internal void Step()
        {
            done = !routine.MoveNext();
            frame = Host.frameCount;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }
    }
}
