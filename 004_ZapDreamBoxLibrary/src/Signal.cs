/*
 * Maps an e2frontendstatus reply to four signal readings kept as raw strings, so nothing here
 * parses or scales them. Each XML name, e2acg included, must match its attribute string exactly
 * for the property to fill, and IsError tests Error for text.
 */
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2frontendstatus")]
    public class Signal
    {
        [System.Xml.Serialization.XmlElementAttribute("e2snrdb")]
        public string SnrDb { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2snr")]
        public string Snr { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2ber")]
        public string Ber { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2acg")]
        public string Acg { get; set; }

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
