using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Network
{
    /// <summary>
    /// Web requests of ClientNetwork: a command goes to url/path as JSON (POST) or is asked for
    /// (GET), with the token in a header; the answer text is handed to the INetFunction. The
    /// coroutines wait waitForSeconds before sending. A failed GET calls failFunc with
    /// ResultCode.ERROR and the error text; a failed POST calls the function's TimeOut.
    /// </summary>
    public static class HttpUtility
    {
        private const string TOKEN_HEADER = "Authorization";

        public static IEnumerator HttpGet(string url, INetFunction func, NetEvent<ResultCode, string> failFunc, float waitForSeconds, string path, string token)
        {
            if (waitForSeconds > 0.0f)
                yield return new WaitForSeconds(waitForSeconds);

            WWW www = new WWW(MakeUrl(url, path), null, MakeHeaders(token));
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                func.Execute(www.text, true);
            }
            else
            {
                LogMgr.LogWarning(LogEnum.Default, "HttpGet {0} : {1}", www.url, www.error);
                if (failFunc != null)
                    failFunc(ResultCode.ERROR, www.error);
            }
        }

        public static IEnumerator HttpPost(string url, INetFunction func, object req, bool showWaitingImage, float waitForSeconds, string path, string token = null)
        {
            if (waitForSeconds > 0.0f)
                yield return new WaitForSeconds(waitForSeconds);

            WWW www = new WWW(MakeUrl(url, path), Encoding.UTF8.GetBytes(NetUtil.ToJson(req)), MakeHeaders(token));
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                func.Execute(www.text, showWaitingImage);
            }
            else
            {
                LogMgr.LogWarning(LogEnum.Default, "HttpPost {0} : {1}", www.url, www.error);
                func.TimeOut();
            }
        }

        // Sends and does not wait for the answer.
        public static void HttpPost(string url, object req, string path, string token)
        {
            new WWW(MakeUrl(url, path), Encoding.UTF8.GetBytes(NetUtil.ToJson(req)), MakeHeaders(token));
        }

        private static string MakeUrl(string url, string path)
        {
            if (string.IsNullOrEmpty(path))
                return url;
            return url.TrimEnd('/') + "/" + path;
        }

        private static Dictionary<string, string> MakeHeaders(string token)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            if (!string.IsNullOrEmpty(token))
                headers.Add(TOKEN_HEADER, token);
            return headers;
        }
    }
}
