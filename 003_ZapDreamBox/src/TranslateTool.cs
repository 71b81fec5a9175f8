/*
 * Loads interface strings for one language from an XML file into a Translations list, which is
 * then searched by numeric id and language. GetTranslations looks for language.<name>.xml in the
 * startup folder, then in its Language subfolder, and tags every entry with the name it was given.
 * The indexers cut the requested language at its first hyphen and return the first entry whose id
 * and Lang match, or null.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ZapDreamBox.Properties;

namespace ZapDreamBox
{
    public class TranslateTool
    {
        public static Translations GetTranslations(string language)
        {
            // An unset language still loads the English file.
            if (String.IsNullOrEmpty(language))
            {
                language = "English";
            }

            var translations = new Translations();
            string path = null;
            // The startup folder wins over the Language subfolder; if neither file exists, path
            // stays null and an empty list is returned.
            if (File.Exists(Path.Combine(Common.GetStartupPath(), "language." + language + ".xml")))
            {
                path = Path.Combine(Common.GetStartupPath(), "language." + language + ".xml");
            }
            else if (File.Exists(Path.Combine(Common.GetStartupPath(), "Language/language." + language + ".xml")))
            {
                path = Path.Combine(Common.GetStartupPath(), "Language/language." + language + ".xml");
            }

            if (!String.IsNullOrEmpty(path))
            {
                var myDataSet = new DataSet();
                myDataSet.ReadXml(path);
                // Only the first table is read, and each of its rows must yield an int Id and a
                // string Text, or the casts below throw.
                if (myDataSet.Tables.Count > 0 && myDataSet.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dataRow in myDataSet.Tables[0].Rows)
                    {
                        var translation = new Translation();
                        translation.Id = (int)dataRow["Id"];
                        translation.Lang = language;
                        translation.Text = (string)dataRow["Text"];
                        translations.Add(translation);
                    }
                }
                myDataSet.Dispose();
            }
            return translations;
        }
    }

    public class Translations : System.Collections.Generic.List<Translation>
    {
        public string this[int id, string lang]
        {
            get
            {
                // The text before the first hyphen is compared, so "fr-FR" looks up "fr"; with no
                // hyphen the whole string is used.
                var language = lang.Substring(0, lang.IndexOf('-') == -1 ? lang.Length : lang.IndexOf('-'));
                foreach (Translation translation in this)
                {
                    if (translation.Id == id && translation.Lang.CompareTo(language) == 0)
                        return translation.Text;
                }
                return null;
            }
        }

        public string this[int id]
        {
            get
            {
                // The language is read from settings on every lookup, so a changed setting takes
                // effect on the next call.
                var language = Settings.Default.Language;
                language = language.Substring(0, language.IndexOf('-') == -1 ? language.Length : language.IndexOf('-'));
                foreach (Translation translation in this)
                {
                    if (translation.Id == id && translation.Lang.CompareTo(language) == 0)
                        return translation.Text;
                }
                return null;
            }
        }
    }

    public class Translation
    {
        public string Text { get; set; }
        public int Id { get; set; }
        public string Lang { get; set; }
    }
}
