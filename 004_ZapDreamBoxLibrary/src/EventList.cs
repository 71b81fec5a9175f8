/*
 * Maps an e2eventlist XML document to a list of Event objects and adds two computed times. Start
 * and Duration arrive as text holding seconds. DateStart reads Start from the 1970 epoch into
 * local time, and DateStop adds Duration to that, so both throw FormatException when the text is
 * not numeric. IsZapGuideTv, Star and Url have no XML attribute and map to elements under their
 * own names.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2eventlist")]
    public class EventList
    {

        [System.Xml.Serialization.XmlElementAttribute("e2event")]
        public List<Event> Events { get; set; }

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
    public class Event
    {
        /// <summary>
        /// Every e2 field stays raw text; only DateStart and DateStop parse anything.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("e2eventid")]
        public string Id { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2eventstart")]
        public string Start { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2eventduration")]
        public string Duration { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2eventremaining")]
        public string Remaining { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2eventcurrenttime")]
        public string CurrentTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2eventtitle")]
        public string Title { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2eventdescription")]
        public string Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2eventdescriptionextended")]
        public string DescriptionExtended { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2eventservicereference")]
        public string ServiceReference { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("e2eventservicename")]
        public string ServiceName { get; set; }


        /// <summary>
        /// The epoch seconds, counted from 1970 in UTC, as local time with the offset of the
        /// event's own date.
        /// </summary>
        public DateTime DateStart
        {
            get
            {
                var dtDebut = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                return dtDebut.AddSeconds(Convert.ToDouble(Start)).ToLocalTime();
            }
        }

        public DateTime DateStop
        {
            get
            {
                // DateStart is already local, so DateStop is local too; Start "0" with Duration
                // "5400" ends 90 minutes after the local epoch.
                var dtFin = DateStart;
                return dtFin.AddSeconds(Convert.ToDouble(Duration));
            }
        }

        public bool IsZapGuideTv { get; set; }

        public string Star { get; set; }

        public string Url { get; set; }

    }

}
