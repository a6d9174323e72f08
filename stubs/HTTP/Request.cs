// Stand-in for the HTTP client plug-in (namespace HTTP: Request, Response, Headers): a small working
// replacement over HttpClient doing real HTTP to the URL given. Send() runs the request on a background
// task; poll isDone (e.g. from a coroutine), then read response (status, message, Text, bytes, headers)
// or exception (set when the request failed to complete: bad URL, refused connection, timeout).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace HTTP
{
    // Header names are case-insensitive; a name may hold several values.
    public class Headers
    {
        private readonly Dictionary<string, List<string>> values = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public void Add(string name, string value)
        {
            List<string> list;
            if (!values.TryGetValue(name, out list))
            {
                list = new List<string>();
                values[name] = list;
            }
            list.Add(value);
        }

        public void Set(string name, string value)
        {
            values[name] = new List<string> { value };
        }

        public IEnumerable<string> Keys
        {
            get { return values.Keys; }
        }

        public List<string> GetAll(string name)
        {
            List<string> list;
            return values.TryGetValue(name, out list) ? list : new List<string>();
        }
    }

    public class Response
    {
        public int status;

        public string message = string.Empty;

        public byte[] bytes = new byte[0];

        public Headers headers = new Headers();

        public string Text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }

    public class Request
    {
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        public string method;

        public Uri uri;

        public byte[] bytes;

        public Headers headers = new Headers();

        // Seconds before the request is abandoned (0: no limit).
        public int timeout = 30;

        public Response response;

        public Exception exception;

        private volatile bool done;

        public Request(string method, string uri)
        {
            this.method = method.ToUpperInvariant();
            this.uri = new Uri(uri);
        }

        public Request(string method, string uri, byte[] bytes)
            : this(method, uri)
        {
            this.bytes = bytes;
        }

        public bool isDone
        {
            get { return done; }
        }

        public Request Send()
        {
            return Send(null);
        }

        // Starts the request; the callback (if any) runs on the background task once it is done.
        public Request Send(Action<Request> callback)
        {
            done = false;
            response = null;
            exception = null;
            Task.Run(async () =>
            {
                try
                {
                    response = await Execute();
                }
                catch (Exception e)
                {
                    exception = e;
                }
                done = true;
                if (callback != null)
                {
                    callback(this);
                }
            });
            return this;
        }

        private async Task<Response> Execute()
        {
            using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), uri))
            {
                List<KeyValuePair<string, string>> contentHeaders = new List<KeyValuePair<string, string>>();
                foreach (string name in headers.Keys)
                {
                    foreach (string value in headers.GetAll(name))
                    {
                        if (name.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            contentHeaders.Add(new KeyValuePair<string, string>(name, value));
                        }
                        else
                        {
                            message.Headers.TryAddWithoutValidation(name, value);
                        }
                    }
                }
                if (bytes != null)
                {
                    message.Content = new ByteArrayContent(bytes);
                    foreach (KeyValuePair<string, string> h in contentHeaders)
                    {
                        message.Content.Headers.Remove(h.Key);
                        message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using (System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource())
                {
                    if (timeout > 0)
                    {
                        cts.CancelAfter(TimeSpan.FromSeconds(timeout));
                    }
                    using (HttpResponseMessage answer = await client.SendAsync(message, cts.Token))
                    {
                        Response r = new Response();
                        r.status = (int)answer.StatusCode;
                        r.message = answer.ReasonPhrase ?? string.Empty;
                        r.bytes = await answer.Content.ReadAsByteArrayAsync(cts.Token);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in answer.Headers)
                        {
                            foreach (string v in h.Value)
                            {
                                r.headers.Add(h.Key, v);
                            }
                        }
                        foreach (KeyValuePair<string, IEnumerable<string>> h in answer.Content.Headers)
                        {
                            foreach (string v in h.Value)
                            {
                                r.headers.Add(h.Key, v);
                            }
                        }
                        return r;
                    }
                }
            }
        }
    }
}
