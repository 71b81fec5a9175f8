/*
 * Maps the e2currentserviceinformation reply to the current service details and its event lists.
 * ExecuteXmlSerializer fills Error when the request or the parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [Serializable]
    [XmlRoot("e2currentserviceinformation")]
    public class CurrentService
    {
        [XmlElement("e2service")]
        public ServiceInfo ServiceInfo { get; set; }

        /// <summary>
        /// XmlElement on a list maps each repeated e2eventlist element found directly under the
        /// root, with no wrapping element.
        /// </summary>
        [XmlElement("e2eventlist")]
        public List<EventList> EventLists { get; set; }

        /// <summary>
        /// IsError has no setter, so XmlSerializer skips it. It is true exactly when Error is
        /// non-empty.
        /// </summary>
        public bool IsError
        {
            get
            {
                if (!string.IsNullOrEmpty(Error))
                {
                    return true;
                }
                return false;
            }
        }
        public string Error { get; set; }
    }

    /// <summary>
    /// Every property is a string, so numeric values such as video sizes and PIDs are kept as text
    /// and cannot fail to parse.
    /// </summary>
    [Serializable]
    public class ServiceInfo
    {
        [XmlElement("e2servicereference")]
        public string ServiceReference { get; set; }

        [XmlElement("e2servicename")]
        public string ServiceName { get; set; }

        [XmlElement("e2providername")]
        public string ServiceProvider { get; set; }

        [XmlElement("e2videowidth")]
        public string VideoWidth { get; set; }

        [XmlElement("e2videoheight")]
        public string VideoHeight { get; set; }

        [XmlElement("e2servicevideosize")]
        public string ServiceVideoSize { get; set; }

        [XmlElement("e2iswidescreen")]
        public string IsWideScreen { get; set; }

        [XmlElement("e2apid")]
        public string Apid { get; set; }

        [XmlElement("e2vpid")]
        public string Vpid { get; set; }

        [XmlElement("e2pcrpid")]
        public string Pcrpid { get; set; }

        [XmlElement("e2pmtpid")]
        public string Pmtpid { get; set; }

        [XmlElement("e2txtpid")]
        public string Txtpid { get; set; }

        [XmlElement("e2tsid")]
        public string Tsid { get; set; }

        [XmlElement("e2onid")]
        public string Onid { get; set; }

        [XmlElement("e2sid")]
        public string Sid { get; set; }
    }
}
