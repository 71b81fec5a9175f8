/*
 * Wraps the receiver's HTTP web interface and FTP server in one client object. Each public call
 * builds a URL from the stored scheme, address and port, fetches it through GetPage, and turns the
 * reply into a typed result, mostly through ExecuteXmlSerializer. Failures come back as an object
 * whose Error text is set, not as an exception. GetPage reports its own failures as text starting
 * with "Error", and every parser checks that prefix before reading XML. Grab downloads image bytes
 * on its own, and the FTP helpers list, download and delete files with the same login.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{

    /// <summary>
    /// After construction, all methods only read the one credential and none of them change it.
    /// </summary>
    public class BusinessLogic
    {
        /// <summary>
        /// Supplies the scheme, address, port and login for every URL and request. If it is null,
        /// the first call throws.
        /// </summary>
        private DreamBoxCredential _dreamBox;

        public BusinessLogic()
        {
            _dreamBox = new DreamBoxCredential();
        }

        /// <summary>
        /// The credential object is kept, not copied, so later changes to it alter the URLs of
        /// later calls.
        /// </summary>
        public BusinessLogic(DreamBoxCredential credential)
        {
            _dreamBox = credential;
        }

        public BusinessLogic(string dreamBoxIp, int dreamboxPort, string login, string password, string scheme = "")
        {
            _dreamBox = new DreamBoxCredential();
            _dreamBox.IPAddress = dreamBoxIp;

            // A port of zero or less keeps the default port 80.
            if (dreamboxPort > 0)
            {
                _dreamBox.Port = dreamboxPort;
            }

            _dreamBox.Login = login;
            _dreamBox.Password = password;

            // Any scheme other than http or https, compared without regard to case, is ignored and
            // "http" stays. An accepted value is stored in the case given, for example "HTTPS".
            if (!string.IsNullOrEmpty(scheme))
            {
                if (scheme.Equals("http", StringComparison.OrdinalIgnoreCase) || scheme.Equals("https", StringComparison.OrdinalIgnoreCase))
                {
                    _dreamBox.Scheme = scheme;
                }
            }
        }

        private T ExecuteXmlSerializer<T>(string xml, string url)
        {
            object result = Activator.CreateInstance(typeof (T));
            string error = "";

            if (!xml.StartsWith("Error"))
            {
                try
                {
                    var xmlSerializer = new XmlSerializer(typeof(T));

                    // GetPage has already decoded the reply as UTF-8, so the text is turned back
                    // into UTF-8 bytes for the stream-based serializer.
                    using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                    {
                        result = (T) xmlSerializer.Deserialize(stream);
                    }
                }
                catch (Exception ex)
                {
                    error = string.Format("Error: {0} - {1}", ex.Message, url);
                }
            }
            else
            {
                error = string.Format("Error: {0} - {1}", xml, url);
            }

            if (!string.IsNullOrEmpty(error))
            {
                // Reflection looks up Error by name, so a T without that property throws here.
                result.GetType().GetProperty("Error").SetValue(result, error);
            }
            return (T) result;
        }

        public async Task<Abouts> About()
        {
            string url = string.Format("{0}://{1}:{2}/web/about", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<Abouts>(rx, url);
        }

        /// <summary>
        /// A null or empty reference requests the plain ".../web/getservices". Otherwise "?sRef="
        /// plus the reference, inserted as given without URL encoding, selects the list under that
        /// reference.
        /// </summary>
        public async Task<ServiceList> GetServiceList(string reference = null)
        {
            string url = String.Format("{0}://{1}:{2}/web/getservices{3}", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port,
                !string.IsNullOrEmpty(reference) ? "?sRef=" + reference : "");

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<ServiceList>(rx, url);
        }

        /// <summary>
        /// Uses the same URL pattern as GetServiceList, so a null or empty reference leaves out the
        /// sRef query.
        /// </summary>
        public async Task<EventList> GetEventList(string reference)
        {
            string url = String.Format("{0}://{1}:{2}/web/epgservice{3}", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port,
                !string.IsNullOrEmpty(reference) ? "?sRef=" + reference : "");

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<EventList>(rx, url);
        }

        public async Task<EventList> GetEventListNow(string reference)
        {
            string url = String.Format("{0}://{1}:{2}/web/epgservicenow{3}", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port,
                !string.IsNullOrEmpty(reference) ? "?sRef=" + reference : "");

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<EventList>(rx, url);
        }

        public async Task<EventList> GetEventListNext(string reference)
        {
            string url = String.Format("{0}://{1}:{2}/web/epgservicenext{3}", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port,
                !string.IsNullOrEmpty(reference) ? "?sRef=" + reference : "");

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<EventList>(rx, url);
        }

        /// <summary>
        /// The search text is URL-encoded, so characters such as '&amp;' or '#' are searched for.
        /// </summary>
        public async Task<EventList> Search(string searchInTitle)
        {
            string url = string.Format("{0}://{1}:{2}/web/epgsearch?search={3}", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port, WebUtility.UrlEncode(searchInTitle));

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<EventList>(rx, url);
        }

        public async Task<TimerList> GetTimerList()
        {
            string url = String.Format("{0}://{1}:{2}/web/timerlist", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<TimerList>(rx, url);
        }

        /// <summary>
        /// Widens the event's time window before delegating. Start and Duration are converted to
        /// whole numbers and the margins are multiplied by 60, so the values are treated as
        /// seconds. For example, Start 1000000000, Duration 3600, 5 minutes before and 10 after
        /// give begin 999999700 and end 1000004200. The event's Id is sent as eit. A value that
        /// cannot be converted throws here instead of producing an Error result.
        /// </summary>
        public async Task<SimpleXmlResult> AddTimer(Event ev, int addMinutesBefore = 0, int addMinutesAfter = 0)
        {
            var res = await AddTimer(ev.ServiceReference, (Convert.ToInt64(ev.Start) - addMinutesBefore*60).ToString(),
                (Convert.ToInt64(ev.Start) + Convert.ToInt32(ev.Duration) + addMinutesAfter*60), ev.Title, ev.Id,
                ev.Description);

            return res;
        }

        public async Task<SimpleXmlResult> AddTimer(string reference, string begin, long end, string name,
            string eventId,
            string description = null)
        {
            // The name and description are URL-encoded. A null description leaves "description=" empty.
            string url = String.Format("{0}://{1}:{2}/web/timeradd?sRef={3}&begin={4}&end={5}&name={6}&eit={7}&description={8}",
                _dreamBox.Scheme, _dreamBox.IPAddress, _dreamBox.Port, reference, begin, end, WebUtility.UrlEncode(name), eventId,
                WebUtility.UrlEncode(description));

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<SimpleXmlResult>(rx, url);
        }

        /// <summary>
        /// The timer is identified by reference, begin and end, each passed into the query
        /// unchanged.
        /// </summary>
        public async Task<SimpleXmlResult> DeleteTimer(string reference, string begin, string end)
        {
            string url = String.Format("{0}://{1}:{2}/web/timerdelete?sRef={3}&begin={4}&end={5}",
                _dreamBox.Scheme, _dreamBox.IPAddress, _dreamBox.Port, reference, begin, end);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<SimpleXmlResult>(rx, url);
        }

        /// <summary>
        /// The message type is sent as its numeric enum value, and timeout is sent as given.
        /// </summary>
        public async Task<SimpleXmlResult> SendMessage(string message, EnumMessageType type, int timeout)
        {
            string url = String.Format("{0}://{1}:{2}/web/message?text={3}&type={4}&timeout={5}",
                _dreamBox.Scheme, _dreamBox.IPAddress, _dreamBox.Port, WebUtility.UrlEncode(message), (int) type, timeout);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<SimpleXmlResult>(rx, url);
        }

        /// <summary>
        /// The key is sent as its numeric enum value, and the reply is parsed as RemoteControl.
        /// </summary>
        public async Task<RemoteControl> SendCommand(EnumCommandKeys key)
        {
            string url = String.Format("{0}://{1}:{2}/web/remotecontrol?command={3}",
                _dreamBox.Scheme, _dreamBox.IPAddress, _dreamBox.Port, (int) key);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<RemoteControl>(rx, url);
        }

        /// <summary>
        /// Tries two URL forms to get a screenshot of the given width. The first names the mode in
        /// lower case ("&amp;mode=osd"), with an empty mode= for the zero value. If that fails for
        /// any reason, including a reply that is not an image, the second form uses "&amp;o=" for
        /// Osd, "&amp;v=" for other non-zero modes, and nothing for zero. If both fail, the error
        /// is logged and null is returned. Unlike GetPage, credentials are always attached here,
        /// even empty ones.
        /// </summary>
        public async Task<Image> Grab(int width = 320, ImageFormat format = ImageFormat.Png,
            ImageMode mode = ImageMode.All)
        {
            Image img = null;
            string url = string.Format("{0}://{1}:{2}/grab?r={3}&format={4}&mode={5}", _dreamBox.Scheme, _dreamBox.IPAddress, _dreamBox.Port, width, format.ToString(), (int)mode == 0 ? "" : mode.ToString().ToLower());
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    webClient.Credentials = new NetworkCredential(_dreamBox.Login, _dreamBox.Password);
                    var bytes = await webClient.DownloadDataTaskAsync(url);
                    // Bitmap keeps reading its source stream, so the MemoryStream stays open as
                    // long as the returned image.
                    img = new Bitmap(new MemoryStream(bytes));
                }
            }
            catch 
            {
                try
                {
                    url = string.Format("{0}://{1}:{2}/grab?r={3}&format={4}{5}", _dreamBox.Scheme, _dreamBox.IPAddress,
                        _dreamBox.Port, width, format.ToString(), (int) mode == 0 ? "" : mode == ImageMode.Osd ? "&o=" : "&v=");
                    using (WebClient webClient = new WebClient())
                    {
                        webClient.Credentials = new NetworkCredential(_dreamBox.Login, _dreamBox.Password);
                        // The fallback downloads synchronously, so it blocks the calling thread
                        // until the reply arrives.
                        img = new Bitmap(new MemoryStream(webClient.DownloadData(url)));
                    }
                }
                catch (Exception ex)
                {
                    _log.Debug("Error: " + ex.Message + " - url: " + url);
                }
            }
            return img;
        }

        public async Task<ServiceList> GetSubServiceList()
        {
            string url = String.Format("{0}://{1}:{2}/web/subservices", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<ServiceList>(rx, url);
        }

        public async Task<MovieList> GetMovieList()
        {
            string url = String.Format("{0}://{1}:{2}/web/movielist", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<MovieList>(rx, url);
        }

        public async Task<AudioTrackList> GetCurrentAudioTracks()
        {
            string url = String.Format("{0}://{1}:{2}/web/getaudiotracks", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<AudioTrackList>(rx, url);
        }

        public async Task<Locations> GetCurrentLocation()
        {
            string url = String.Format("{0}://{1}:{2}/web/getcurrlocation", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<Locations>(rx, url);
        }

        public async Task<Tags> GetTags()
        {
            string url = String.Format("{0}://{1}:{2}/web/gettags", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<Tags>(rx, url);
        }

        public async Task<DeviceInfo> GetDeviceInfo()
        {
            string url = String.Format("{0}://{1}:{2}/web/deviceinfo", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<DeviceInfo>(rx, url);
        }

        public async Task<SimpleXmlResult> DeleteMovie(string reference)
        {
            string url = String.Format("{0}://{1}:{2}/web/moviedelete?sRef={3}",
                _dreamBox.Scheme, _dreamBox.IPAddress, _dreamBox.Port, reference);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<SimpleXmlResult>(rx, url);
        }

        public async Task<SettingList> Settings()
        {
            string url = String.Format("{0}://{1}:{2}/web/settings", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<SettingList>(rx, url);
        }

        public async Task<WebIfExternal> GetExternals()
        {
            string url = String.Format("{0}://{1}:{2}/web/external", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<WebIfExternal>(rx, url);
        }

        public async Task<CurrentService> GetCurrent()
        {
            string url = String.Format("{0}://{1}:{2}/web/getcurrent", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<CurrentService>(rx, url);
        }

        public async Task<SimpleXmlResult> Zap(string reference)
        {
            string url = String.Format("{0}://{1}:{2}/web/zap?sRef={3}",
                _dreamBox.Scheme, _dreamBox.IPAddress, _dreamBox.Port, reference);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<SimpleXmlResult>(rx, url);
        }

        /// <summary>
        /// Reads the root element e2currenttime directly instead of deserializing. If the root has
        /// another name, Time stays unset and no Error is recorded. An "Error" reply keeps its own
        /// prefix, with " - " and the URL appended.
        /// </summary>
        public async Task<CurrentTime> GetCurrentTime()
        {
            CurrentTime result = new CurrentTime();
            string url = String.Format("{0}://{1}:{2}/web/currenttime", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            if (!rx.StartsWith("Error"))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(rx);

                    var timeNode = doc.SelectSingleNode(@"e2currenttime");
                    if (timeNode != null)
                    {
                        result.Time = timeNode.InnerText;
                    }
                }
                catch (Exception ex)
                {
                    // A fresh instance ensures the result carries only the error text.
                    result = new CurrentTime();
                    result.Error = "Error: " + ex.Message + " - " + url;
                }
            }
            else
            {
                result = new CurrentTime();
                result.Error = rx + " - " + url;
            }
            return result;
        }

        /// <summary>
        /// Returns plain text instead of an object: the e2result text on success, an empty string
        /// when the root element is not e2result, or a message starting with "Error" on failure.
        /// Callers tell these apart by testing the prefix.
        /// </summary>
        public async Task<string> SetAudioTrack(int trackNumber)
        {
            string result = "";
            string url = String.Format("{0}://{1}:{2}/web/selectaudiotrack?id={3}", _dreamBox.Scheme,
                _dreamBox.IPAddress,
                _dreamBox.Port, trackNumber);

            var rx = await GetPage(url);

            if (!rx.StartsWith("Error"))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(rx);

                    var resultValueNode = doc.SelectSingleNode(@"e2result");
                    if (resultValueNode != null)
                    {
                        result = resultValueNode.InnerText;
                    }
                }
                catch (Exception ex)
                {
                    result = "Error: " + ex.Message + " - " + url;
                }
            }
            else
            {
                result = rx + " - " + url;
            }
            return result;
        }

        /// <summary>
        /// Returns the reply body trimmed, without XML parsing. An empty body gives "".
        /// </summary>
        public async Task<string> GetPid()
        {
            string result = "";
            string url = String.Format("{0}://{1}:{2}/web/getpid", _dreamBox.Scheme, _dreamBox.IPAddress, _dreamBox.Port);

            var rx = await GetPage(url);

            if (!rx.StartsWith("Error"))
            {
                try
                {
                    result = rx.Trim();
                }
                catch (Exception ex)
                {
                    result = "Error: " + ex.Message + " - " + url;
                }
            }
            else
            {
                result = rx + " - " + url;
            }
            return result;
        }

        /// <summary>
        /// The volume text is inserted into the query as given, without encoding.
        /// </summary>
        public async Task<Volume> SetVolume(string volume)
        {
            string url = String.Format("{0}://{1}:{2}/web/vol?set={3}", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port, volume);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<Volume>(rx, url);
        }

        public async Task<Signal> GetSignal()
        {
            string url = String.Format("{0}://{1}:{2}/web/signal", _dreamBox.Scheme, _dreamBox.IPAddress,
                _dreamBox.Port);

            var rx = await GetPage(url);

            return ExecuteXmlSerializer<Signal>(rx, url);
        }

        /// <summary>
        /// The requested state is sent as its numeric enum value.
        /// </summary>
        public async Task<PowerState> SetPowerState(EnumPowerState state)
        {
            string url = string.Format("{0}://{1}:{2}/web/powerstate?newstate={3}", _dreamBox.Scheme,
                _dreamBox.IPAddress,
                _dreamBox.Port,
                (int) state);
            var rx = await GetPage(url);

            return ExecuteXmlSerializer<PowerState>(rx, url);
        }

        /// <summary>
        /// Fetches a URL as text and does not throw: failures become text starting with "Error : ",
        /// and an empty url returns "". Credentials are attached only when both login and password
        /// are non-empty. The wait for the response is bounded by WithTimeout at 10 seconds. If
        /// that runs out, the reply is "Dreambox is busy...", which lacks the Error prefix, so XML
        /// callers fail in the parser and report that failure instead. The body is read as UTF-8
        /// and stripped of characters XML forbids.
        /// </summary>
        public async Task<string> GetPage(string url)
        {
            string response = "";
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest) HttpWebRequest.Create(url);

                    if (!string.IsNullOrEmpty(_dreamBox.Login) && !string.IsNullOrEmpty(_dreamBox.Password))
                    {
                        request.Credentials =
                            new NetworkCredential(_dreamBox.Login, _dreamBox.Password);
                    }
                    request.Timeout = 9000;
                    // The 10000 ms limit applies on top of the 9000 ms request Timeout. The
                    // as-cast also yields null when the response is not an HttpWebResponse, which
                    // takes the busy branch.
                    using (var asyncResult = await request.GetResponseAsync().WithTimeout(10000) as HttpWebResponse)
                    {
                        if (asyncResult != null)
                        {
                            using (Stream stream = asyncResult.GetResponseStream())
                            {
                                using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                                {
                                    response = sr.ReadToEnd();
                                    response = StripNonValidXmlCharacters(response);
                                }
                            }
                        }
                        else
                        {
                            response = "Dreambox is busy...";
                        }
                    }
                }
                catch (WebException eb)
                {
                    response = "Error : " + eb.Message;
                    if (eb.InnerException != null)
                    {
                        response += " - " + eb.InnerException.Message;
                    }
                    _log.Trace(eb, response);
                }
                catch (Exception ex)
                {
                    response = "Error : " + ex.Message;
                    if (ex.InnerException != null)
                    {
                        response += " - " + ex.InnerException.Message;
                    }
                    _log.Trace(ex, response);
                }
            }
            return response;
        }

        public static string StripNonValidXmlCharacters(string s)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(s))
            {
                // The output can never be longer than the input, so both the capacity and the
                // maximum capacity are set to the input length.
                sb = new StringBuilder((s.Length), (s.Length));

                char ch;
                // if string is null or empty return it
                if (string.IsNullOrEmpty(s))
                {
                    return string.Empty;
                }

                for (int i = 0; i < s.Length; i++)
                {
                    ch = s[i];
                    // remove any characters outside the valid UTF-8 range as well as all control characters
                    // except tabs and new lines
                    // characters above 0xFFFF come as a surrogate pair, kept whole
                    if ((ch == 0x9 /*== '\t'*/ || ch == 0xA /*== '\n'*/ || ch == 0xD /*== '\r'*/ || (ch >= 0x20 && ch <= 0xD7FF) || (ch >= 0xE000 && ch <= 0xFFFD) || char.IsSurrogatePair(s, i) || (i > 0 && char.IsSurrogatePair(s, i - 1))))
                    {
                        sb.Append(ch);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// One static NLog logger serves the class: GetPage traces its failures, and Grab and the
        /// FTP helpers log at Debug or Info.
        /// </summary>
        private static NLog.Logger _log = LogManager.GetCurrentClassLogger();

        #region FTP test

        /// <summary>
        /// Lists /etc/enigma2/ on the box over FTP and downloads each listed file into the local
        /// data directory.
        /// </summary>
        private void ConnectFtp()
        {
            var files = GetListFilesByFtp("ftp://" + _dreamBox.IPAddress + "/etc/enigma2/");
            if (files != null)
            {
                foreach (var file in files)
                {
                    DownloadFileByFtp("ftp://" + _dreamBox.IPAddress + "/etc/enigma2/", file);
                }
            }
        }


        /// <summary>
        /// Saves address plus fileName into the data folder under the current directory. The folder
        /// must already exist; otherwise File.Create throws and, like any download error, the
        /// failure is only logged.
        /// </summary>
        public void DownloadFileByFtp(string address, string fileName)
        {
            var path = Path.Combine(Environment.CurrentDirectory, "data");
            WebClient request = new WebClient();
            request.Credentials = new NetworkCredential(_dreamBox.Login, _dreamBox.Password);

            try
            {
                // The base path gets exactly one trailing separator so that a sibling folder such
                // as "data2" cannot pass the prefix test. A fileName like "../x" resolves outside
                // data and is refused.
                var basePath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                var targetPath = Path.GetFullPath(Path.Combine(basePath, fileName));
                if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                {
                    _log.Debug(string.Format("ERROR: invalid file name: {0}", fileName));
                    return;
                }
                byte[] fileData = request.DownloadData(address + fileName);
                FileStream file = File.Create(targetPath);
                file.Write(fileData, 0, fileData.Length);
                file.Close();
                _log.Info(string.Format("File downloaded: {0}", fileName));
            }
            catch (Exception ex)
            {
                _log.Debug(string.Format("ERROR: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Requests a directory listing and splits it on CR and LF, dropping blank entries. Any
        /// failure is logged. A failure before the names are added leaves the list empty; the list
        /// is never null.
        /// </summary>
        public List<string> GetListFilesByFtp(string ftp)
        {
            var files = new List<string>();

            try
            {
                FtpWebRequest request = (FtpWebRequest) WebRequest.Create(ftp);
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                request.Credentials = new NetworkCredential(_dreamBox.Login, _dreamBox.Password);
                FtpWebResponse response = (FtpWebResponse) request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.Default);
                var fileList = reader.ReadToEnd().Split(new[] { '\r', '\n' },
                    StringSplitOptions.RemoveEmptyEntries);
                files.AddRange(fileList);
                reader.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                _log.Debug("ERROR: " + ex.Message);
            }
            return files;
        }

        /// <summary>
        /// Maps a local-style path to the remote directory by removing its root and turning
        /// backslashes into slashes. Example: "C:\media\hdd\a.ts" (or "/media/hdd/a.ts") becomes
        /// directory "media/hdd/" and name "a.ts".
        /// </summary>
        public bool DeleteFileByFtp(string fileName)
        {
            bool result = false;
            var path = "";
            FileInfo fi = new FileInfo(fileName);
            if (fi.DirectoryName != null && fi.Directory != null)
            {
                path = fi.DirectoryName.Substring(fi.Directory.Root.Name.Length).Replace(@"\", "/") + "/";
            }
            fileName = fi.Name;

            var files = GetListFilesByFtp(string.Format("ftp://{0}/{1}", _dreamBox.IPAddress, path));
            foreach (var file in files.FindAll(f1 => f1.Contains(fileName)))
            {
                // Listed entries may include a directory part; FileInfo keeps only the last
                // segment for the delete URL.
                fi = new FileInfo(file);
                FtpWebRequest request =
                    (FtpWebRequest) WebRequest.Create(string.Format("ftp://{0}/{1}{2}", _dreamBox.IPAddress, path,
                        fi.Name));
                request.Credentials = new NetworkCredential(_dreamBox.Login, _dreamBox.Password);
                request.Method = WebRequestMethods.Ftp.DeleteFile;
                FtpWebResponse response = (FtpWebResponse) request.GetResponse();
                _log.Info(response.StatusDescription.Replace("\r", "").Replace("\n", "") + " - " + fi.Name);
                result = true;
                response.Close();
            }
            return result;
        }

        #endregion
    }

    public static class SOExtensions
    {
        /// <summary>
        /// Waits on a pool thread for up to duration milliseconds. If the task does not finish in
        /// time, it returns default(T) and leaves the original task running; a result that comes
        /// later is disposed, as nobody reads it. A faulted task rethrows as an AggregateException
        /// from Result.
        /// </summary>
        public static Task<T> WithTimeout<T>(this Task<T> task, int duration)
        {
            return Task.Factory.StartNew(() =>
            {
                if (task.Wait(duration))
                {
                    return task.Result;
                }
                // Only a successful late completion is handled, so reading late.Result here cannot
                // throw.
                task.ContinueWith(late => (late.Result as IDisposable)?.Dispose(), TaskContinuationOptions.OnlyOnRanToCompletion);
                return default(T);
            });
        }
    }
}
