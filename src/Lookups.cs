/*
 * Looks up what the log and two text files hold about a call: its earlier contacts and worked
 * band-mode pairs from QSOList.QSOlist, its entity, prefix, bearing and distance from the country
 * file, and its name, category and section from the history file. CountryLookup reads
 * Countries.txt on the first use of Entries and keeps that list, which Find and frmCountryList
 * then read. HistoryFile keeps Calls in memory: OpenHistoryFile fills it from disk, LookupCall
 * copies from it into the entry boxes, and CreateHistoryFile merges the log into it and writes it
 * back. frmHistoryFile edits the history settings and reloads Calls when it closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    internal static class DupeCheck
    {
        public static void ListPrevousContacts(string call, ListView lv)
        {
            // The match is exact and case-sensitive, so "w1aw" does not find W1AW.
            ListMatchingContacts(lv, qso => qso.fldCall == call);
        }

        /// <summary>
        /// Lists in lv, newest first, the logged contacts that match.
        /// </summary>
        public static void ListMatchingContacts(ListView lv, Predicate<VariablesQSORecord> match)
        {
            // BeginUpdate holds off redrawing until EndUpdate, so the list repaints once instead
            // of once for each added row.
            lv.BeginUpdate();
            lv.Items.Clear();
            // Walking from the last index down to 0 puts the most recently added contacts at the
            // top.
            for (int i = QSOList.QSOlist.Count - 1; i > -1; i--)
            {
                if (match(QSOList.QSOlist[i]))
                {
                    lv.Items.Add(MainWorker.ListItem(QSOList.QSOlist[i]));
                }
            }
            lv.EndUpdate();
        }

        /// <summary>
        /// "40 CW, 20 PH": the bands and contest modes on which the call was worked.
        /// </summary>
        public static string WorkedOn(string call)
        {
            // Pairs keep the order in which they were first logged, and the Contains check drops
            // repeats, so two 40 CW contacts give "40 CW" once.
            List<string> worked = new List<string>();
            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                if (qso.fldCall == call && !worked.Contains(qso.fldBand + " " + qso.fldModeContest))
                {
                    worked.Add(qso.fldBand + " " + qso.fldModeContest);
                }
            }
            // A call that was never worked gives "".
            return string.Join(", ", worked);
        }
    }

    internal class CountryEntry
    {
        /// <summary>
        /// Each entry holds one prefix, so a file line that lists several prefixes yields several
        /// entries sharing the entity, continent, zones and coordinates.
        /// </summary>
        public string Prefix, Entity, Continent, CQZone, ITUZone;
        public double Latitude, Longitude;
    }

    /// <summary>
    /// The entities of Countries.txt, which ships beside the program.
    /// </summary>
    internal static class CountryLookup
    {
        private static List<CountryEntry> entries;

        public static List<CountryEntry> Entries
        {
            get
            {
                // The file is read only on the first call, and later calls return the same list,
                // so edits to Countries.txt are seen only after a restart.
                if (entries == null)
                {
                    entries = new List<CountryEntry>();
                    foreach (string line in System.IO.File.ReadAllLines(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Countries.txt")))
                    {
                        // The seven fields are prefixes, entity, continent, CQ zone, ITU zone,
                        // latitude and longitude.
                        string[] f = line.Split(';');
                        // Lines starting with # are skipped, and so is any line without exactly
                        // seven fields.
                        if (!line.StartsWith("#") && f.Length == 7)
                        {
                            foreach (string prefix in f[0].Split(','))
                            {
                                // Invariant culture makes "51.5" parse as 51.5 even where the
                                // system uses a comma as its decimal separator.
                                entries.Add(new CountryEntry { Prefix = prefix, Entity = f[1], Continent = f[2], CQZone = f[3], ITUZone = f[4], Latitude = double.Parse(f[5], System.Globalization.CultureInfo.InvariantCulture), Longitude = double.Parse(f[6], System.Globalization.CultureInfo.InvariantCulture) });
                            }
                        }
                    }
                }
                return entries;
            }
        }

        /// <summary>
        /// The entry whose prefix is the longest that the call starts with, or null.
        /// </summary>
        public static CountryEntry Find(string call)
        {
            CountryEntry found = null;
            foreach (CountryEntry entry in Entries)
            {
                // The longest prefix wins: with entries K and KH6, the call KH6ABC matches both,
                // and KH6 is kept because 3 > 1. On equal lengths the earlier entry stays, since
                // the test is a strict >.
                if (call.StartsWith(entry.Prefix) && (found == null || entry.Prefix.Length > found.Prefix.Length))
                {
                    found = entry;
                }
            }
            return found;
        }

        /// <summary>
        /// The call's prefix: the call up to its last digit, before any '/': W1AW gives W1.
        /// </summary>
        public static string Prefix(string call)
        {
            // Only the text before the first slash is used: "VE3ABC/P" gives "VE3", and "KH6/W1AW"
            // gives "KH6".
            string main = call.Split('/')[0];
            int lastDigit = main.LastIndexOfAny("0123456789".ToCharArray());
            // A call with no digit is returned whole.
            return lastDigit < 0 ? main : main.Substring(0, lastDigit + 1);
        }

        /// <summary>
        /// The short-path bearing in degrees (0 to 360) from the first point to the second.
        /// </summary>
        public static double Bearing(double lat1, double lon1, double lat2, double lon2)
        {
            double f1 = lat1 * Math.PI / 180, f2 = lat2 * Math.PI / 180, dl = (lon2 - lon1) * Math.PI / 180;
            // Atan2 gives -180 to 180 degrees. From 0,0 to 0,90: dl = π/2, the first argument is 1
            // and the second 0, which gives 90, due east.
            double bearing = Math.Atan2(Math.Sin(dl) * Math.Cos(f2), Math.Cos(f1) * Math.Sin(f2) - Math.Sin(f1) * Math.Cos(f2) * Math.Cos(dl)) * 180 / Math.PI;
            // Adding 360 before the % maps negative bearings into range: -90 becomes 270.
            return (bearing + 360) % 360;
        }

        public static double DistanceKm(double lat1, double lon1, double lat2, double lon2)
        {
            double f1 = lat1 * Math.PI / 180, f2 = lat2 * Math.PI / 180, dl = (lon2 - lon1) * Math.PI / 180;
            // This is the spherical law of cosines on a 6371 km radius. Math.Min stops rounding
            // from pushing the cosine above 1, where Acos would return NaN, as it can for two
            // identical points. From 0,0 to 0,90 the cosine is 0, giving π/2 × 6371 ≈ 10008 km.
            return 6371 * Math.Acos(Math.Min(1, Math.Sin(f1) * Math.Sin(f2) + Math.Cos(f1) * Math.Cos(f2) * Math.Cos(dl)));
        }
    }

    /// <summary>
    /// Names, categories and sections of calls worked before: a line per call in the history
    /// file (call,name,category,section).
    /// </summary>
    internal static class HistoryFile
    {
        /// <summary>
        /// Keyed by call. Each value is the four fields in file order: call, name, category and
        /// section.
        /// </summary>
        public static Dictionary<string, string[]> Calls = new Dictionary<string, string[]>();

        /// <summary>
        /// The chosen file, else History.txt in the shared folder.
        /// </summary>
        public static string FileName
        {
            // An empty HistoryFileName selects the default file.
            get { return Variables.HistoryFileName.Length > 0 ? Variables.HistoryFileName : MainWorker.userPathShared + "\\History.txt"; }
        }

        public static void OpenHistoryFile()
        {
            // Calls is cleared first, so when the history file is disabled or missing, Calls stays
            // empty and lookups find nothing.
            Calls.Clear();
            if (Variables.HistoryFileEnabled && ApplicationPath.FileExists(FileName))
            {
                foreach (string line in System.IO.File.ReadAllLines(FileName))
                {
                    string[] f = line.Split(',');
                    // Lines without exactly four fields, or with an empty call, are skipped. A
                    // call repeated later in the file replaces its earlier line.
                    if (f.Length == 4 && f[0].Length > 0)
                    {
                        Calls[f[0]] = f;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the history file from what was read, updated by the log's contacts.
        /// </summary>
        public static void CreateHistoryFile()
        {
            if (!Variables.HistoryFileEnabled)
            {
                return;
            }
            // Contacts are applied in log order, so for a call worked twice, the later contact's
            // category and section are the ones kept.
            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                string[] old;
                Calls.TryGetValue(qso.fldCall, out old);
                // A nonempty name on the contact replaces the stored one. An empty name keeps the
                // stored name when the call was already known, and stores "" when it was not.
                Calls[qso.fldCall] = new[] { qso.fldCall, qso.fldNameR.Length > 0 || old == null ? qso.fldNameR : old[1], qso.fldClass, qso.fldSection };
            }
            List<string> lines = new List<string>();
            // Calls that were read from the file but are not in this log are written back as well.
            foreach (string[] f in Calls.Values)
            {
                lines.Add(string.Join(",", f));
            }
            System.IO.File.WriteAllLines(FileName, lines);
        }

        /// <summary>
        /// Sets the name box to the call's name in the history file, empty for a call not in it,
        /// and fills the empty category and section boxes.
        /// </summary>
        public static void LookupCall(string call, Label dialogue, TextBox t1, TextBox t2, TextBox category, TextBox t4, TextBox t5, TextBox name, TextBox t7,
            TextBox section, TextBox t9, TextBox t10, TextBox t11, TextBox t12, TextBox t13, TextBox t14, TextBox t15, TextBox t16, TextBox t17, int option)
        {
            string[] f;
            // The name is cleared first, so a call that is not in the history does not keep the
            // previous call's name.
            name.Text = "";
            if (Variables.HistoryFileEnabled && Calls.TryGetValue(call, out f))
            {
                name.Text = f[1];
                // Only empty boxes are filled, so category and section values the operator has
                // already typed are kept.
                if (category.TextLength == 0) { category.Text = f[2]; }
                if (section.TextLength == 0) { section.Text = f[3]; }
            }
        }

        public static void NameForDialogue(TextBox name, Label dialogue, string call)
        {
            // With no name, the dialogue label keeps its current text.
            if (name.TextLength > 0)
            {
                dialogue.Text = call + ": " + name.Text;
            }
        }
    }

    internal class frmHistoryFile : Form
    {
        internal CheckBox chkEnabled = new CheckBox { Text = "Look up calls in the history file", Bounds = new System.Drawing.Rectangle(12, 12, 400, 24) };
        internal TextBox txtFile = new TextBox { Bounds = new System.Drawing.Rectangle(12, 44, 400, 24) };

        public frmHistoryFile()
        {
            Window.Setup(this, "History File", 424, 116);
            chkEnabled.Checked = Variables.HistoryFileEnabled;
            txtFile.Text = Variables.HistoryFileName;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(332, 78, 80, 28) };
            Controls.AddRange(new Control[] { chkEnabled, txtFile, ok });
            AcceptButton = ok;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // This runs however the window closes, not only through OK. It then rereads the
            // history so that Calls follows the new file name and on/off setting.
            Variables.HistoryFileEnabled = chkEnabled.Checked;
            Variables.HistoryFileName = txtFile.Text;
            HistoryFile.OpenHistoryFile();
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// The entities of the country file, each marked when a logged contact has it.
    /// </summary>
    internal class frmCountryList : Form
    {
        internal ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true };

        public frmCountryList()
        {
            Window.Setup(this, "Country List", 360, 500);
            list.Columns.Add("Entity", 200);
            list.Columns.Add("Continent", 100);
            foreach (CountryEntry entry in CountryLookup.Entries)
            {
                // Entities repeat once for each of their prefixes. Items are keyed by entity name,
                // so only the first entry of each entity is listed, with that entry's continent.
                if (list.Items.ContainsKey(entry.Entity)) { continue; }
                ListViewItem item = list.Items.Add(entry.Entity, entry.Entity, 0);
                item.SubItems.Add(entry.Continent);
                // The item is checked when any logged contact's fldCountryWorked equals the entity
                // name exactly.
                item.Checked = QSOList.QSOlist.Exists(qso => qso.fldCountryWorked == entry.Entity);
            }
            Controls.Add(list);
        }
    }

    internal static class MiscellaneousFunctions
    {
        /// <summary>
        /// Sixteen points 22.5 degrees apart, running clockwise from north at index 0.
        /// </summary>
        private static readonly string[] CompassPoints = { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };

        public static string ConvertBearingToLetters(double bearing)
        {
            // The bearing is normalized to 0 to 360 and rounded to the nearest point: 350 gives
            // 15.56, which rounds to 16, and 16 % 16 gives 0, "N". A bearing of -10 also
            // normalizes to 350. Math.Round sends halves to the even number: 11.25 gives 0.5, then
            // 0, "N", while 33.75 gives 1.5, then 2, "NE".
            return CompassPoints[(int)Math.Round(((bearing % 360) + 360) % 360 / 22.5) % 16];
        }

        /// <summary>
        /// Opens a page in the desktop's browser; on Linux through xdg-open, since Mono no longer
        /// hands an address to it by itself.
        /// </summary>
        public static void OpenWebPage(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix) { System.Diagnostics.Process.Start("xdg-open", url); }
            else { System.Diagnostics.Process.Start(url); }
        }

        public static void DisplayHelpAbout()
        {
            // The second part of the message depends on Variables.userPasswordStatus: it shows
            // either the registration call or the unregistered notice.
            MessageBox.Show("FENVIDEX's Hiram P. Maxim Contest Log\r\nVersion " + Constants.ProgramVersion + "\r\n\r\n"
                + (Variables.userPasswordStatus == "10.3" ? "Registered to: " + Variables.RegistrationCall : "Unregistered (limited to 30 contacts)"), "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
