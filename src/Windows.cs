/*
 * Builds the program's smaller windows and the helpers they share. Most are forms laid out in code
 * through Window.Setup. They read the shared Variables or the contact list when opened and, when
 * closed, write their edits back and call MainWorker.SaveSettings. SuperCheckPartial loads a call
 * list lazily and answers substring lookups for frmSCP, which follows a call box as it changes.
 * SolarTerminatorForm works out day or night for each point of the map, Juliet sends questions to
 * a web service, and DarkMode applies theme colours and fonts to the main window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    internal static class Window
    {
        /// <summary>
        /// Titles a window, sizes it and centres it on the screen.
        /// </summary>
        public static void Setup(Form form, string title, int width, int height)
        {
            form.Text = title;
            // ClientSize sets the inner area, so the width and height given exclude the title bar
            // and borders.
            form.ClientSize = new Size(width, height);
            form.StartPosition = FormStartPosition.CenterScreen;
        }

        public static ListView Table(Form form, params string[] columns)
        {
            // Docked to fill the whole window, in details view with full-row selection; each
            // column starts 120 pixels wide.
            ListView table = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (string column in columns) { table.Columns.Add(column, 120); }
            form.Controls.Add(table);
            return table;
        }

        public static void Row(ListView table, params string[] values)
        {
            // Values fill the cells from the left. A row with fewer values than columns leaves the
            // rest blank, as the statistics rows for sections, points and score do.
            table.Items.Add(new ListViewItem(values));
        }
    }

    /// <summary>
    /// Voice navigation off (0), partial (1: the call box) or full (2: every entry box).
    /// </summary>
    internal class frmVoiceNavigation : Form
    {
        /// <summary>
        /// The index of each choice is the value stored in Variables.VoiceNavigationEnabled, from 0
        /// to 2.
        /// </summary>
        internal RadioButton[] choices = { new RadioButton { Text = "Off" }, new RadioButton { Text = "Partial (call box only)" }, new RadioButton { Text = "Full (every entry box)" } };

        public frmVoiceNavigation()
        {
            Window.Setup(this, "Voice Navigation", 280, 110);
            for (int i = 0; i < choices.Length; i++)
            {
                // Stacked 30 pixels apart, so choice 2 sits at 10 + 2 × 30 = 70.
                choices[i].Bounds = new Rectangle(12, 10 + i * 30, 250, 24);
                choices[i].Checked = Variables.VoiceNavigationEnabled == i;
                Controls.Add(choices[i]);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stores the index of the checked choice, so Off gives 0 and Full gives 2.
            Variables.VoiceNavigationEnabled = Array.FindIndex(choices, c => c.Checked);
            MainWorker.SaveSettings();
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// The operator's call and initials, and the station's own exchange.
    /// </summary>
    internal class frmOperator : Form
    {
        /// <summary>
        /// Six boxes, in the same order as the names and values arrays in the constructor and the
        /// assignments in OnFormClosed.
        /// </summary>
        internal TextBox[] boxes = new TextBox[6];

        public frmOperator()
        {
            Window.Setup(this, "Operator and Station", 330, 210);
            string[] names = { "Operator call:", "Initials:", "Station call:", "Category:", "Section:", "Temperature:" };
            // Each value sits at the same index as its caption: station call, category, section
            // and temperature come from userCall, userClass, userSection and userCheck.
            string[] values = { Variables.userOperator, Variables.userInitials, Variables.userCall, Variables.userClass, Variables.userSection, Variables.userCheck };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = names[i], Bounds = new Rectangle(12, 13 + i * 32, 110, 20) });
                boxes[i] = new TextBox { Text = values[i], Bounds = new Rectangle(130, 10 + i * 32, 180, 24) };
                Controls.Add(boxes[i]);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Every entry is trimmed and upper-cased before it is stored, whether or not it
            // changed.
            Variables.userOperator = boxes[0].Text.Trim().ToUpper();
            Variables.userInitials = boxes[1].Text.Trim().ToUpper();
            Variables.userCall = boxes[2].Text.Trim().ToUpper();
            Variables.userClass = boxes[3].Text.Trim().ToUpper();
            Variables.userSection = boxes[4].Text.Trim().ToUpper();
            Variables.userCheck = boxes[5].Text.Trim().ToUpper();
            MainWorker.SaveSettings();
            // ToList copies the set of open main windows first, then each one is asked to
            // repopulate its exchange labels from the new values.
            foreach (Form1 main in Application.OpenForms.OfType<Form1>().ToList()) { main.PopulateExchangeLabels(); }
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// Contacts by band and by CW, PH and DIG, sections worked, points and score, from the log.
    /// </summary>
    internal class frmStatistics : Form
    {
        internal ListView table;

        public frmStatistics()
        {
            Window.Setup(this, "Statistics", 420, 360);
            table = Window.Table(this, "Band", "CW", "PH", "DIG", "Total");
            // Bands are grouped by their text and ordered as text, so "160" comes between "15" and
            // "20".
            foreach (var band in QSOList.QSOlist.GroupBy(q => q.fldBand).OrderBy(g => g.Key))
            {
                // Only modes that are exactly "CW", "PH" or "DIG" fill those columns; Total counts
                // every contact on the band, so it can exceed their sum.
                Window.Row(table, band.Key, band.Count(q => q.fldModeContest == "CW").ToString(), band.Count(q => q.fldModeContest == "PH").ToString(), band.Count(q => q.fldModeContest == "DIG").ToString(), band.Count().ToString());
            }
            int sections = QSOList.QSOlist.Select(q => q.fldSection).Distinct().Count();
            double points = QSOList.QSOlist.Sum(q => q.fldPoints);
            Window.Row(table, "All", QSOList.QSOlist.Count(q => q.fldModeContest == "CW").ToString(), QSOList.QSOlist.Count(q => q.fldModeContest == "PH").ToString(), QSOList.QSOlist.Count(q => q.fldModeContest == "DIG").ToString(), QSOList.QSOlist.Count.ToString());
            Window.Row(table, "Sections", sections.ToString());
            Window.Row(table, "Points", points.ToString());
            // Score is points times distinct sections; for example, 120 points and 30 sections
            // give 3600.
            Window.Row(table, "Score", (points * sections).ToString());
        }
    }

    /// <summary>
    /// A bar for each UTC hour's contacts in the log.
    /// </summary>
    internal class frmGraph : Form
    {
        /// <summary>
        /// Sorted by hour, so the bars paint from left to right in time order.
        /// </summary>
        internal SortedDictionary<DateTime, int> PerHour = new SortedDictionary<DateTime, int>();

        public frmGraph()
        {
            Window.Setup(this, "Contacts per Hour", 640, 320);
            DoubleBuffered = true;
            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                DateTime time;
                // Date and time text are joined with a space and parsed with the current culture;
                // contacts that do not parse are skipped.
                if (DateTime.TryParse(qso.fldDateStr + " " + qso.fldTimeOnStr, out time))
                {
                    // Minutes and seconds are dropped, so 14:05 and 14:55 on the same day fall
                    // into one bucket.
                    DateTime hour = new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0);
                    PerHour[hour] = (PerHour.ContainsKey(hour) ? PerHour[hour] : 0) + 1;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // With no hours there is nothing to scale, and Max would throw on an empty set.
            if (PerHour.Count == 0) { return; }
            // Each bar gets an equal share of the width, less 10 pixels on each side; at a width
            // of 640 with 10 hours, that is 62 pixels.
            int most = PerHour.Values.Max(), width = (ClientSize.Width - 20) / PerHour.Count, i = 0;
            foreach (KeyValuePair<DateTime, int> hour in PerHour)
            {
                // Scaled to the busiest hour, which takes the full height less 50 pixels. At a
                // height of 320, an hour with 20 contacts against a most of 40 is 135 pixels tall.
                int height = (ClientSize.Height - 50) * hour.Value / most;
                e.Graphics.FillRectangle(Brushes.SteelBlue, 10 + i * width, ClientSize.Height - 30 - height, width - 4, height);
                e.Graphics.DrawString(hour.Value.ToString(), Font, Brushes.Black, 10 + i * width, ClientSize.Height - 45 - height);
                e.Graphics.DrawString(hour.Key.ToString("HH"), Font, Brushes.Black, 10 + i * width, ClientSize.Height - 25);
                i++;
            }
        }
    }

    /// <summary>
    /// The sections as the main window lays them out by call area, the worked ones in the worked
    /// colour, on a blank placeholder for the map.
    /// </summary>
    internal class frmSectionMap : Form
    {
        public frmSectionMap()
        {
            Window.Setup(this, "Section Map", 600, 400);
            BackColor = Color.White;
            // Every section seen in any contact, compared exactly with the section abbreviations.
            HashSet<string> worked = new HashSet<string>(QSOList.QSOlist.Select(q => q.fldSection));
            for (int i = 0; i < MainWorker.SectionCounter; i++)
            {
                Label source = MainWorker.lblSecCtl[i];
                // Each label copies a main-window section label and sits at that label's offset
                // from the first one, scaled by 5/4, plus a 20-pixel margin: a label 40 pixels
                // right of the first lands at 20 + 50 = 70. Its colour depends on whether
                // lblSecAbbr at the same index was worked.
                Controls.Add(new Label { Name = source.Name, Text = source.Text, AutoSize = true, Location = new Point(20 + (source.Left - MainWorker.lblSecCtl[0].Left) * 5 / 4, 20 + (source.Top - MainWorker.lblSecCtl[0].Top) * 5 / 4), ForeColor = worked.Contains(MainWorker.lblSecAbbr[i]) ? Variables.MultiplierColorWorked : Variables.MultiplierColorRemaining });
            }
        }
    }

    /// <summary>
    /// The US amateur HF privileges by licence class.
    /// </summary>
    internal class frmFrequencyPrivileges : Form
    {
        public frmFrequencyPrivileges()
        {
            Window.Setup(this, "US HF Privileges (MHz)", 620, 300);
            ListView table = Window.Table(this, "Band", "Extra", "General", "Technician");
            // Each row holds band, Extra, General and Technician, split on "|"; a trailing "|"
            // gives an empty Technician cell.
            string[] rows = { "160 m|1.800-2.000|1.800-2.000|", "80 m|3.500-4.000|3.525-3.600, 3.800-4.000|3.525-3.600 CW", "40 m|7.000-7.300|7.025-7.125, 7.175-7.300|7.025-7.125 CW",
                "30 m|10.100-10.150|10.100-10.150|", "20 m|14.000-14.350|14.025-14.150, 14.225-14.350|", "17 m|18.068-18.168|18.068-18.168|",
                "15 m|21.000-21.450|21.025-21.200, 21.275-21.450|21.025-21.200 CW", "12 m|24.890-24.990|24.890-24.990|", "10 m|28.000-29.700|28.000-29.700|28.000-28.500" };
            foreach (string row in rows) { Window.Row(table, row.Split('|')); }
        }
    }

    /// <summary>
    /// Super Check Partial: the known contest calls of a file (a call a line, # for comments)
    /// that contain what is typed.
    /// </summary>
    internal static class SuperCheckPartial
    {
        public static bool SCPEnabled = false;
        public static bool showResultsOnSeperateForm = false;
        public static bool currentlyShowingForm = false;
        public static string FileName = "";
        /// <summary>
        /// Null until Calls is first read, and null again after Reload.
        /// </summary>
        private static List<string> calls;

        public static List<string> Calls
        {
            get
            {
                if (calls == null)
                {
                    // Read once and cached. Lines are trimmed and upper-cased, and blank lines and
                    // lines starting with # are dropped. A missing file gives an empty list, which
                    // also stays cached until Reload.
                    calls = ApplicationPath.FileExists(FileName) ? System.IO.File.ReadAllLines(FileName).Select(l => l.Trim().ToUpper()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToList() : new List<string>();
                }
                return calls;
            }
        }

        public static void Reload()
        {
            // Clearing the cache makes the next read of Calls load FileName again, so a new file
            // name or new file contents take effect.
            calls = null;
        }

        public static List<string> Matches(string partial)
        {
            // Fewer than two characters gives no matches. Otherwise the text is upper-cased to
            // match the upper-cased list, so "w1" finds every call containing "W1".
            return partial.Length < 2 ? new List<string>() : Calls.Where(c => c.Contains(partial.ToUpper())).ToList();
        }
    }

    internal class frmSuperCPSettings : Form
    {
        internal CheckBox chkEnabled = new CheckBox { Text = "Super Check Partial on", Bounds = new Rectangle(12, 10, 300, 24), Checked = SuperCheckPartial.SCPEnabled };
        internal CheckBox chkSeparate = new CheckBox { Text = "Show results in a separate window", Bounds = new Rectangle(12, 40, 300, 24), Checked = SuperCheckPartial.showResultsOnSeperateForm };
        internal TextBox txtFile = new TextBox { Bounds = new Rectangle(12, 72, 400, 24), Text = SuperCheckPartial.FileName };

        public frmSuperCPSettings()
        {
            Window.Setup(this, "Super Check Partial", 424, 110);
            Controls.AddRange(new Control[] { chkEnabled, chkSeparate, txtFile });
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            SuperCheckPartial.SCPEnabled = chkEnabled.Checked;
            SuperCheckPartial.showResultsOnSeperateForm = chkSeparate.Checked;
            SuperCheckPartial.FileName = txtFile.Text;
            // Reloads after the file name may have changed, so the next lookup reads the new file.
            SuperCheckPartial.Reload();
            MainWorker.SaveSettings();
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// The known calls that contain the call box's text, as it is typed; a click puts one into
    /// the call box.
    /// </summary>
    internal class frmSCP : Form
    {
        internal ListBox list = new ListBox { Dock = DockStyle.Fill };
        private readonly TextBox call;

        public frmSCP(TextBox call)
        {
            Window.Setup(this, "Super Check Partial", 220, 300);
            this.call = call;
            Controls.Add(list);
            // Follows the given call box while this window is open; the handler is removed on
            // close, so a closed window is no longer updated.
            call.TextChanged += CallChanged;
            // Clicking a suggestion writes it into the call box, which refreshes this list in turn
            // through TextChanged.
            list.Click += (sender, e) => { if (list.SelectedItem != null) { call.Text = (string)list.SelectedItem; } };
            SuperCheckPartial.currentlyShowingForm = true;
            // Fills the list for whatever is already typed, before any change happens.
            CallChanged(call, EventArgs.Empty);
        }

        private void CallChanged(object sender, EventArgs e)
        {
            list.Items.Clear();
            // The list is rebuilt from scratch on every change.
            list.Items.AddRange(SuperCheckPartial.Matches(call.Text).ToArray());
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            call.TextChanged -= CallChanged;
            SuperCheckPartial.currentlyShowingForm = false;
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// The gray line: day and night on a world rectangle with a latitude and longitude grid,
    /// for the current UTC time, redrawn each minute.
    /// </summary>
    internal class SolarTerminatorForm : Form
    {
        /// <summary>
        /// Fires every 60 000 ms while the window is open, and each tick only asks for a repaint.
        /// </summary>
        private readonly Timer minute = new Timer { Interval = 60000, Enabled = true };

        public SolarTerminatorForm(Form owner)
        {
            Window.Setup(this, "Gray Line", 720, 360);
            DoubleBuffered = true;
            minute.Tick += (sender, e) => Invalidate();
            // Disposed on close so the timer stops firing.
            FormClosed += (sender, e) => minute.Dispose();
            // Shown without blocking as soon as it is constructed, owned by the window passed in.
            Show(owner);
        }

        /// <summary>
        /// The sun's declination and the longitude where it stands overhead, in degrees.
        /// </summary>
        public static PointF SubsolarPoint(DateTime utc)
        {
            // Day of the year counted from zero, with the hour as a fraction: 18:00 UTC on the
            // first day gives 0.75.
            double day = utc.DayOfYear - 1 + utc.TimeOfDay.TotalHours / 24;
            // At day 0 the cosine term is cos(2π × 10 / 365) ≈ 0.985, which gives a declination of
            // about −23.1 degrees.
            double declination = -23.44 * Math.Cos(2 * Math.PI / 365 * (day + 10));
            // 15 degrees per hour from noon, with west negative: at 12:00 UTC the sun is over
            // longitude 0, and at 18:00 over −90.
            double longitude = -15 * (utc.TimeOfDay.TotalHours - 12);
            return new PointF((float)longitude, (float)declination);
        }

        /// <summary>
        /// True where the sun is above the horizon: the cosine of its zenith angle, from the
        /// declination and the hour angle, is positive.
        /// </summary>
        public static bool IsDay(double latitude, double longitude, DateTime utc)
        {
            PointF sun = SubsolarPoint(utc);
            double d = sun.Y * Math.PI / 180, f = latitude * Math.PI / 180, h = (longitude - sun.X) * Math.PI / 180;
            // At the subsolar point itself, f equals d and h is 0, so the sum is sin² + cos² = 1,
            // well above zero.
            return Math.Sin(f) * Math.Sin(d) + Math.Cos(f) * Math.Cos(d) * Math.Cos(h) > 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int w = ClientSize.Width, h = ClientSize.Height;
            DateTime now = DateTime.UtcNow;
            e.Graphics.Clear(Color.LightSkyBlue);
            // Each point is tested on a 4-pixel grid and filled as a 4 by 4 block, so there is one
            // calculation per block rather than per pixel.
            for (int x = 0; x < w; x += 4)
            {
                for (int y = 0; y < h; y += 4)
                {
                    // x maps to longitude, from −180 at the left edge to 180 at the right, and y
                    // maps to latitude, from 90 at the top to −90 at the bottom; at a width of
                    // 720, x = 360 is longitude 0.
                    if (!IsDay(90 - 180.0 * y / h, 360.0 * x / w - 180, now)) { e.Graphics.FillRectangle(Brushes.MidnightBlue, x, y, 4, 4); }
                }
            }
            // Grid lines every 30 degrees of longitude and latitude, drawn over the shading.
            for (int lon = -180; lon <= 180; lon += 30) { e.Graphics.DrawLine(Pens.Gray, (lon + 180) * w / 360, 0, (lon + 180) * w / 360, h); }
            for (int lat = -90; lat <= 90; lat += 30) { e.Graphics.DrawLine(Pens.Gray, 0, (90 - lat) * h / 180, w, (90 - lat) * h / 180); }
        }
    }

    /// <summary>
    /// A chat window: the question goes as JSON to the chat service at Variables.JulietUrl, and
    /// its answer shows.
    /// </summary>
    internal class Juliet : Form
    {
        internal TextBox txtQuestion = new TextBox { Bounds = new Rectangle(8, 8, 380, 24) };
        internal Button btnAsk = new Button { Text = "Ask", Bounds = new Rectangle(396, 6, 70, 28) };
        internal TextBox txtAnswers = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(8, 40, 458, 250) };

        public Juliet(Form owner)
        {
            Window.Setup(this, "Ask Juliet", 474, 298);
            Controls.AddRange(new Control[] { txtQuestion, btnAsk, txtAnswers });
            // Pressing Enter in the question box presses Ask.
            AcceptButton = btnAsk;
            btnAsk.Click += (sender, e) => Ask();
            Show(owner);
        }

        internal void Ask()
        {
            string answer;
            try
            {
                using (System.Net.WebClient web = new System.Net.WebClient())
                {
                    web.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                    // Sends a JSON object with a single property, question, holding the typed
                    // text.
                    string reply = web.UploadString(Variables.JulietUrl, Newtonsoft.Json.JsonConvert.SerializeObject(new { question = txtQuestion.Text }));
                    answer = (string)Newtonsoft.Json.Linq.JObject.Parse(reply)["answer"];
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether in sending or in parsing the reply, becomes the answer
                // text, naming the URL.
                answer = "Juliet cannot be reached at " + Variables.JulietUrl + ": " + ex.Message;
            }
            // Each exchange is appended, so the whole conversation stays in the box; the question
            // box is then emptied.
            txtAnswers.AppendText("You: " + txtQuestion.Text + "\r\nJuliet: " + answer + "\r\n");
            txtQuestion.Text = "";
        }
    }

    internal class ThirdPartyAcknowledgementsForm : Form
    {
        public ThirdPartyAcknowledgementsForm(Form owner)
        {
            Window.Setup(this, "Third Party Acknowledgements", 520, 200);
            // A read-only, multiline text box that fills the window.
            Controls.Add(new TextBox
            {
                Dock = DockStyle.Fill, Multiline = true, ReadOnly = true,
                Text = "Newtonsoft.Json (Json.NET), MIT License, Copyright (c) James Newton-King.\r\n\r\n"
                    + "SQLite ODBC driver (sqliteodbc), BSD-style license, Copyright (c) Christian Werner; SQLite is in the public domain.\r\n\r\n"
                    + "Hamlib (rigctld, for the radio), LGPL 2.1, Copyright (c) the Hamlib Group.\r\n\r\n"
                    + "Mono, MIT License, Copyright (c) Microsoft Corporation and contributors."
            });
            Show(owner);
        }
    }

    internal static class DarkMode
    {
        public static bool VerifyResetMessage(Label dialogue)
        {
            // No is the default button, so pressing Enter does not reset.
            return MessageBox.Show("Are you sure that you want to reset all of your colors?", "Reset Colors", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        /// <summary>
        /// The label text colour also becomes the form's text colour. The parameters run form,
        /// label, label text, box, box text, active box, remaining, worked, which is not the order
        /// of the Variables fields.
        /// </summary>
        private static void Reset(Color form, Color label, Color labelText, Color box, Color boxText, Color active, Color remaining, Color worked)
        {
            Variables.FormColor = form;
            Variables.FormForeColor = labelText;
            Variables.LabelBackColor = label;
            Variables.LabelForeColor = labelText;
            Variables.TextBoxBackColor = box;
            Variables.TextBoxForeColor = boxText;
            Variables.ActiveTextBoxBackColor = active;
            Variables.MultiplierColorRemaining = remaining;
            Variables.MultiplierColorWorked = worked;
        }

        public static void ResetLightThemeColors()
        {
            // The same values as the starting colours in Variables.
            Reset(SystemColors.Control, SystemColors.Control, Color.Black, Color.White, Color.Black, Color.LightYellow, Color.Black, Color.Red);
        }

        public static void ResetDarkThemeColors()
        {
            Reset(Color.FromArgb(32, 32, 32), Color.FromArgb(32, 32, 32), Color.Gainsboro, Color.FromArgb(56, 56, 56), Color.White, Color.FromArgb(80, 80, 20), Color.Gainsboro, Color.OrangeRed);
        }

        /// <summary>
        /// Applies the colours, and the fonts when asked, to the form, both lists and the labels.
        /// </summary>
        public static void ColorContestConfigurable(Form form, ListView list, ListView dxList, bool adjustFonts)
        {
            form.BackColor = Variables.FormColor;
            form.ForeColor = Variables.FormForeColor;
            foreach (ListView lv in new[] { list, dxList })
            {
                lv.BackColor = Variables.TextBoxBackColor;
                lv.ForeColor = Variables.TextBoxForeColor;
            }
            // Only the form's direct children are changed. Labels whose names start with "lblSec",
            // or whose name is lblDialogue, keep their own colours, so the section multiplier
            // colours are not overwritten.
            foreach (Label label in form.Controls.OfType<Label>().Where(l => !l.Name.StartsWith("lblSec") && l.Name != "lblDialogue"))
            {
                label.BackColor = Variables.LabelBackColor;
                label.ForeColor = Variables.LabelForeColor;
                if (adjustFonts && Variables.LabelFont != null) { label.Font = Variables.LabelFont; }
            }
            // Both list fonts are set when MainListFont has been set.
            if (adjustFonts && Variables.MainListFont != null)
            {
                list.Font = Variables.MainListFont;
                dxList.Font = Variables.DXListFont;
            }
        }
    }
}
