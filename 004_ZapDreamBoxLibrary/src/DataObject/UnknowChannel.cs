/*
 * Holds two channel names as plain strings, with no logic.
 */
namespace ZapDreamBoxLibrary.DataObject
{
    public class UnknowChannel
    {
        public string DreamBoxChannel { get; set; }
        public string XmlTvChannel { get; set; }
    }
}
