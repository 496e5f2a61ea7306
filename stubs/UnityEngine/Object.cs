// Stand-in for the engine's UnityEngine.Object, the base of every engine object.
namespace UnityEngine
{
    public class Object
    {
        public string name = "";
    }
}
