/*
 * Maps the e2deviceinfo XML document onto classes for XmlSerializer. The root holds version
 * strings and the device name, lists of FrontEnd and Hdd entries, and a single Network that in
 * turn lists Interface entries. Every value, sizes and addresses included, stays the text that was
 * sent, so nothing here parses or checks it. Error and IsError sit beside the mapped data, and
 * IsError is get-only, so the serializer skips it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2deviceinfo")]
    public class DeviceInfo
    {
        [System.Xml.Serialization.XmlElementAttribute("e2enigmaversion")]
        public string EnigmaVersion { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2imageversion")]
        public string ImageVersion { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2webifversion")]
        public string WebIfVersion { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2fpversion")]
        public string FpVersion { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2devicename")]
        public string DeviceName { get; set; }

        /// <summary>
        /// An element-attributed list has no wrapper element: each e2frontends element directly
        /// under the root becomes one FrontEnd.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("e2frontends")]
        public List<FrontEnd> FrontEnds { get; set; }

        /// <summary>
        /// One object, not a list; the e2interface elements inside e2network fill its Interfaces.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("e2network")]
        public Network Network { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2hdds")]
        public List<Hdd> Hdds { get; set; }

        /// <summary>
        /// With no XML attribute, XmlSerializer reads and writes this as an element named Error.
        /// </summary>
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
    public class FrontEnd
    {
        [System.Xml.Serialization.XmlElementAttribute("e2name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2model")]
        public string Model { get; set; }
    }

    [System.SerializableAttribute()]
    public class Network
    {
        [System.Xml.Serialization.XmlElementAttribute("e2interface")]
        public List<Interface> Interfaces { get; set; }
    }

    /// <summary>
    /// All six values stay text, so Dhcp is not a bool and Ip is not parsed as an address.
    /// </summary>
    [System.SerializableAttribute()]
    public class Interface
    {
        [System.Xml.Serialization.XmlElementAttribute("e2name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2mac")]
        public string Mac { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2dhcp")]
        public string Dhcp { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2ip")]
        public string Ip { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2gateway")]
        public string Gateway { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2netmask")]
        public string NetMask { get; set; }
    }

    /// <summary>
    /// Capacity and Free are kept as sent and are not converted to numbers here.
    /// </summary>
    [System.SerializableAttribute()]
    public class Hdd
    {
        [System.Xml.Serialization.XmlElementAttribute("e2model")]
        public string Model { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2capacity")]
        public string Capacity { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2free")]
        public string Free { get; set; }
    }
}
