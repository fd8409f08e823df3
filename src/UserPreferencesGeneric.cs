/*
 * Keeps string settings in a dictionary and moves them to and from a flat XML file. Callers fill
 * it with UpdateUserPreferences and then SaveSettingsFile, or call LoadSettingsFile and then read
 * each value with GetUserPerferences, which takes a fallback. ListviewManager adds column headers
 * to a list view and sets their widths by position.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace ZalleDor
{
    /// <summary>
    /// Name and value pairs kept in an XML file: &lt;Preferences&gt;&lt;Item Name="..." Value="..."/&gt;.
    /// </summary>
    internal class UserPreferencesGeneric
    {
        /// <summary>
        /// Keys are compared case-sensitively, so "Url" and "URL" are two settings; a repeated name
        /// keeps only its last value.
        /// </summary>
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void UpdateUserPreferences(string name, string value)
        {
            values[name] = value;
        }

        public string GetUserPerferences(string name, string defaultValue)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : defaultValue;
        }

        public void SaveSettingsFile(string path)
        {
            // Creates the folder part of the path, everything before the last slash or backslash,
            // before Save writes the file into it.
            System.IO.Directory.CreateDirectory(path.Substring(0, path.LastIndexOfAny(new[] { '\\', '/' })));
            XElement root = new XElement("Preferences");
            foreach (KeyValuePair<string, string> pair in values)
            {
                root.Add(new XElement("Item", new XAttribute("Name", pair.Key), new XAttribute("Value", pair.Value)));
            }
            root.Save(path);
        }

        public void LoadSettingsFile(string path)
        {
            // Entries from the file are merged into what is already held: names in the file
            // replace earlier values, and other names remain.
            foreach (XElement item in XElement.Load(path).Elements("Item"))
            {
                values[(string)item.Attribute("Name")] = (string)item.Attribute("Value");
            }
        }
    }

    internal static class ListviewManager
    {
        public static void SetHeaders(System.Windows.Forms.ListView lv, string[] headers, bool clear)
        {
            if (clear) { lv.Columns.Clear(); }
            foreach (string header in headers)
            {
                lv.Columns.Add(header);
            }
        }

        public static void SetHeaderWidths(System.Windows.Forms.ListView lv, int[] widths)
        {
            // Stops at whichever runs out first, so extra widths are ignored and extra columns
            // keep their widths.
            for (int i = 0; i < widths.Length && i < lv.Columns.Count; i++)
            {
                lv.Columns[i].Width = widths[i];
            }
        }
    }
}
