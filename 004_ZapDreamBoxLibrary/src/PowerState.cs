/*
 * Maps an e2powerstate reply whose single e2instandby value stays text, not a bool; IsError is
 * true only when Error, which has no XML attribute, holds text.
 */
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2powerstate")]
    public class PowerState
    {

        [System.Xml.Serialization.XmlElementAttribute("e2instandby")]
        public string InstandBy { get; set; }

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
