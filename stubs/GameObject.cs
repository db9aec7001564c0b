// Stand-in for Unity's GameObject, Component, Transform, MonoBehaviour and coroutines: only the
// members that the game's scripts and the console host call. Not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Scene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating wakes the components of this object and its active children that have not woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            _activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T found && !component._destroyed)
                    return found;
            }
            return default;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
        }

        internal static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { _activeSelf = original._activeSelf };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original._components)
            {
                if (component is Transform)
                    continue;
                Component clone = (Component)component.Copy();
                if (clone is MonoBehaviour behaviour)
                    behaviour._awoken = behaviour._started = false;
                copy.Attach(clone);
                copies[component] = clone;
            }
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform._children)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> _children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Parent scale is left out of world positions here, unlike Unity, where a scaled
            // parent scales its children's offsets.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>
        /// Keeps the world position and rotation, as Unity does by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            // World scale is not kept here, unlike Unity's SetParent, which also adjusts
            // localScale.
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);

        public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);

        public IEnumerator GetEnumerator() => _children.GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool _awoken;
        internal bool _started;

        /// <summary>
        /// Runs the routine at once up to its first yield, then once a frame from the next one.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This starts even on an inactive object, unlike Unity, which refuses a coroutine
            // there.
            Coroutine coroutine = new Coroutine(this, routine);
            coroutine.Advance();
            if (!coroutine.Done)
                Engine.Coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routine.Done = true;
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator _routine;
        internal bool Done;
        private int _resumeFrame;
        private float _resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        internal bool Ready => Time.frameCount >= _resumeFrame && Time.time >= _resumeTime;

        internal void Advance()
        {
            if (!_routine.MoveNext())
            {
                Done = true;
                return;
            }
            _resumeFrame = Time.frameCount + 1;
            _resumeTime = _routine.Current is WaitForSeconds wait ? Time.time + wait.Seconds : 0f;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
