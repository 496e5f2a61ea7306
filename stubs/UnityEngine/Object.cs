// Stand-in for the engine's UnityEngine.Object: named objects; Instantiate copies a scene object
// with its children, Destroy takes it out of the scene.
namespace UnityEngine
{
    public class Object
    {
        public string name = "";

        public static T Instantiate<T>(T _original) where T : Object { return (T)Instantiate((Object)_original); }

        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            T copy = Instantiate(_original);
            (copy as GameObject ?? (copy as Component)?.gameObject)?.transform.SetParent(_parent, false);
            return copy;
        }

        public static Object Instantiate(Object _original)
        {
            if (_original is GameObject go)
                return go.clone();
            if (_original is Component component)
                return component.gameObject.clone().GetComponent(component.GetType());
            return _original;
        }

        public static void Destroy(Object _obj)
        {
            // A component passed in is ignored, unlike Unity, which removes it; a game object is
            // only hidden, detached and flagged.
            GameObject go = _obj as GameObject;
            if (null != go)
            {
                go.SetActive(false);
                go.transform.SetParent(null);
                go.isDestroyed = true;
            }
        }

        public override string ToString() { return name; }
    }
}
