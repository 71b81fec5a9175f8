// Receiver stand-in: NOT a receiver. A small console program that plays a satellite receiver's web
// interface (XML over HTTP, Basic login) on 127.0.0.1, so that ZapDreamBox and its library run
// here for real. Its state (bouquets, services, events, timers, recordings, volume...) is loaded
// at start from receiver.xml and changed by the calls that change it on a receiver.
// Start: mono ReceiverStub.exe PORT [LOGIN PASSWORD] [DATA FILE]
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using StandIn;

namespace ReceiverStub
{
    public class Receiver : HttpStandIn
    {
        private readonly string _login;
        private readonly string _password;
        private readonly XElement _state;

        public Receiver(int port, string login = "root", string password = "dreambox", string dataFile = null) : base(port)
        {
            _login = login;
            _password = password;
            _state = XElement.Load(dataFile ?? Path.Combine(Path.GetDirectoryName(typeof(Receiver).Assembly.Location), "receiver.xml"));
            // Events and timers are placed on this clock: their start is given in minutes from now.
            var now = Epoch(DateTime.UtcNow);
            foreach (var e in _state.Descendants().Where(x => x.Attribute("start") != null))
            {
                e.SetAttributeValue("begin", now + (long)e.Attribute("start") * 60);
            }
        }

        public static void Main(string[] args)
        {
            var receiver = new Receiver(int.Parse(args[0]), args.Length > 2 ? args[1] : "root",
                args.Length > 2 ? args[2] : "dreambox", args.Length == 2 ? args[1] : args.Length > 3 ? args[3] : null);
            receiver.Start();
            Console.WriteLine("Receiver stand-in on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        protected override byte[] Serve(HttpListenerContext context)
        {
            var response = context.Response;
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_login + ":" + _password));
            if (context.Request.Headers["Authorization"] != expected)
            {
                response.StatusCode = 401;
                response.AddHeader("WWW-Authenticate", "Basic realm=\"dreambox\"");
                return null;
            }

            var query = context.Request.QueryString;
            if (context.Request.Url.AbsolutePath == "/grab")
            {
                response.ContentType = "image/" + query["format"].ToLower();
                return Grab(query);
            }
            XElement answer;
            lock (_state)
            {
                answer = Answer(context.Request.Url.AbsolutePath, query);
            }
            response.ContentType = "text/xml; charset=UTF-8";
            return answer == null ? null : Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + answer);
        }

