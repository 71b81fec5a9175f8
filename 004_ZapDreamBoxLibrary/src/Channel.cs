/*
 * Channel holds what is known about one channel, and Channels turns a list of them into a
 * single-table DataSet for display. Only four of the channel fields make it into that table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZapDreamBox;

namespace ZapDreamBoxLibrary
{
    public class Channel
    {
        public string Name { get; set; }
        public string Reference { get; set; }
        public string ProgramTitle { get; set; }
        public string BouquetName { get; set; }
        public string FileName { get; set; }
        public long Size { get; set; }
        public string SizeString { get; set; }
        public string LogoFileName { get; set; }
        public string LogoName { get; set; }

        /// <summary>
        /// The name is passed through Common.RemoveDiacritics with true, and the result is
        /// lowercased, so lookups keyed on it ignore case. The instance's own fields are not used.
        /// </summary>
        public string GetLogoChannel(string name)
        {
            return Common.RemoveDiacritics(name, true).ToLower();
        }
    }

    public class Channels : List<Channel>
    {
        /// <summary>
        /// A new DataSet is built on each read, so changes to a returned set are not seen by later
        /// reads. An empty list gives a table with its columns but no rows.
        /// </summary>
        public DataSet ToDataSet
        {
            get
            {
                var ds = new DataSet();
                var data = new DataTable("Data");
                data.Columns.Add("Name");
                data.Columns.Add("BouquetName");
                data.Columns.Add("Reference");
                data.Columns.Add("Title");
                ds.Tables.Add(data);
                foreach (var ch in this)
                {
                    // Values are written by column index, so these assignments must stay in the
                    // same order as the Columns.Add calls above. The column named "Title" receives
                    // ProgramTitle.
                    var row = ds.Tables[0].NewRow();
                    row[0] = ch.Name;
                    row[1] = ch.BouquetName;
                    row[2] = ch.Reference;
                    row[3] = ch.ProgramTitle;
                    ds.Tables[0].Rows.Add(row);
                }
                return ds;
            }
        }
    }
}
