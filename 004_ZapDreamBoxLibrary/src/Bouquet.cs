/*
 * Bouquet holds one bouquet's reference and name, and Bouquets is a named list of them.
 */
using ZapDreamBox;

namespace ZapDreamBoxLibrary
{
    public class Bouquet
    {
        public string Reference { get; set; }
        public string Name { get; set; }
    }

    public class Bouquets : System.Collections.Generic.List<Bouquet> { }
}
