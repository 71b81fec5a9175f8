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
        [System.Xml.Serialization.XmlElementAttribute("e2eventid")]
        public string Id { get; set; }

        /// <summary>
        /// Seconds since 1970 as text. DateStart and DateStop throw if it is not numeric.
        /// </summary>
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
        /// The 1970 base takes the hour of local midnight after ToLocalTime. That conversion treats
        /// the Unspecified date as UTC, so the hour equals the local UTC offset (0 at UTC, 1 at
        /// UTC+1). Adding the epoch seconds then gives local time, and the result depends on
        /// today's offset, not on the event's date.
        /// </summary>
        public DateTime DateStart
        {
            get
            {
                var dtDebut = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                dtDebut = dtDebut.ToLocalTime();
                dtDebut = new DateTime(1970, 1, 1, dtDebut.Hour, 0, 0);
                return dtDebut.AddSeconds(Convert.ToDouble(Start));
            }
        }

        /// <summary>
        /// DateStart plus Duration, read as seconds.
        /// </summary>
        public DateTime DateStop
        {
            get
            {
                var dtFin = DateStart;
                return dtFin.AddSeconds(Convert.ToDouble(Duration));
            }
        }

        /// <summary>
        /// The following members are not mapped to the receiver's XML.
        /// </summary>
        public bool IsZapGuideTv { get; set; }

        public string Star { get; set; }

        public string Url { get; set; }

    }

}
