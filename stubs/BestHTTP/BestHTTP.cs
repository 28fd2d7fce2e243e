// Stand-in for BestHTTP: a real HTTP GET through HttpClient. The callback runs on the game's thread, from the frame
// loop (EngineHost.Tick) of a frame after the request has finished, with a null response when no answer came.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public sealed class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(60) };
        static readonly List<HTTPRequest> inFlight = new List<HTTPRequest>();

        readonly Uri uri;
        readonly OnRequestFinishedDelegate callback;
        Task<HTTPResponse> task;
        string failure;

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.callback = callback;
        }

        public HTTPRequest Send()
        {
            task = Get();
            inFlight.Add(this);
            return this;
        }

        async Task<HTTPResponse> Get()
        {
            try
            {
                using var answer = await client.GetAsync(uri).ConfigureAwait(false);
                return new HTTPResponse(await answer.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
            catch (Exception e)
            {
                failure = e.Message;
                return null;
            }
        }

        // Host API (not BestHTTP's): blocks until every sent request has its answer or failed, at most the given
        // time; the callbacks then run in the next frame. Returns whether all have finished.
        public static bool WaitAll(TimeSpan timeout)
        {
            return Task.WaitAll(inFlight.Select(r => (Task)r.task).ToArray(), timeout);
        }

        static void Deliver(float deltaTime)
        {
            var done = inFlight.Where(r => r.task.IsCompleted).ToList();
            foreach (var request in done)
            {
                inFlight.Remove(request);
                if (request.failure != null)
                    Debug.LogWarning("HTTP request " + request.uri + " failed: " + request.failure);
                request.callback(request, request.task.Result);
            }
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            EngineHost.Tick += Deliver;
            EngineHost.Resetting += inFlight.Clear;
        }
    }

    public class HTTPResponse
    {
        public string DataAsText { get; }

        internal HTTPResponse(string dataAsText) { DataAsText = dataAsText; }
    }
}
