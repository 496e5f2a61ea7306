// Stand-in for the engine's UnityEngine.EventSystems.PointerEventData: a touch or click.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }
}
