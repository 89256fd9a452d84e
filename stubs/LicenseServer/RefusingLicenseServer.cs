// Stand-in for the keygen licence server, written from its callers (010 KGTools: JSON:API calls under
// /v1/accounts/{account}/..., the error body NSError reads, the validate-key answer NSValidateKeyMeta reads).
// It ALWAYS refuses: a key check answers "not valid" (NOT_FOUND), every other call (login, users, licences,
// machines, passwords, ping) answers 403 with a JSON:API error. It never issues a key, token, licence or machine.
// It listens on the address it is given (the KGTools.MKEYGEN_SERVER setting, 127.0.0.1 here).
using System.Net;
using System.Text;

namespace LicenseServer
{
    public sealed class RefusingLicenseServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        /// <param name="url">listening prefix, e.g. http://127.0.0.1:8091/</param>
        public RefusingLicenseServer(string url)
        {
            Url = url;
            listener.Prefixes.Add(url);
        }

        public string Url { get; }

        /// <summary>Paths of the requests received, in order.</summary>
        public List<string> Received { get; } = new List<string>();

        public void Start()
        {
            listener.Start();
            _ = Task.Run(Loop);
        }

        private async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                lock (Received)
                {
                    Received.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
                }

                int status;
                string body;
                if (context.Request.Url.AbsolutePath.EndsWith("/licenses/actions/validate-key", StringComparison.Ordinal))
                {
                    status = 200;
                    body = "{\"meta\":{\"ts\":\"" + DateTimeOffset.UtcNow.ToString("o") + "\",\"valid\":false,\"detail\":\"does not exist\",\"constant\":\"NOT_FOUND\"},\"data\":null}";
                }
                else
                {
                    status = 403;
                    body = "{\"errors\":[{\"title\":\"Access denied\",\"detail\":\"This licence server issues no licences.\",\"code\":\"ACCESS_DENIED\"}]}";
                }

                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/vnd.api+json";
                context.Response.ContentLength64 = bytes.Length;
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
            listener.Close();
        }
    }
}
