/*
 * Maps an e2tags XML document: each e2tag element under the root becomes one Tag. That Tag's Name
 * is read from an e2tag element nested inside it, not from the outer element's own text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2tags")]
    public class Tags
    {

        [System.Xml.Serialization.XmlElementAttribute("e2tag")]
        public List<Tag> TagList { get; set; }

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

    [System.SerializableAttribute()]
    public class Tag
    {
        [System.Xml.Serialization.XmlElementAttribute("e2tag")]
        public string Name { get; set; }
    }
}
