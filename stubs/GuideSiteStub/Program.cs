// Guide site stand-in: NOT the guide download site. A small console program on 127.0.0.1 that
// serves /download/complet.zip, a zip holding Complet.xml made when asked from the XMLTV file
// guide.xml with its first day moved to the day it is served, and the programme images under
// /images/. Host names given at start (pointed at 127.0.0.1 by /etc/hosts) are answered too.
// Start: mono GuideSiteStub.exe PORT [HOST NAME...]
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GuideSiteStub
{
    public class GuideSite
    {
        private const string TimeFormat = "yyyyMMddHHmmss";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _guideFile;

        public GuideSite(int port, params string[] hosts)
        {
            _guideFile = Path.Combine(Path.GetDirectoryName(typeof(GuideSite).Assembly.Location), "guide.xml");
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            foreach (var host in hosts)
            {
                _listener.Prefixes.Add(string.Format("http://{0}:{1}/", host, port));
            }
        }

        public static void Main(string[] args)
        {
            new GuideSite(int.Parse(args[0]), args.Skip(1).ToArray()).Start();
            Console.WriteLine("Guide site stand-in on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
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
            _listener.Close();
        }

        /// <summary>
        /// The guide file with every programme time moved by the days between its first day and
        /// today, and image addresses made absolute on this site.
        /// </summary>
        public string Guide(string host)
        {
            var text = File.ReadAllText(_guideFile);
            var first = Regex.Match(text, "start=\"([0-9]{8})").Groups[1].Value;
            var days = (DateTime.Today - DateTime.ParseExact(first, "yyyyMMdd", CultureInfo.InvariantCulture)).Days;
            text = Regex.Replace(text, "(start|stop)=\"([0-9]{14})", m => m.Groups[1].Value + "=\"" +
                DateTime.ParseExact(m.Groups[2].Value, TimeFormat, CultureInfo.InvariantCulture).AddDays(days).ToString(TimeFormat));
            return text.Replace("src=\"/images/", "src=\"http://" + host + "/images/");
        }

        private void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var path = context.Request.Url.AbsolutePath;
                byte[] body = null;
                if (path.EndsWith("/complet.zip"))
                {
                    using (var stream = new MemoryStream())
                    {
                        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                        using (var writer = new StreamWriter(zip.CreateEntry("Complet.xml").Open(), new UTF8Encoding(false)))
                        {
                            writer.Write(Guide(context.Request.Url.Authority));
                        }
                        body = stream.ToArray();
                    }
                    response.ContentType = "application/zip";
                }
                else if (path.StartsWith("/images/"))
                {
                    body = Image(Path.GetFileNameWithoutExtension(path));
                    response.ContentType = "image/png";
                }

                if (body == null)
                {
                    response.StatusCode = 404;
                }
                else
                {
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
            catch (Exception ex)
            {
                response.StatusCode = 500;
                Console.WriteLine(ex);
            }
            response.Close();
        }

        private static byte[] Image(string name)
        {
            using (var bitmap = new Bitmap(160, 90))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.FromArgb(name.GetHashCode() | unchecked((int)0xFF000000)));
                graphics.DrawString(name, SystemFonts.DefaultFont, Brushes.White, 4, 4);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
