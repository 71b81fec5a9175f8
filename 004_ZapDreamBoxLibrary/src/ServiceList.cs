/*
 * Maps an e2servicelist XML document to Service objects and lets each service report what is on
 * now from its Events list. IsEventEmpty and CurrentEventTitle share one rule: the local time cut
 * to the minute must lie between an event's DateStart and DateStop, ends included. The first match
 * in list order is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ZapDreamBoxLibrary
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("e2servicelist")]
    public class ServiceList
    {

        [System.Xml.Serialization.XmlElementAttribute("e2service")]
        public List<Service> Services { get; set; }

        public bool IsError
        {
            get
            {
                if (!String.IsNullOrEmpty(Error))
                    return true;

                return false;
            }
        }

        public string Error { get; set; }
    }

    [System.SerializableAttribute()]
    public class Service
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

        public string LogoName { get; set; }

        public string LogoFileName { get; set; }

        public string FileName { get; set; }

        public List<Event> Events { get; set; }

        /// <summary>
        /// True for a null or empty list, and also when no event covers the current minute.
        /// </summary>
        public bool IsEventEmpty()
        {
            if (Events == null)
                return true;

            if (Events.Count == 0)
                return true;

            var dtTime = DateTime.Now;
            // Seconds and anything smaller are dropped: at 20:45:37 dtTime is 20:45:00, so an
            // event ending at 20:45:00 still counts.
            dtTime = dtTime.Date.AddHours(dtTime.Hour).AddMinutes(dtTime.Minute);
            // A non-numeric Start or Duration on any event checked before the match throws
            // FormatException out of this method.
            var res = Events.FirstOrDefault(e1 => e1.DateStart <= dtTime && e1.DateStop >= dtTime);

            if (res == null)
                return true;

            return false;
        }

        public string CurrentEventTitle()
        {
            var result = "";
            if (Events != null)
            {
                if (Events.Count > 0)
                {
                    var dtTime = DateTime.Now;
                    dtTime = dtTime.Date.AddHours(dtTime.Hour).AddMinutes(dtTime.Minute);
                    var res = Events.FirstOrDefault(e1 => e1.DateStart <= dtTime && e1.DateStop >= dtTime);

                    if (res != null)
                    {
                        // Gives for example "20:30 - 21:15  -  News", with two spaces around the
                        // second dash; with no current event the result stays empty.
                        result = res.DateStart.ToString("HH:mm") + " - " 
                            + res.DateStop.ToString("HH:mm") 
                            + "  -  " + res.Title;
                    }
                }
            }

            return result;
        }
    }

}
