// Stand-in for the engine's web transport: one shared HttpClient; a request to a literal IP address other than this machine is not sent (a run never calls a fixed address that the code names).
using System;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    internal static class WebGate
    {
        static HttpClient s_Client;

        internal static HttpClient Client
        {
            get
            {
                if (s_Client == null)
                    s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
                return s_Client;
            }
        }

        // Null when the address may be asked, else why not.
        internal static string Refusal(Uri uri)
        {
            IPAddress ip;
            if (IPAddress.TryParse(uri.Host.Trim('[', ']'), out ip) && !IPAddress.IsLoopback(ip))
                return "Cannot connect to destination host: the stand-in sends nothing to the fixed address " + uri.Host;
            return null;
        }
    }
}
