// Stand-in for the game's patch (asset bundle) server: PatchConfig.Json, and a version list that names no bundle, so the client downloads nothing.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public static class Patch
    {
        public static void Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + Server.Address + ":" + port + "/");
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    string path = context.Request.Url.AbsolutePath;
                    byte[] body = null;
                    if (path.EndsWith("/PatchConfig.Json", StringComparison.Ordinal))
                        body = Encoding.UTF8.GetBytes("{}");
                    else if (path.EndsWith("/version_data.json", StringComparison.Ordinal))
                        body = SerializedString("{\"lst_version\":[]}");
                    context.Response.StatusCode = body == null ? 404 : 200;
                    Console.WriteLine("[Patch] GET " + path + " -> " + context.Response.StatusCode + (body == null ? "" : " " + body.Length + " bytes"));
                    if (body != null)
                        await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        // The version file's format, as the client reads it: a binary serialization stream whose root is one string.
        static byte[] SerializedString(string text)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
            writer.Write((byte)0);
            writer.Write(1);
            writer.Write(1);
            writer.Write(1);
            writer.Write(0);
            writer.Write((byte)6);
            writer.Write(1);
            writer.Write(text);
            writer.Write((byte)11);
            writer.Flush();
            return stream.ToArray();
        }
    }
}
