/*
 * Maps an e2timerlist XML document to Timer objects whose fields stay the text that was sent, and
 * adds DateStart and DateStop as local times. DateStop is built from TimeBegin plus Duration.
 * Common.Compare instead reads TimeBegin and TimeEnd as whole seconds to test overlap with an
 * event, so the two use different end values. IsError is true only when Error holds text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2timerlist")]
    public class TimerList
    {

        /// <summary>
        /// Each e2timer element directly under the root becomes one Timer; Common.Compare
        /// enumerates this list directly, so it needs a non-null list when a TimerList is passed
        /// there.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("e2timer")]
        public List<Timer> Timers { get; set; }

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

    /// <summary>
    /// Flags such as Disabled, JustPlay and Repeated, as well as states and times, are all strings,
    /// and nothing here converts them.
    /// </summary>
    [System.SerializableAttribute()]
    public class Timer
    {
        [System.Xml.Serialization.XmlElementAttribute("e2servicereference")]
        public string ServiceReference
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("e2servicename")]
        public string ServiceName
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute("e2eit")]
        public string Eit { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2name")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2description")]
        public string Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2descriptionextended")]
        public string DescriptionExtended { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2disabled")]
        public string Disabled { get; set; }

        /// <summary>
        /// Seconds since 1970 as text. Compare and DateStart parse it as a number.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("e2timebegin")]
        public string TimeBegin { get; set; }

        /// <summary>
        /// Seconds since 1970 as text. Common.Compare reads it with Convert.ToInt64, so a fraction
        /// or an empty string throws FormatException there, while null reads as 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("e2timeend")]
        public string TimeEnd { get; set; }

        /// <summary>
        /// Seconds as text; DateStop adds this to DateStart and never looks at TimeEnd.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("e2duration")]
        public string Duration { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2startprepare")]
        public string StartPrepare { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2justplay")]
        public string JustPlay { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2afterevent")]
        public string AfterEvent { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2location")]
        public string Location { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2tags")]
        public string Tags { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2logentries")]
        public string LogEntries { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2filename")]
        public string FileName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2backoff")]
        public string BackOff { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2nextactivation")]
        public string NextActivation { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2firsttryprepare")]
        public string FirstTryPrepare { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2state")]
        public string State { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2repeated")]
        public string Repeated { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2dontsave")]
        public string DontSave { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2cancled")]
        public string Cancled { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2toggledisabled")]
        public string ToggleDisabled { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2toggledisabledimg")]
        public string ToggleDisabledImg { get; set; }

        /// <summary>
        /// Local time of the epoch seconds, as Event.DateStart. Throws if TimeBegin is not numeric.
        /// </summary>
        public DateTime DateStart
        {
            get
            {
                var dtDebut = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                return dtDebut.AddSeconds(Convert.ToDouble(TimeBegin)).ToLocalTime();
            }
        }

        public DateTime DateStop
        {
            get
            {
                // Starts from the local DateStart; TimeBegin "1000" with Duration "1800" stops 30
                // minutes after that start.
                var dtFin = DateStart;
                return dtFin.AddSeconds(Convert.ToDouble(Duration));
            }
        }
    }
}
