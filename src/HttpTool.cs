/*
 * Sends HTTP POST and GET requests through one shared client with a ten-second timeout, and runs
 * each one from a coroutine on this component. Every request waits for the one sent before it, so
 * they reach the server in order. Replies are parsed with LitJson and passed to the callback. A
 * failed request, including a non-success status, is only logged and gets no callback.
 */
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using LitJson;
using UnityEngine;

/// <summary>
/// 网络请求：请求按发出的顺序送达服务器，回复用LitJson解析后在主线程回调；失败只记日志，不回调。
/// </summary>
public class HttpTool : MonoBehaviour
{
    private static HttpTool _instance;
    private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
    /// <summary>
    /// The latest request's task; each new request chains after it.
    /// </summary>
    private Task last = Task.CompletedTask;

    public static HttpTool Instance
    {
        get
        {
            if (_instance == null)
            {
                // The first access makes a new object to host the coroutines.
                _instance = new GameObject("HttpTool").AddComponent<HttpTool>();
            }
            return _instance;
        }
    }

    public void Post(string url, string json, Action<JsonData> callback)
    {
        StartCoroutine(Send(url, () => client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")), callback));
    }

    public void Get(string url, Action<JsonData> callback)
    {
        StartCoroutine(Send(url, () => client.GetAsync(url), callback));
    }

    private IEnumerator Send(string url, Func<Task<HttpResponseMessage>> request, Action<JsonData> callback)
    {
        Task previous = last;
        Task<string> task = Task.Run(async () =>
        {
            // A continuation with an empty body completes whether the earlier request succeeded or
            // failed, so one failure does not block the queue.
            await previous.ContinueWith(t => { });
            HttpResponseMessage response = await request();
            // A non-success status throws here, which marks the task as faulted and leads to the
            // log branch below.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        });
        last = task;
        // Checked once per frame, so the parsing and the callback run in the coroutine, not on the
        // worker thread.
        yield return new WaitUntil(() => task.IsCompleted);
        if (task.IsFaulted)
        {
            Debug.LogError("请求失败 " + url + ": " + task.Exception.GetBaseException().Message);
            yield break;
        }
        JsonData data = JsonMapper.ToObject(task.Result);
        if (callback != null)
        {
            callback(data);
        }
    }
}
