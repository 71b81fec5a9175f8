/*
 * Maps an e2simplexmlresult reply whose e2state and e2statetext stay raw strings, with no
 * conversion to bool; IsError is true only when the separate Error property holds text.
 */
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2simplexmlresult")]
    public class SimpleXmlResult {
        
        [System.Xml.Serialization.XmlElementAttribute("e2state")]
        public string State {get; set;}
        
        [System.Xml.Serialization.XmlElementAttribute("e2statetext")]
        public string StateText {get; set;}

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
