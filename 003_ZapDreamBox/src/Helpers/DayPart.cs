/*
 * Maps a time of day to one of four six-hour slots, each an HourPart with start hour, end hour and
 * minute, a display label and an index from 1 to 4; index 0 with label "All" spans the whole day.
 * GetFromNow picks the slot from the current hour, while GetFrom picks it by its exact label, so
 * both build identical values for the same slot.
 */
using System;
using Chrono;

namespace ZapDreamBox.Helpers
{
    public class DayPart
    {
        public HourPart HourPart { get; set; }

        /// <summary>
        /// Each range test is lower-inclusive and upper-exclusive, so 06:00 falls in slot 2, not
        /// slot 1.
        /// </summary>
        public static HourPart GetFromNow()
        {
            if (DateTime.Now.Hour >= 0 && DateTime.Now.Hour < 6)
            {
                return new HourPart() { HourStart = 0, HourEnd = 6, TimeString = "00:00 - 06:00", Index = 1 };
            }
            if (DateTime.Now.Hour >= 6 && DateTime.Now.Hour < 12)
            {
                return new HourPart() { HourStart = 6, HourEnd = 12, TimeString = "06:00 - 12:00", Index = 2 };
            }
            if (DateTime.Now.Hour >= 12 && DateTime.Now.Hour < 18)
            {
                return new HourPart() { HourStart = 12, HourEnd = 18, TimeString = "12:00 - 18:00", Index = 3 };
            }
            if (DateTime.Now.Hour >= 18 && DateTime.Now.Hour <= 23)
            {
                // The evening slot ends at 23:59 through HourEnd 23 and MinuteEnd 59, since an
                // hour of 24 is out of range, while its label still reads 00:00.
                return new HourPart() { HourStart = 18, HourEnd = 23, MinuteEnd =59,TimeString = "18:00 - 00:00", Index = 4 };
            }
            return new HourPart() { HourStart = 0, HourEnd = 23, MinuteEnd = 59, TimeString = "All", Index = 0 };
        }

        /// <summary>
        /// Matching is exact and case-sensitive; any other text, such as "12:00-18:00" without
        /// spaces, or null, falls through to the "All" slot covering 00:00 to 23:59.
        /// </summary>
        public static HourPart GetFrom(string time)
        {
            if (time == "00:00 - 06:00")
            {
                return new HourPart() { HourStart = 0, HourEnd = 6, TimeString = "00:00 - 06:00", Index = 1 };
            }
            if (time == "06:00 - 12:00")
            {
                return new HourPart() { HourStart = 6, HourEnd = 12, TimeString = "06:00 - 12:00", Index = 2 };
            }
            if (time == "12:00 - 18:00")
            {
                return new HourPart() { HourStart = 12, HourEnd = 18, TimeString = "12:00 - 18:00", Index = 3 };
            }
            if (time == "18:00 - 00:00")
            {
                return new HourPart() { HourStart = 18, HourEnd = 23, MinuteEnd = 59, TimeString = "18:00 - 00:00", Index = 4 };
            }
            return new HourPart() { HourStart = 0, HourEnd = 23, MinuteEnd = 59, TimeString = "All", Index = 0 };
        }
    }

    /// <summary>
    /// MinuteEnd is left at 0 in the first three slots, so they end exactly on the hour.
    /// </summary>
    public class HourPart
    {
        public int HourStart { get; set; }
        public int HourEnd { get; set; }
        public int MinuteEnd { get; set; }
        public string TimeString { get; set; }
        public int Index { get; set; }
    }
}
