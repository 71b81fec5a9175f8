// Shared by the stand-ins in stubs/ (linked into each of their projects): an HTTP server on
// 127.0.0.1, and on the host names given, that answers every request on the thread pool with
// the body that Serve returns.
using System;
using System.Net;
using System.Threading;

namespace StandIn
{
    public abstract class HttpStandIn
    {
        private readonly HttpListener _listener = new HttpListener();

        protected HttpStandIn(int port, params string[] hosts)
        {
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            foreach (var host in hosts)
            {
                _listener.Prefixes.Add(string.Format("http://{0}:{1}/", host, port));
            }
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try
                    {
                        var context = _listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Reply(context));
                    }
                    catch (Exception)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            // Under Mono only Stop ends IsListening, which ends the loop that takes requests.
            _listener.Stop();
            _listener.Close();
        }

        private void Reply(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var body = Serve(context);
                if (body != null)
                {
                    response.OutputStream.Write(body, 0, body.Length);
                }
                else if (response.StatusCode == 200)
                {
                    response.StatusCode = 404;
                }
            }
            catch (Exception ex)
            {
                response.StatusCode = 500;
                Console.WriteLine(ex);
            }
            response.Close();
        }

        /// <summary>
        /// The body that answers the request, or null: 404 unless Serve set another status.
        /// </summary>
        protected abstract byte[] Serve(HttpListenerContext context);
    }
}
