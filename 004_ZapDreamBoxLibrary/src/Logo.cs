/*
 * Logo pairs an image with its names and an image-list index, and Logos finds a logo from a
 * channel name.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZapDreamBox;

namespace ZapDreamBoxLibrary
{
    public class Logo
    {
        public Logo(Image image, string name, string fullName, int index)
        {
            Name = name;
            Image = image;
            FullName = fullName;
            ImageIndex = index;
        }

        public string Name { get; set; }
        public string FullName { get; set; }
        public Image Image { get; set; }
        public int ImageIndex { get; set; }
    }

    public class Logos : List<Logo>
    {
        /// <summary>
        /// The lookup key is normalized with Common.GetLogoChannel, but stored names are compared
        /// as they are, ignoring case. The first match wins, and null is returned when nothing
        /// matches.
        /// </summary>
        public Logo this[string name] => this.FirstOrDefault(l => l.Name.Equals(Common.GetLogoChannel(name), System.StringComparison.OrdinalIgnoreCase));
    }
}
