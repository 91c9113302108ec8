// Stand-in for UnityEngine.WWW: an HTTP GET made with HttpClient on a background task. With
// STANDIN_WWW_HOST=host:port the request goes to that port on this machine instead (same path and
// query, http). The answer shows at the start of the next frame: the frame step waits for the
// request (at most its 10 second timeout), so results do not depend on the machine's speed.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private static readonly List<WWW> Pending = new List<WWW>();

        private readonly Task<string> request;
        private readonly long startFrame;
        private bool done;
        private string failure;
        private string body = "";

        public WWW(string url)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }
            startFrame = StandInScheduler.Frame;
            string target = Redirect(url);
            request = Task.Run(() => Get(target));
            Pending.Add(this);
        }

        /// <summary>True from the frame after the request was made.</summary>
        public bool isDone
        {
            get { return done; }
        }

        /// <summary>Null on success (and while not done); the failure's message otherwise.</summary>
        public string error
        {
            get { return failure; }
        }

        /// <summary>The response body once done; "" before that or on failure.</summary>
        public string text
        {
            get { return body; }
        }

        private static string Redirect(string url)
        {
            string host = Environment.GetEnvironmentVariable("STANDIN_WWW_HOST");
            if (string.IsNullOrEmpty(host))
            {
                return url;
            }
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return url;
            }
            return "http://" + host + uri.PathAndQuery;
        }

        private static async Task<string> Get(string target)
        {
            using (HttpResponseMessage response = await Client.GetAsync(target).ConfigureAwait(false))
            {
                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                }
                return content;
            }
        }

        private void Finish()
        {
            try
            {
                if (!request.Wait(TimeSpan.FromSeconds(15)))
                {
                    failure = "Request timeout";
                }
                else
                {
                    body = request.Result;
                }
            }
            catch (AggregateException e)
            {
                Exception inner = e.GetBaseException();
                failure = inner is TaskCanceledException ? "Request timeout" : inner.Message;
            }
            done = true;
        }

        /// <summary>Forgets unfinished requests (Host.Reset).</summary>
        internal static void ForgetPending()
        {
            Pending.Clear();
        }

        /// <summary>Called at the start of each frame: requests made before this frame finish now.</summary>
        internal static void CompletePending()
        {
            if (Pending.Count == 0)
            {
                return;
            }
            foreach (WWW www in Pending.ToArray())
            {
                if (www.startFrame < StandInScheduler.Frame)
                {
                    www.Finish();
                    Pending.Remove(www);
                }
            }
        }
    }
}
