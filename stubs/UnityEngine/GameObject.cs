// Stand-in for the engine's scene objects (UnityEngine.Component, GameObject, Transform): names,
// active flags, components, parents, positions, rotations and scales are kept and composed for
// real; nothing is drawn. A component that the art would carry (a camera, an animation, a label)
// is a blank one, made on the first GetComponent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool _includeInactive = false) { return gameObject.GetComponentsInChildren<T>(_includeInactive); }
    }

    public class GameObject : Object
    {
        private bool _m_bActiveSelf = true;
        private readonly List<Component> _m_components = new List<Component>();

        internal bool isDestroyed;

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string _name) : this(_name, Type.EmptyTypes) { }

        /// <summary>With RectTransform among the types, the object's transform is a RectTransform.</summary>
        public GameObject(string _name, params Type[] _components)
        {
            name = _name;
            transform = _attach(_components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in _components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
            }
        }

        private T _attach<T>(T _component) where T : Component
        {
            _component.gameObject = this;
            _component.name = name;
            _m_components.Add(_component);
            return _component;
        }

        public bool activeSelf { get { return _m_bActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return _m_bActiveSelf && (null == transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool _value) { _m_bActiveSelf = _value; }

        public T AddComponent<T>() where T : Component, new() { return _attach(new T()); }

        public Component AddComponent(Type _type) { return _attach((Component)Activator.CreateInstance(_type)); }

        /// <summary>The component of that type; a component type that the object lacks is added blank.</summary>
        public Component GetComponent(Type _type)
        {
            Component found = _m_components.FirstOrDefault(_type.IsInstanceOfType);
            // A missing component type is added blank and returned, unlike Unity, which returns
            // null, so a check for a missing component never finds one missing here.
            if (null == found && typeof(Component).IsAssignableFrom(_type) && !_type.IsAbstract && null != _type.GetConstructor(Type.EmptyTypes))
                found = AddComponent(_type);
            return found;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>
        /// Looks only at this object and adds the component if it is absent, unlike Unity, which
        /// also searches the active children.
        /// </summary>
        public T GetComponentInChildren<T>() { return GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>(bool _includeInactive = false)
        {
            List<T> found = new List<T>();
            _collect(transform, found, _includeInactive);
            return found.ToArray();
        }

        private static void _collect<T>(Transform _trans, List<T> _found, bool _includeInactive)
        {
            if (!_includeInactive && !_trans.gameObject.activeSelf)
                return;
            _found.AddRange(_trans.gameObject._m_components.OfType<T>());
            for (int i = 0; i < _trans.childCount; i++)
                _collect(_trans.GetChild(i), _found, _includeInactive);
        }

        internal GameObject clone()
        {
            // The copy gets fresh components of the same types but none of their field values,
            // unlike Unity's Instantiate, which copies serialized fields.
            GameObject copy = new GameObject(name + "(Clone)", transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { _m_bActiveSelf = _m_bActiveSelf, tag = tag, layer = layer };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in _m_components)
            {
                if (!(component is Transform))
                    copy.AddComponent(component.GetType());
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject.clone();
                child.name = transform.GetChild(i).gameObject.name;
                child.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// Always null here, unlike Unity, which searches the loaded scene for an active object of
        /// that name.
        /// </summary>
        public static GameObject Find(string _name) { return null; }
    }

    public class Transform : Component, System.Collections.IEnumerable
    {
        private Transform _m_parent;
        private readonly List<Transform> _m_children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _m_parent; }
            set { SetParent(value); }
        }

        public Transform root { get { return null == _m_parent ? this : _m_parent.root; } }

        public int childCount { get { return _m_children.Count; } }

        public Transform GetChild(int _index) { return _m_children[_index]; }

        public System.Collections.IEnumerator GetEnumerator() { return _m_children.ToList().GetEnumerator(); }

        /// <summary>A child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string _path)
        {
            Transform found = this;
            foreach (string name in _path.Split('/'))
            {
                found = found._m_children.FirstOrDefault(_c => _c.gameObject.name == name);
                if (null == found)
                    return null;
            }
            return found;
        }

        public void SetParent(Transform _parent) { SetParent(_parent, true); }

        /// <summary>With _worldPositionStays the object keeps its place in the world, else its local values.</summary>
        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            _m_parent?._m_children.Remove(this);
            _m_parent = _parent;
            _parent?._m_children.Add(this);
            if (_worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
            }
        }

        public void SetAsLastSibling() { _moveSibling(int.MaxValue); }
        public void SetSiblingIndex(int _index) { _moveSibling(_index); }

        private void _moveSibling(int _index)
        {
            if (null == _m_parent)
                return;
            _m_parent._m_children.Remove(this);
            _m_parent._m_children.Insert(Math.Min(Math.Max(_index, 0), _m_parent._m_children.Count), this);
        }

        public Quaternion rotation
        {
            get { return null == _m_parent ? localRotation : _m_parent.rotation * localRotation; }
            set { localRotation = null == _m_parent ? value : Quaternion.Inverse(_m_parent.rotation) * value; }
        }

        public Vector3 lossyScale { get { return null == _m_parent ? localScale : Vector3.Scale(_m_parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return null == _m_parent ? localPosition : _m_parent.TransformPoint(localPosition); }
            set { localPosition = null == _m_parent ? value : _m_parent.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>A point in this object's space, in world space.</summary>
        public Vector3 TransformPoint(Vector3 _point)
        {
            Vector3 p = localRotation * Vector3.Scale(localScale, _point) + localPosition;
            return null == _m_parent ? p : _m_parent.TransformPoint(p);
        }

        /// <summary>A world point, in this object's space.</summary>
        public Vector3 InverseTransformPoint(Vector3 _point)
        {
            Vector3 p = null == _m_parent ? _point : _m_parent.InverseTransformPoint(_point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(_div(p.x, localScale.x), _div(p.y, localScale.y), _div(p.z, localScale.z));
        }

        private static float _div(float _a, float _b) { return Math.Abs(_b) < 1e-8f ? 0 : _a / _b; }

        public void LookAt(Vector3 _worldPosition) { rotation = Quaternion.LookRotation(_worldPosition - position); }

        public void LookAt(Transform _target) { LookAt(_target.position); }
    }
}
