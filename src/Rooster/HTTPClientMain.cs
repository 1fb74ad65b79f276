using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// GET requests to the ad server. The callback runs on the game loop with the body in json, or
    /// with json null when the request failed.
    /// </summary>
    public class HTTPClientMain : Singleton<HTTPClientMain>
    {
        public string serverUrl = "http://127.0.0.1:5080";

        public void GET(string route, HTTPData data, Action<HTTPData> callback)
        {
            var query = string.Join("&", data.keys.Select((key, i) =>
                Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(data.values[i] ?? string.Empty)));
            StartCoroutine(Get(serverUrl + route + "?" + query, callback));
        }

        private IEnumerator Get(string url, Action<HTTPData> callback)
        {
            var www = new WWW(url);
            yield return www;
            callback(new HTTPData { json = www.error == null ? www.text : null });
        }
    }

    public class HTTPData
    {
        public string[] keys;

        public string[] values;

        public string json;

        public static HTTPData CreateData(string[] keys, string[] values)
        {
            return new HTTPData { keys = keys, values = values };
        }
    }
}
