/*
 * Maps an e2currenttimes root with one e2currenttime text element; Error has no XML attribute, and
 * IsError is true only when Error holds text.
 */
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2currenttimes")]
    public class CurrentTime
    {
        [System.Xml.Serialization.XmlElementAttribute("e2currenttime")]
        public string Time { get; set; }

        public string Error { get; set; }

        public bool IsError
        {
            get
            {
                if (!string.IsNullOrEmpty(Error))
                    return true;

                return false;
            }
        }
    }

}
