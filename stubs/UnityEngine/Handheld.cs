// Stand-in for UnityEngine.Handheld (the device's vibration; no device here, so nothing happens).
namespace UnityEngine
{
    public class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
