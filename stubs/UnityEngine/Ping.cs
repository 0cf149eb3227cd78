// Stand-in for UnityEngine.Ping: sends nothing (a run never reaches an address the code names), so it never finishes and time stays -1.
namespace UnityEngine
{
    public sealed class Ping
    {
        public Ping(string address)
        {
        }

        public bool isDone
        {
            get { return false; }
        }

        public int time
        {
            get { return -1; }
        }
    }
}
