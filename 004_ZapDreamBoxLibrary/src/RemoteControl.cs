/*
 * Maps the e2remotecontrol reply: e2result and e2resulttext stay plain strings with no conversion,
 * while Error has no XML attribute and IsError is true only when Error holds text.
 */
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2remotecontrol")]
    public class RemoteControl {
        
        [System.Xml.Serialization.XmlElementAttribute("e2result")]
        public string Result {get;set;}
        
        [System.Xml.Serialization.XmlElementAttribute("e2resulttext")]
        public string ResultText {get;set;}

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