        private XElement Answer(string path, NameValueCollection query)
        {
            var sRef = query["sRef"];
            switch (path)
            {
                case "/web/about":
                case "/web/deviceinfo":
                case "/web/settings":
                case "/web/external":
                case "/web/signal":
                case "/web/getcurrlocation":
                case "/web/gettags":
                    var root = new[] { "e2abouts", "e2deviceinfo", "e2settings", "e2webifexternals", "e2frontendstatus", "e2locations", "e2tags" };
                    return new XElement(_state.Element(root[Array.IndexOf(new[] { "/web/about", "/web/deviceinfo", "/web/settings", "/web/external", "/web/signal", "/web/getcurrlocation", "/web/gettags" }, path)]));
                case "/web/currenttime":
                    return new XElement("e2currenttime", DateTime.Now.ToString("ddd MMM d HH:mm:ss yyyy", CultureInfo.InvariantCulture));
                case "/web/getservices":
                    var bouquet = _state.Elements("bouquet").FirstOrDefault(b => (string)b.Attribute("reference") == sRef);
                    return ServiceList(string.IsNullOrEmpty(sRef) ? _state.Elements("bouquet") : bouquet == null ? Enumerable.Empty<XElement>() : bouquet.Elements("service"));
                case "/web/subservices":
                    return ServiceList(new[] { Current() });
                case "/web/epgservice":
                    return EventList(Events(Service(sRef)));
                case "/web/epgservicenow":
                    return EventList(Events(Service(sRef)).Where(e => IsOn(e)).Take(1));
                case "/web/epgservicenext":
                    return EventList(Events(Service(sRef)).Where(e => Begin(e) > Epoch(DateTime.UtcNow)).Take(1));
                case "/web/epgsearch":
                    return EventList(_state.Descendants("event").Where(e => ((string)e.Attribute("title")).IndexOf(query["search"] ?? "", StringComparison.OrdinalIgnoreCase) >= 0));
                case "/web/getcurrent":
                    var current = Current();
                    var events = Events(current).ToList();
                    // The provider name and a 1920×1080 widescreen picture are fixed here, whereas
                    // a receiver reports those of the service it is tuned to.
                    return new XElement("e2currentserviceinformation",
                        new XElement("e2service",
                            new XElement("e2servicereference", current.Attribute("reference").Value),
                            new XElement("e2servicename", current.Attribute("name").Value),
                            new XElement("e2providername", "Stand-in"),
                            new XElement("e2videowidth", 1920),
                            new XElement("e2videoheight", 1080),
                            new XElement("e2iswidescreen", 1)),
                        EventList(events.Where(e => IsOn(e)).Concat(events.Where(e => Begin(e) > Epoch(DateTime.UtcNow))).Take(2)));
                case "/web/timerlist":
                    return new XElement("e2timerlist", _state.Elements("timer").Select(Timer));
                case "/web/timeradd":
                    if (Service(sRef) == null)
                    {
                        return Result(false, "Service not found");
                    }
                    var begin = long.Parse(query["begin"]);
                    // Only reference, begin, end, name, eit and description are kept from
                    // timeradd, and other settings a receiver takes there are ignored. The timer
                    // list reports every timer as enabled, with justplay 0 and afterevent 3.
                    _state.Add(new XElement("timer", new XAttribute("reference", sRef), new XAttribute("begin", begin),
                        new XAttribute("duration", long.Parse(query["end"]) - begin), new XAttribute("name", query["name"] ?? ""),
                        new XAttribute("eit", query["eit"] ?? ""), new XAttribute("description", query["description"] ?? ""), new XAttribute("state", 0)));
                    return Result(true, "Timer '" + query["name"] + "' added");
                case "/web/timerdelete":
                    var timer = _state.Elements("timer").FirstOrDefault(t => (string)t.Attribute("reference") == sRef &&
                        (string)t.Attribute("begin") == query["begin"] && Begin(t) + (long)t.Attribute("duration") == long.Parse(query["end"]));
                    if (timer == null)
                    {
                        return Result(false, "No matching timer found");
                    }
                    timer.Remove();
                    return Result(true, "The timer '" + (string)timer.Attribute("name") + "' has been deleted successfully");
                case "/web/zap":
                    if (Service(sRef) == null)
                    {
                        return Result(false, "Service not found");
                    }
                    _state.Element("current").SetAttributeValue("reference", sRef);
                    return Result(true, "Active service switched to " + sRef);
                case "/web/message":
                    // A receiver shows the text on its screen; here it is only stored in the state
                    // under message.
                    _state.SetElementValue("message", query["text"]);
                    return Result(true, "Message sent successfully!");
                case "/web/remotecontrol":
                    int command;
                    // A receiver acts on the key code; here no state changes, and any integer is
                    // reported as issued.
                    var sent = int.TryParse(query["command"], out command);
                    return new XElement("e2remotecontrol", new XElement("e2result", sent ? "True" : "False"),
                        new XElement("e2resulttext", sent ? "RC command '" + command + "' has been issued" : "No command given"));
                case "/web/vol":
                    return Volume(query["set"] ?? "state");
                case "/web/powerstate":
                    var newState = query["newstate"];
                    var standby = (bool)_state.Element("standby");
                    _state.SetElementValue("standby", (newState == "0" ? !standby : newState == "5" ? true : newState == "4" ? false : standby) ? "True" : "False");
                    return new XElement("e2powerstate", new XElement("e2instandby", _state.Element("standby").Value));
                case "/web/getaudiotracks":
                    return new XElement("e2audiotracklist", _state.Elements("audiotrack").Select(a => new XElement("e2audiotrack",
                        new XElement("e2audiotrackdescription", (string)a.Attribute("description")),
                        new XElement("e2audiotrackid", (string)a.Attribute("id")),
                        new XElement("e2audiotrackpid", (string)a.Attribute("pid")),
                        new XElement("e2audiotrackactive", (string)a.Attribute("active")))));
                case "/web/selectaudiotrack":
                    var tracks = _state.Elements("audiotrack").ToList();
                    if (!tracks.Any(a => (string)a.Attribute("id") == query["id"]))
                    {
                        return new XElement("e2result", "Error");
                    }
                    tracks.ForEach(a => a.SetAttributeValue("active", (string)a.Attribute("id") == query["id"] ? "True" : "False"));
                    return new XElement("e2result", "Success");
                case "/web/getpid":
                    return new XElement("e2pid", System.Diagnostics.Process.GetCurrentProcess().Id);
                case "/web/movielist":
                    return new XElement("e2movielist", _state.Elements("movie").Select(m => new XElement("e2movie",
                        new XElement("e2servicereference", (string)m.Attribute("reference")),
                        new XElement("e2title", (string)m.Attribute("title")),
                        new XElement("e2description", (string)m.Attribute("description")),
                        new XElement("e2servicename", (string)m.Attribute("servicename")),
                        new XElement("e2time", Begin(m)),
                        new XElement("e2length", (string)m.Attribute("length")),
                        new XElement("e2filename", ((string)m.Attribute("reference")).Split(':').Last()),
                        new XElement("e2filesize", (string)m.Attribute("size")))));
                case "/web/moviedelete":
                    var movie = _state.Elements("movie").FirstOrDefault(m => (string)m.Attribute("reference") == sRef);
                    if (movie == null)
                    {
                        return Result(false, "Could not delete Movie: file not found");
                    }
                    movie.Remove();
                    return Result(true, "The movie has been deleted");
            }
            return null;
        }

