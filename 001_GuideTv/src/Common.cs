using System;
using System.Text;
using System.IO;
using System.Net;
using System.Threading;

namespace GuideTv
{
    /// <summary>
    /// HTTP download helpers and string utilities shared by the guide loader.
    /// </summary>
    public class Common
    {
        #region Declarations
        /// <summary>
        /// Static, and reset by a page that is read whole; once five failures in a row have built
        /// up, later failures are no longer retried.
        /// </summary>
        private static Int32 _countRetry = 0; 
        #endregion


        #region Methods
        /// <summary>
        /// Get current page for a web site.
        /// </summary>
        /// <param name="url">The web site URL.</param>
        /// <returns>A whole page.</returns>
        public static String GetPage(String url)
        {
            String result = "";
            if (!url.Equals(""))
            {        
                Boolean retry = false;
                try
                {
                    HttpWebRequest wre = (HttpWebRequest)HttpWebRequest.Create(url);
                    // Time limit of ten seconds per request, in milliseconds.
                    wre.Timeout = 10000;
                    using (HttpWebResponse resp = (HttpWebResponse)wre.GetResponse())
                    {
                        using (Stream strm = resp.GetResponseStream())
                        {
                            Encoding enc = Encoding.UTF8;
                            using (StreamReader rdr = new StreamReader(strm, enc))
                            {
                                result = rdr.ReadToEnd();
                            }
                            _countRetry = 0;
                        }
                    }
                }
                catch (WebException ex)
                {
                    // Errors other than timeouts and unauthorized responses are retried at once
                    // without waiting.
                    if (!(ex.Status.ToString().Equals("Timeout")) && !(ex.Message.IndexOf("Unauthorized") != -1))
                    {
                        _countRetry++;
                        retry = true;
                    }
                    else if (ex.Status.ToString().Equals("Timeout"))
                    {
                        _countRetry++;
                        retry = true;
                        // Waits five seconds before retrying after a timeout, and gives up with an
                        // exception once more than five failures have built up.
                        System.Threading.Thread.Sleep(5000);
                        if (_countRetry > 5)
                        {
                            throw new Exception("Can't receive an answer from source (Timeout)");
                        }
                    }
                    else if (ex.Message.IndexOf("Unauthorized") != -1)
                    {
                        _countRetry++;
                        retry = true;
                        System.Threading.Thread.Sleep(5000);
                        if (_countRetry > 5)
                        {
                            throw new Exception(ex.Message);
                        }
                    }
                    Console.WriteLine(url + " - " + ex.Message);
                }
                catch (Exception ex)
                {
                    // Non-web errors are logged and handed on to the caller, which reports them.
                    Console.WriteLine(url + " - " + ex.Message);
                    throw;
                }
                // Retries by recursing; the shared counter limits the depth.
                if (retry && _countRetry < 5)
                {
                    result = GetPage(url);
                }
            }
            return result;
        }
        /// <summary>
        /// Gets the right part of a string.
        /// </summary>
        public static String Right(string param, int length)
        {
            string result = null;
            // Returns null when the string is shorter than the requested length.
            if (param.Length >= length)
            {
                result = param.Substring(param.Length - length, length);
            }
            return result;
        }
        #endregion
    
    }
}
