/*
 * Maps an e2movielist XML document to Movie objects whose fields stay raw text, and adds two
 * derived views. Size turns the byte count in e2filesize into a KB, MB or GB string, and DateStart
 * turns the epoch seconds in e2time into local time. Both parse on every property read, not at
 * deserialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2movielist")]
    public class MovieList
    {

        [System.Xml.Serialization.XmlElementAttribute("e2movie")]
        public List<Movie> Movies { get; set; }

        public string Error { get; set; }

        public bool IsError
        {
            get
            {
                if (!String.IsNullOrEmpty(Error))
                    return true;

                return false;
            }
        }

    }

    [System.SerializableAttribute()]
    public class Movie
    {
        [System.Xml.Serialization.XmlElementAttribute("e2servicereference")]
        public string ServiceReference { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2title")]
        public string Title { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2description")]
        public string Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2descriptionextended")]
        public string DescriptionExtended { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2servicename")]
        public string ServiceName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2time")]
        public string Time { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2length")]
        public string Length { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2tags")]
        public string Tags { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2filename")]
        public string FileName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2filesize")]
        public string FileSize { get; set; }

        public string Size
        {
            get
            {
                double nbr;
                string unite = "";
                // TryParse uses the current culture; null or unparsable text skips all scaling and
                // returns the fixed "0 KB".
                if (double.TryParse(FileSize, out nbr))
                {
                    // Zero skips every step and leaves unite empty, so the result is 0 formatted
                    // with no unit.
                    if (nbr != 0)
                    {
                        nbr = nbr/1024;
                        unite = " KB";
                    }

                    // Convert.ToInt32 rounds to nearest, so the next unit is chosen once the value
                    // there passes 0.5. For example, 600000 bytes is 585.94 KB, 0.572 rounds to 1,
                    // and Size shows 0.57 MB.
                    if (nbr != 0 && Convert.ToInt32(nbr/1024) != 0)
                    {
                        nbr = nbr/1024;
                        unite = " MB";
                    }

                    // The same rule applies one unit up: 3221225472 bytes goes to 3145728 KB, then
                    // 3072 MB, then 3.00 GB. GB is the largest unit used.
                    if (nbr != 0 && Convert.ToInt32(nbr/1024) != 0)
                    {
                        nbr = nbr/1024;
                        unite = " GB";
                    }

                    // "F" writes fixed-point with the current culture's default number of decimal
                    // digits.
                    return nbr.ToString("F") + unite;
                }

                return "0 KB";
            }
        }

        /// <summary>
        /// Local time of the epoch seconds, as Event.DateStart.
        /// </summary>
        public DateTime DateStart
        {
            get
            {
                var dtDebut = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                return dtDebut.AddSeconds(Convert.ToDouble(Time)).ToLocalTime();
            }
        }
    }
}
