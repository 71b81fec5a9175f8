/*
 * Data holder for one entry: name, value, a Service, a tvChannel and a root flag.
 */
using ZapDreamBoxLibrary;

namespace ZapDreamBox
{
    public class ComboBoxItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public Service Service { get; set; }
        public tvChannel XmlTvChannel { get; set; }
        public bool IsRoot { get; set; }
    }
}
