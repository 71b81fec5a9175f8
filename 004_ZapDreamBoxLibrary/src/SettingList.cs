/*
 * Maps an e2settings XML document to a list of Setting name and value pairs, where each e2setting
 * element becomes one entry. Both parts stay text, so nothing here converts numbers or flags, and
 * IsError is true only when Error holds text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2settings")]
    public class SettingList
    {
        [System.Xml.Serialization.XmlElementAttribute("e2setting")]
        public List<Setting> Settings { get; set; }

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
    public class Setting
    {
        [System.Xml.Serialization.XmlElementAttribute("e2settingname")]
        public string SettingName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2settingvalue")]
        public string SettingValue { get; set; }
    }
}
