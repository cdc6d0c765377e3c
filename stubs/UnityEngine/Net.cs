// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A real ICMP ping in the background. isDone turns true only when a reply came (as in Unity, an
    /// unreachable host never completes); time is the round trip in ms, -1 until then.</summary>
    public sealed class Ping
    {
        volatile bool done;
        volatile int rtt = -1;
        public bool isDone => done;
        public int time => rtt;

        public Ping(string address)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
                    {
                        System.Net.NetworkInformation.PingReply r = await p.SendPingAsync(address, 4000);
                        if (r.Status == System.Net.NetworkInformation.IPStatus.Success) { rtt = (int)r.RoundtripTime; done = true; }
                    }
                }
                catch (Exception) { }
            });
        }
    }

    /// <summary>A real HTTP GET in the background; yield it in a coroutine to wait for the end.</summary>
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        volatile bool done;
        public string url { get; }
        public string error { get; private set; }
        public string text { get; private set; } = "";
        public byte[] bytes { get; private set; } = new byte[0];
        public bool isDone => done;
        public override bool keepWaiting => !done;

        public WWW(string url)
        {
            this.url = url.Contains("://") ? url : "http://" + url;
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage r = await client.GetAsync(this.url))
                    {
                        bytes = await r.Content.ReadAsByteArrayAsync();
                        text = System.Text.Encoding.UTF8.GetString(bytes);
                        if (!r.IsSuccessStatusCode) error = $"{(int)r.StatusCode} {r.ReasonPhrase}";
                    }
                }
                catch (Exception e) { error = e.GetBaseException().Message; }
                finally { done = true; }
            });
        }
        public void Dispose() { }
    }
}
