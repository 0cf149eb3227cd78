// Stand-in for UnityEngine.EventSystems.EventSystem (the UI kit's input dispatcher; the game's UI runs on NGUI, so nothing is dispatched here).
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}
