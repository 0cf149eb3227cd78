// Stand-in for UnityEngine.Ping: an ICMP echo to the address (.NET's Ping); done when it is answered, time its round trip in ms (-1 until then).
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class Ping
    {
        readonly Task<PingReply> m_Reply;

        public Ping(string address)
        {
            m_Reply = new System.Net.NetworkInformation.Ping().SendPingAsync(address, 10000);
        }

        public bool isDone
        {
            get { return m_Reply.IsCompletedSuccessfully && m_Reply.Result.Status == IPStatus.Success; }
        }

        public int time
        {
            get { return isDone ? (int)m_Reply.Result.RoundtripTime : -1; }
        }
    }
}
