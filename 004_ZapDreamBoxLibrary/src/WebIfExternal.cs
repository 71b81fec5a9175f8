/*
 * Maps an e2webifexternals XML document to a root object holding a list of add-on entries, each
 * with path, name and version kept as text; IsError is true only when Error holds text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2webifexternals")]
    public class WebIfExternal {

        /// <summary>
        /// One e2webifexternal element per add-on.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("e2webifexternal")]
        public List<WebifExternal> WebifExternals { get; set; }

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

    /// <summary>
    /// Entry type whose name differs from the root class WebIfExternal only in letter case, so
    /// check which one a reference means.
    /// </summary>
    [System.SerializableAttribute()]
    public class WebifExternal {
        
        [System.Xml.Serialization.XmlElementAttribute("e2path")]
        public string Path {get; set;}
        
        [System.Xml.Serialization.XmlElementAttribute("e2name")]
        public string Name {get; set;}
        
        [System.Xml.Serialization.XmlElementAttribute("e2externalversion")]
        public string ExternalVersion {get; set;}
    }

}
