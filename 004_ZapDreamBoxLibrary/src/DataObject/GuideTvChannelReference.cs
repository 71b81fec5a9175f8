/*
 * Holds one tvChannel and one Service side by side, with no logic.
 */
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary.DataObject
{
    public class GuideTvChannelReference
    {
        public tvChannel XmlTvChannel { get; set; }
        public Service Service { get; set; }
    }
}
