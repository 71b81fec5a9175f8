/*
 * Holds one tvProgramme and one GuideTvChannelReference together, with no logic.
 */
namespace ZapDreamBoxLibrary.DataObject
{
    public class MyChannelMergeXmlTv
    {
        public tvProgramme XmlTvProgramme { get; set; }
        public GuideTvChannelReference DreamBoxChannel { get; set; }
    }
}
