// Guide site stand-in: NOT the guide download site nor the listing site. A small console program
// on 127.0.0.1 that serves /download/complet.zip, a zip holding Complet.xml made when asked from
// the XMLTV file guide.xml with its first day moved to the day it is served, the programme images
// under /images/, and a listing page per channel and day, /programmes-tv/CHANNEL/yyyy-MM-dd.html,
// holding the programmes of the same file that start on that day. Host names given at start
// (pointed at 127.0.0.1 by /etc/hosts) are answered too.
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
using System.Xml.Linq;
using StandIn;

namespace GuideSiteStub
{
    public class GuideSite : HttpStandIn
    {
        private const string TimeFormat = "yyyyMMddHHmmss";
        private readonly string _guideFile;

        public GuideSite(int port, params string[] hosts) : base(port, hosts)
        {
            _guideFile = Path.Combine(Path.GetDirectoryName(typeof(GuideSite).Assembly.Location), "guide.xml");
        }

        public static void Main(string[] args)
        {
            new GuideSite(int.Parse(args[0]), args.Skip(1).ToArray()).Start();
            Console.WriteLine("Guide site stand-in on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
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

        protected override byte[] Serve(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            if (path.EndsWith("/complet.zip"))
            {
                using (var stream = new MemoryStream())
                {
                    using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                    using (var writer = new StreamWriter(zip.CreateEntry("Complet.xml").Open(), new UTF8Encoding(false)))
                    {
                        writer.Write(Guide(context.Request.Url.Authority));
                    }
                    context.Response.ContentType = "application/zip";
                    return stream.ToArray();
                }
            }
            if (path.StartsWith("/images/"))
            {
                context.Response.ContentType = "image/png";
                return Image(Path.GetFileNameWithoutExtension(path));
            }
            if (Regex.IsMatch(path, "^/programmes-tv/[^/]+/[0-9]{4}-[0-9]{2}-[0-9]{2}[.]html$"))
            {
                var parts = path.Split('/');
                context.Response.ContentType = "text/html; charset=utf-8";
                return Listing(Guide(context.Request.Url.Authority), parts[2], DateTime.ParseExact(parts[3].Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
            return null;
        }

        /// <summary>
        /// The listing page of a channel for a day, as the listing site lays it out: a cell per
        /// programme that starts on that day; null for a day without programmes. The times are
        /// the guide's own, shown as they are written.
        /// </summary>
        private static byte[] Listing(string guide, string channel, DateTime day)
        {
            var programmes = XDocument.Parse(guide).Root.Elements("programme")
                .Where(p => (string)p.Attribute("channel") == channel && Time(p, "start").Date == day).ToList();
            if (programmes.Count == 0)
            {
                return null;
            }
            var page = new StringBuilder("<html>\n<body>\n<table class=\"grille\">\n");
            foreach (var programme in programmes)
            {
                var start = Time(programme, "start");
                var stop = Time(programme, "stop");
                var star = (string)programme.Element("star-rating")?.Element("value");
                page.Append("<tr>\n<td class=\"programme\">\n")
                    .AppendFormat("<span class=\"horaire\">{0:HH'h'mm}-{1:HH'h'mm}</span>\n", start, stop)
                    .AppendFormat("<a href=\"/programmes/{0}/{1:yyyyMMddHHmmss}.html\" class=\"titre\">\n", channel, start)
                    .AppendFormat("<a href=\"#\" onclick=\"showmenu('{0:yyyyMMddHHmmss};{1}','{2}')\">{3}</a>\n", start,
                        (string)programme.Element("category"), ((string)programme.Element("title")).Replace("'", "\\'"), programme.Element("title").Value)
                    .Append(star == null ? "" : "<img src=\"/images/" + star.Split('/')[0] + "e.gif\" />\n")
                    .Append("</td>\n</tr>\n");
            }
            return Encoding.UTF8.GetBytes(page.Append("</table>\n</body>\n</html>\n").ToString());
        }

        private static DateTime Time(XElement programme, string attribute)
        {
            return DateTime.ParseExact(((string)programme.Attribute(attribute)).Substring(0, 14), TimeFormat, CultureInfo.InvariantCulture);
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
