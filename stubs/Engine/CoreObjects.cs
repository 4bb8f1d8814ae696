/*
 * Stand-in for the game engine's object model: Object, GameObject, Component, Behaviour,
 * MonoBehaviour, Transform, colliders, renderers, cameras, rays and the asset types. Objects live
 * in the host's scene list (CoreHost.cs), which runs their messages frame by frame. Positions are
 * screen-plane units; a Transform turns only about z.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string m_name;
        internal bool m_bDestroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name in this stub, while Unity's ToString adds the type in brackets after
        /// the name.
        /// </summary>
        public override string ToString() { return name; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = original as GameObject;
            // A component is copied on its own here and stays on the same game object, whereas
            // Unity copies the component's whole game object and returns the copy's component.
            if (go == null) return (Object)original.MemberwiseClone();

            GameObject clone = Clone(go, null);
            clone.name = go.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.localEulerAngles = rotation.eulerAngles;
            Host.AwakeTree(clone);
            return clone;
        }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            // The copy's rotation is reset to zero here, while Unity's one-argument Instantiate
            // keeps the original's rotation.
            return Instantiate(original, go != null ? go.transform.localPosition : Vector3.zero, Quaternion.identity);
        }

        static GameObject Clone(GameObject src, Transform parent)
        {
            GameObject go = new GameObject(src.name);
            go.m_bActiveSelf = src.m_bActiveSelf;
            if (parent != null) go.transform.Attach(parent);
            go.transform.CopyLocal(src.transform);
            foreach (Component comp in src.m_listComponent)
            {
                if (comp is Transform) continue;
                Component c = (Component)((Object)comp).MemberwiseClone();
                c.m_go = go;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) { mb.m_bAwoken = false; mb.m_bStarted = false; }
                go.m_listComponent.Add(c);
            }
            foreach (Transform child in src.transform)
                Clone(child.gameObject, go.transform);
            return go;
        }

        /// <summary>
        /// Destruction and OnDestroy happen at once in this stub, while Unity puts off the actual
        /// destruction until after the current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform)
                    Destroy(child.gameObject);
                foreach (Component c in go.m_listComponent.ToArray())
                    Destroy(c);
                go.transform.Attach(null);
                Host.Unregister(go);
                go.m_bDestroyed = true;
                return;
            }

            Component comp = obj as Component;
            if (comp != null)
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.m_bAwoken) Host.Invoke(mb, "OnDestroy", null, false);
                // A Transform is only marked destroyed here, while Unity refuses to destroy a
                // Transform and logs an error.
                if (!(comp is Transform)) comp.m_go.m_listComponent.Remove(comp);
            }
            obj.m_bDestroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go != null) go.transform.root.gameObject.m_bKeepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> m_listComponent = new List<Component>();
        internal bool m_bActiveSelf = true;
        internal bool m_bKeepOnLoad;
        internal bool m_bAsset;
        Transform m_transform;

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_go = this;
            m_listComponent.Add(m_transform);
            Host.Register(this);
        }

        public GameObject() : this("New Game Object") { }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public bool activeSelf { get { return m_bActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_bDestroyed || !m_bActiveSelf) return false;
                Transform parent = m_transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            m_bActiveSelf = value;
            // Deactivating sends no message here, while Unity calls OnDisable on the object's
            // behaviours.
            if (value) Host.AwakeTree(this);
        }

        public static GameObject Find(string name)
        {
            return Host.Find(name);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_listComponent)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_listComponent)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>
        /// Looks at this object and then its children, depth first, active ones only.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in m_transform)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T comp = new T();
            comp.m_go = this;
            m_listComponent.Add(comp);
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null) Host.TryAwake(mb);
            return comp;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        /// <summary>
        /// Calls the named method, with or without the value, on every behaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool bReceived = false;
            foreach (Component c in m_listComponent.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && Host.Invoke(mb, methodName, value, true)) bReceived = true;
            }
            if (!bReceived && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.transform; } }
        public Collider collider { get { return m_go.collider; } }
        public Renderer renderer { get { return m_go.renderer; } }
        public override string name { get { return m_go.name; } set { m_go.name = value; } }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so switching it sends neither OnEnable nor OnDisable, unlike
        /// Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;

        public static void print(object message) { Debug.Log(message); }

        /// <summary>
        /// Runs the routine up to its first yield now; the host resumes it in later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            Host.StartCoroutine(co);
            return co;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;
        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal float m_fWait;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_routine = routine; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        List<Transform> m_listChild = new List<Transform>();
        Vector3 m_localPosition;
        Vector3 m_localScale = Vector3.one;
        Vector3 m_localEulerAngles;

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                // Only the world position survives reparenting here, because local angles and
                // scale are left unchanged; Unity keeps the world rotation and scale as well.
                Vector3 world = position;
                Attach(value);
                position = world;
            }
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return m_listChild.Count; } }
        public Transform GetChild(int index) { return m_listChild[index]; }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localEulerAngles; } set { m_localEulerAngles = value; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 eulerAngles
        {
            // Angles are summed without wrapping, so a parent at 300 and a child at 90 give 390
            // here, where Unity reports 30.
            get { return m_parent == null ? m_localEulerAngles : m_parent.eulerAngles + m_localEulerAngles; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_localPosition + Mathf.RotateZ(Vector3.Scale(m_localScale, p), m_localEulerAngles.z);
            return m_parent == null ? v : m_parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 v = m_parent == null ? world : m_parent.InverseTransformPoint(world);
            v = Mathf.RotateZ(v - m_localPosition, -m_localEulerAngles.z);
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        /// <summary>
        /// Moves along the object's own axes, as the engine's default space does.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + Mathf.RotateZ(translation, eulerAngles.z);
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public Transform FindChild(string name)
        {
            foreach (Transform child in m_listChild)
                if (child.name == name) return child;
            return null;
        }

        /// <summary>
        /// Matches direct children by exact name only, while Unity's Find also follows
        /// slash-separated paths through grandchildren.
        /// </summary>
        public Transform Find(string name) { return FindChild(name); }

        public IEnumerator GetEnumerator() { return m_listChild.ToArray().GetEnumerator(); }

        internal void Attach(Transform newParent)
        {
            if (m_parent != null) m_parent.m_listChild.Remove(this);
            m_parent = newParent;
            if (newParent != null) newParent.m_listChild.Add(this);
        }

        internal void CopyLocal(Transform src)
        {
            m_localPosition = src.m_localPosition;
            m_localScale = src.m_localScale;
            m_localEulerAngles = src.m_localEulerAngles;
        }
    }

    public class Collider : Component
    {
        internal virtual bool Contains(float x, float y) { return false; }
        internal virtual bool Overlaps(Collider other) { return false; }
    }

    /// <summary>
    /// A box in the screen plane: size and centre scaled by the object's scale, rotation ignored.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal void GetRect(out float minX, out float minY, out float maxX, out float maxY)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(scale, center);
            float hx = Math.Abs(size.x * scale.x) / 2f, hy = Math.Abs(size.y * scale.y) / 2f;
            minX = c.x - hx; maxX = c.x + hx; minY = c.y - hy; maxY = c.y + hy;
        }

        internal override bool Contains(float x, float y)
        {
            float minX, minY, maxX, maxY;
            GetRect(out minX, out minY, out maxX, out maxY);
            return minX <= x && x <= maxX && minY <= y && y <= maxY;
        }

        internal override bool Overlaps(Collider other)
        {
            BoxCollider box = other as BoxCollider;
            if (box == null) return false;
            float aMinX, aMinY, aMaxX, aMaxY, bMinX, bMinY, bMaxX, bMaxY;
            GetRect(out aMinX, out aMinY, out aMaxX, out aMaxY);
            box.GetRect(out bMinX, out bMinY, out bMaxX, out bMaxY);
            return aMinX <= bMaxX && bMinX <= aMaxX && aMinY <= bMaxY && bMinY <= aMaxY;
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// There is no sound device: the player prints the clip's name.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Host.Write("sound " + (clip != null ? clip.name : "(none)"));
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            // The volume is dropped in this stub, while Unity plays the clip at that volume.
            PlayClipAtPoint(clip, position);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Starts at 320 here, against Unity's 5, and the camera is always treated as orthographic,
        /// while a new Unity camera starts out perspective.
        /// </summary>
        public float orthographicSize = 320f;

        /// <summary>
        /// Maps a screen point through this orthographic camera onto the screen plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = orthographicSize * 2f / Screen.height;
            Vector3 cam = transform.position;
            Vector3 origin = new Vector3(cam.x + (position.x - Screen.width / 2f) * unit,
                                         cam.y + (position.y - Screen.height / 2f) * unit, cam.z);
            return new Ray(origin, Vector3.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// Every active collider under the ray's point, in creation order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            // The ray's direction is ignored, so a collider counts as hit when its rectangle holds
            // the origin's x and y; Unity casts along the direction.
            foreach (Collider c in Host.ActiveColliders())
            {
                if (!c.Contains(ray.origin.x, ray.origin.y)) continue;
                RaycastHit hit = new RaycastHit();
                hit.collider = c;
                hit.point = new Vector3(ray.origin.x, ray.origin.y, c.transform.position.z);
                hits.Add(hit);
            }
            return hits.ToArray();
        }
    }
}
