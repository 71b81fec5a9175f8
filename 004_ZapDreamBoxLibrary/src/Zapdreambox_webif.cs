/*
 * These classes are XmlSerializer targets for the box's web interface replies: the about reply
 * under the e2abouts root and the audio track list under the e2audiotracklist root. Element names
 * come from the XmlElement attributes, so renaming a property does not change the XML it maps to.
 * Abouts and AudioTrackList also carry an Error string, and IsError reports whether it is set.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.Serializable]
    [XmlRoot("e2abouts")]
    public class Abouts
    {
        [XmlElement("e2about")]
        public About About { get; set; }
        /// <summary>
        /// True only when Error is a non-empty string. Null and "" both count as no error. It has
        /// no setter, so XmlSerializer does not write it.
        /// </summary>
        public bool IsError
        {
            get
            {
                if (!string.IsNullOrEmpty(Error))
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Error has no XmlElement attribute, so XmlSerializer maps it to an element named Error.
        /// </summary>
        public  string Error { get; set; }
    }

    /// <summary>
    /// Every value, including widths, heights and PIDs, is kept as raw text, so callers must parse
    /// any number they need.
    /// </summary>
    [System.Serializable]
    public class About
    {
        [XmlElement("e2enigmaversion")]
        public string EnigmaVersion { get; set; }
        [XmlElement("e2imageversion")]
        public string ImageVersion { get; set; }
        [XmlElement("e2webifversion")]
        public string WebIfVersion { get; set; }
        [XmlElement("e2fpversion")]
        public string FpVersion { get; set; }
        [XmlElement("e2model")]
        public string Model { get; set; }
        [XmlElement("e2lanmac")]
        public string LanMac { get; set; }
        [XmlElement("e2landhcp")]
        public string LanDhcp { get; set; }
        [XmlElement("e2lanip")]
        public string LanIp { get; set; }
        [XmlElement("e2lanmask")]
        public string LanMask { get; set; }
        [XmlElement("e2langw")]
        public string LanGw { get; set; }
        /// <summary>
        /// A nested element deserialized into e2hddinfo, which has its own unprefixed child names:
        /// model, capacity and free.
        /// </summary>
        [XmlElement("e2hddinfo")]
        public e2hddinfo HddInfo { get; set; }
        /// <summary>
        /// Holds a single e2nim, so this mapping keeps one tuner entry.
        /// </summary>
        [XmlElement("e2tunerinfo")]
        public e2tunerinfo TunerInfo { get; set; }
        [XmlElement("e2servicename")]
        public string ServiceName { get; set; }
        [XmlElement("e2servicenamespace")]
        public string ServiceNameSpace { get; set; }
        [XmlElement("e2serviceaspect")]
        public string ServiceAspect { get; set; }
        [XmlElement("e2serviceprovider")]
        public string ServiceProvider { get; set; }
        [XmlElement("e2videowidth")]
        public string VideoWidth { get; set; }
        [XmlElement("e2videoheight")]
        public string VideoHeight { get; set; }
        [XmlElement("e2servicevideosize")]
        public string ServiceVideoSize { get; set; }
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

    [System.Serializable]
    public class e2hddinfo
    {
        [XmlElement("model")]
        public string Model { get; set; }
        [XmlElement("capacity")]
        public string Capacity { get; set; }
        [XmlElement("free")]
        public string Free { get; set; }
    }

    [System.Serializable]
    public class e2tunerinfo
    {
        [XmlElement("e2nim")]
        public e2nim Nim { get; set; }
    }

    [System.Serializable]
    public class e2nim
    {
        [XmlElement("e2name")]
        public string Name { get; set; }
        [XmlElement("e2type")]
        public string Type { get; set; }
    }

    [System.Serializable]
    [XmlRoot("e2audiotracklist")]
    public class AudioTrackList
    {
        /// <summary>
        /// Each e2audiotrack element becomes one entry in this list, in document order.
        /// </summary>
        [XmlElement("e2audiotrack")]
        public List<AudioTrack> AudioTracks { get; set; }

        public string Error { get; set; }
        public bool IsError
        {
            get
            {
                if (!string.IsNullOrEmpty(Error))
                    return true;
                else
                    return false;
            }
        }

    }

    [System.Serializable]
    public class AudioTrack
    {
        [XmlElement("e2audiotrackdescription")]
        public string Description { get; set; }
        [XmlElement("e2audiotrackid")]
        public string Id { get; set; }
        [XmlElement("e2audiotrackpid")]
        public string Pid { get; set; }
        /// <summary>
        /// Active is kept as the raw element text, not as a bool.
        /// </summary>
        [XmlElement("e2audiotrackactive")]
        public string Active { get; set; }
    }
}
