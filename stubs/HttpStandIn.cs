// Shared by the stand-ins in stubs/ (linked into each of their projects): an HTTP server on
// 127.0.0.1, and on the host names given, that hands every request to Serve on the thread pool.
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
                        ThreadPool.QueueUserWorkItem(_ => Serve(context));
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

        protected abstract void Serve(HttpListenerContext context);
    }
}
