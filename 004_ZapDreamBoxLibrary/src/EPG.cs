/*
 * EPG holds one programme guide entry, and EPGS is a plain list of them. The class keeps the
 * numeric start and duration next to the Start and Stop DateTimes, and nothing here keeps the two
 * in step.
 */
using System;
using System.Collections.Generic;

namespace ZapDreamBoxLibrary
{
    public class EPG
    {
        public string EventId { get; set; }
        public long EventStart { get; set; }
        public long EventDuration { get; set; }
        public string EventTitle { get; set; }
        public string EventDescription { get; set; }
        public string EventDescriptionExtended { get; set; }
        public string EventReference { get; set; }
        public string EventName { get; set; }
        public string EventTitleExtended { get; set; }
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        public string Url { get; set; }
        public string Channel { get; set; }
        public string Star { get; set; }
        public bool IsZapGuideTv { get; set; }
    }

    public class EPGS : List<EPG>
    {
    }
}
