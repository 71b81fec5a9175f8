/*
 * Maps an e2locations reply to its single e2location text. Error holds failure text set by
 * ExecuteXmlSerializer, and IsError is true whenever Error is non-empty.
 */
using System;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [Serializable]
    [XmlRoot("e2locations")]
    public class Locations
    {
        [XmlElement("e2location")]
        public string Location { get; set; }

        public string Error { get; set; }
        public bool IsError
        {
            get
            {
                if (!String.IsNullOrEmpty(Error))
                {
                    return true;
                }
                return false;
            }
        }
    }
}
