// Stand-in for the Unity engine's objects and components, not the engine: only the members that
// the scripts and the host example use. Renderers, sprites and colliders hold values and draw nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool alive => true;

        public static implicit operator bool(Object o) => o != null && o.alive;

        /// <summary>Copies the object with its components and their field values, as NAME(Clone).</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            // MemberwiseClone makes shallow copies, so a copied component's fields that point at
            // the original's objects or components still point at the originals, unlike Unity,
            // which remaps such references to the clone's own.
            foreach (var c in original.components) copy.components.Add(c.CopyTo(copy));
            copy.SendMessage("Awake");
            return copy;
        }

        /// <summary>
        /// Destroying a component destroys its whole object here, unlike Unity, which removes only
        /// that component.
        /// </summary>
        public static void Destroy(Object o) => Engine.doomed.Add(o as GameObject ?? ((Component)o).gameObject);

        public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        /// <summary>An object of the scene, or with prefab set one that stays outside it.</summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (!prefab) Engine.objects.Add(this);
        }

        internal override bool alive => !destroyed;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (Engine.objects.Contains(this)) Engine.Send(c, "Awake");
            return c;
        }

        /// <summary>Calls the named method on each of the object's components.</summary>
        public void SendMessage(string method, params object[] args)
        {
            foreach (var c in components.ToArray()) Engine.Send(c, method, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool started;

        internal override bool alive => gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string method) => Engine.Run(this, (IEnumerator)Engine.Send(this, method));

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Bounds bounds;
        public bool enabled = true;
    }

    public class Rigidbody2D : Component
    {
        Vector2? target;

        /// <summary>Moves the body at the next physics step; the last call before it wins.</summary>
        public void MovePosition(Vector2 position) => target = position;

        /// <summary>
        /// A body moves only to a MovePosition target and jumps there in one step; there is no
        /// gravity, velocity or collision response, unlike Unity's dynamic Rigidbody2D.
        /// </summary>
        internal void Step()
        {
            if (target is Vector2 p) transform.position = new Vector3(p.x, p.y);
            target = null;
        }
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class InputField : Component
    {
        public string text = "";
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Networking
{
}