        private XElement Volume(string set)
        {
            var volume = _state.Element("volume");
            var level = (int)volume.Attribute("current");
            if (set == "up" || set == "down")
            {
                level = Math.Max(0, Math.Min(100, level + (set == "up" ? 5 : -5)));
            }
            else if (set == "mute")
            {
                volume.SetAttributeValue("muted", (bool)volume.Attribute("muted") ? "False" : "True");
            }
            else if (set.StartsWith("set") && !int.TryParse(set.Substring(3), out level))
            {
                return new XElement("e2volume", new XElement("e2result", "False"), new XElement("e2resulttext", "Wrong parameter format for set"));
            }
            volume.SetAttributeValue("current", level);
            return new XElement("e2volume", new XElement("e2result", "True"), new XElement("e2resulttext", "State"),
                new XElement("e2current", level), new XElement("e2ismuted", (string)volume.Attribute("muted")));
        }

        /// <summary>
        /// Unlike a receiver, which captures its screen, this draws a picture r pixels wide and
        /// r*9/16 high (r = 1280 gives 720). It is steel blue, or black for osd, with a white band
        /// an eighth of the height tall starting three quarters down, unless the mode is video.
        /// </summary>
        private byte[] Grab(NameValueCollection query)
        {
            var width = int.Parse(query["r"]);
            var mode = query["mode"] ?? (query["o"] != null ? "osd" : query["v"] != null ? "video" : "");
            var formats = new[] { "jpg", "png", "bmp" };
            var format = new[] { ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Bmp }[Array.IndexOf(formats, query["format"].ToLower())];
            using (var bitmap = new Bitmap(width, width * 9 / 16))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(mode == "osd" ? Color.Black : Color.SteelBlue);
                if (mode != "video")
                {
                    graphics.FillRectangle(Brushes.White, 0, bitmap.Height * 3 / 4, bitmap.Width, bitmap.Height / 8);
                }
                bitmap.Save(stream, format);
                return stream.ToArray();
            }
        }

        private XElement Service(string reference)
        {
            return _state.Descendants("service").FirstOrDefault(s => (string)s.Attribute("reference") == reference);
        }

        private XElement Current()
        {
            return Service((string)_state.Element("current").Attribute("reference"));
        }

        private static System.Collections.Generic.IEnumerable<XElement> Events(XElement service)
        {
            return service == null ? Enumerable.Empty<XElement>() : service.Elements("event");
        }

        private static long Epoch(DateTime utc)
        {
            return (long)(utc - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        private static long Begin(XElement e)
        {
            return (long)e.Attribute("begin");
        }

        private static bool IsOn(XElement e)
        {
            var now = Epoch(DateTime.UtcNow);
            return Begin(e) <= now && now < Begin(e) + (long)e.Attribute("duration");
        }

        private static XElement ServiceList(System.Collections.Generic.IEnumerable<XElement> services)
        {
            return new XElement("e2servicelist", services.Where(s => s != null).Select(s => new XElement("e2service",
                new XElement("e2servicereference", (string)s.Attribute("reference")),
                new XElement("e2servicename", (string)s.Attribute("name")))));
        }

        private static XElement EventList(System.Collections.Generic.IEnumerable<XElement> events)
        {
            var now = Epoch(DateTime.UtcNow);
            return new XElement("e2eventlist", events.Select(e => new XElement("e2event",
                new XElement("e2eventid", e.ElementsBeforeSelf("event").Count() + 1),
                new XElement("e2eventstart", Begin(e)),
                new XElement("e2eventduration", (string)e.Attribute("duration")),
                new XElement("e2eventremaining", Math.Min(Begin(e) + (long)e.Attribute("duration") - now, (long)e.Attribute("duration"))),
                new XElement("e2eventcurrenttime", now),
                new XElement("e2eventtitle", (string)e.Attribute("title")),
                new XElement("e2eventdescription", (string)e.Attribute("description")),
                new XElement("e2eventdescriptionextended", ""),
                new XElement("e2eventservicereference", (string)e.Parent.Attribute("reference")),
                new XElement("e2eventservicename", (string)e.Parent.Attribute("name")))));
        }

        private XElement Timer(XElement t)
        {
            var begin = Begin(t);
            var duration = (long)t.Attribute("duration");
            var service = Service((string)t.Attribute("reference"));
            return new XElement("e2timer",
                new XElement("e2servicereference", (string)t.Attribute("reference")),
                new XElement("e2servicename", service == null ? "" : (string)service.Attribute("name")),
                new XElement("e2eit", (string)t.Attribute("eit") ?? ""),
                new XElement("e2name", (string)t.Attribute("name")),
                new XElement("e2description", (string)t.Attribute("description") ?? ""),
                new XElement("e2disabled", 0),
                new XElement("e2timebegin", begin),
                new XElement("e2timeend", begin + duration),
                new XElement("e2duration", duration),
                new XElement("e2justplay", 0),
                new XElement("e2afterevent", 3),
                new XElement("e2location", _state.Element("e2locations").Element("e2location").Value),
                new XElement("e2state", (string)t.Attribute("state")));
        }

        private static XElement Result(bool state, string text)
        {
            return new XElement("e2simplexmlresult", new XElement("e2state", state ? "True" : "False"), new XElement("e2statetext", text));
        }
    }
}
