/*
 * Posts the contest score to a web address on a timer and keeps this feature's own settings in a
 * separate XML file. The score captions, values and rates are written into the static fields from
 * elsewhere. MinuteTick, called once a minute, posts them once enough minutes have passed, and
 * Upload can also run at once from the settings window. frmWebContestUploaderOther edits the
 * settings and saves them whenever it uploads or closes. LoadPreferences must run before these
 * fields hold the saved values.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Posts the score to a score site every few minutes while on; the settings are kept in
    /// WebUpload.xml.
    /// </summary>
    internal static class WebContestStatusUploader
    {
        public static string LabelScore1 = "", LabelScore2 = "", LabelScore3 = "", LabelScore4 = "", LabelScore5 = "";
        public static string ValueScore1 = "", ValueScore2 = "", ValueScore3 = "", ValueScore4 = "", ValueScore5 = "";
        public static string Q20 = "", Q60 = "";
        public static bool Enabled = false;
        public static string Url = "http://127.0.0.1:8080/";
        public static string Call = "";
        public static int Minutes = 10;
        public static string LastResult = "";
        /// <summary>
        /// Counts minutes since the last upload; only MinuteTick changes it.
        /// </summary>
        private static int minutesSinceUpload = 0;

        private static string File
        {
            // Built again on each use from the settings folder, so a changed folder takes effect
            // at the next load or save.
            get { return MainWorker.userPathSettings + "\\WebUpload.xml"; }
        }

        public static void LoadPreferences()
        {
            UserPreferencesGeneric prefs = new UserPreferencesGeneric();
            // When the file is missing, every setting takes the default passed to
            // GetUserPerferences.
            if (ApplicationPath.FileExists(File)) { prefs.LoadSettingsFile(File); }
            // Matches the text that bool.ToString writes in SavePreferences; any other text, even
            // "true" in lower case, means off.
            Enabled = prefs.GetUserPerferences("Enabled", "False") == "True";
            Url = prefs.GetUserPerferences("Url", "http://127.0.0.1:8080/");
            Call = prefs.GetUserPerferences("Call", Variables.userCall);
            Minutes = Int32.Parse(prefs.GetUserPerferences("Minutes", "10"));
        }

        public static void SavePreferences()
        {
            UserPreferencesGeneric prefs = new UserPreferencesGeneric();
            prefs.UpdateUserPreferences("Enabled", Enabled.ToString());
            prefs.UpdateUserPreferences("Url", Url);
            prefs.UpdateUserPreferences("Call", Call);
            prefs.UpdateUserPreferences("Minutes", Minutes.ToString());
            prefs.SaveSettingsFile(File);
        }

        public static void MinuteTick()
        {
            // The counter only advances while Enabled, because && skips the increment otherwise.
            // With Minutes at 10, the tenth enabled tick uploads and resets the count; a Minutes
            // of zero or less uploads on every tick.
            if (Enabled && ++minutesSinceUpload >= Minutes)
            {
                minutesSinceUpload = 0;
                Upload();
            }
        }

        /// <summary>
        /// One POST of the contest, call, time, each score caption with its value and the rates.
        /// </summary>
        public static void Upload()
        {
            System.Collections.Specialized.NameValueCollection fields = new System.Collections.Specialized.NameValueCollection();
            fields["contest"] = "HPM150";
            fields["call"] = Call;
            fields["time"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm") + "Z";
            string[] labels = { LabelScore1, LabelScore2, LabelScore3, LabelScore4, LabelScore5 };
            string[] values = { ValueScore1, ValueScore2, ValueScore3, ValueScore4, ValueScore5 };
            for (int i = 0; i < labels.Length; i++)
            {
                // Captions left empty are not sent; two equal captions share one field, and the
                // later value wins.
                if (labels[i].Length > 0) { fields[labels[i]] = values[i]; }
            }
            fields["Rate 20 min"] = Q20;
            fields["Rate 60 min"] = Q60;
            try
            {
                using (System.Net.WebClient web = new System.Net.WebClient())
                {
                    // LastResult holds the response body as UTF-8 text, or the error text, so the
                    // window can show how the last try went.
                    LastResult = System.Text.Encoding.UTF8.GetString(web.UploadValues(Url, fields));
                }
            }
            catch (Exception ex)
            {
                LastResult = "Upload failed: " + ex.Message;
            }
        }
    }

    internal class frmWebContestUploaderOther : Form
    {
        internal CheckBox chkEnabled = new CheckBox { Text = "Upload the score", Bounds = new System.Drawing.Rectangle(12, 12, 300, 24) };
        internal TextBox txtUrl = new TextBox { Bounds = new System.Drawing.Rectangle(130, 44, 330, 24) };
        internal TextBox txtCall = new TextBox { Bounds = new System.Drawing.Rectangle(130, 76, 150, 24) };
        internal TextBox txtMinutes = new TextBox { Bounds = new System.Drawing.Rectangle(130, 108, 60, 24) };
        internal Button btnUpload = new Button { Text = "Upload Now", Bounds = new System.Drawing.Rectangle(12, 144, 110, 28) };
        internal Label lblResult = new Label { Bounds = new System.Drawing.Rectangle(130, 144, 330, 60) };

        public frmWebContestUploaderOther()
        {
            Window.Setup(this, "Online Score Upload", 472, 214);
            chkEnabled.Checked = WebContestStatusUploader.Enabled;
            txtUrl.Text = WebContestStatusUploader.Url;
            txtCall.Text = WebContestStatusUploader.Call;
            txtMinutes.Text = WebContestStatusUploader.Minutes.ToString();
            lblResult.Text = WebContestStatusUploader.LastResult;
            btnUpload.Click += (sender, e) =>
            {
                // Applies the edits first, so the upload uses the URL and call as they are now
                // typed.
                Apply();
                WebContestStatusUploader.Upload();
                lblResult.Text = WebContestStatusUploader.LastResult;
            };
            Controls.AddRange(new Control[] { chkEnabled, new Label { Text = "Score site URL:", Bounds = new System.Drawing.Rectangle(12, 47, 115, 20) }, txtUrl,
                new Label { Text = "Call:", Bounds = new System.Drawing.Rectangle(12, 79, 115, 20) }, txtCall,
                new Label { Text = "Every (minutes):", Bounds = new System.Drawing.Rectangle(12, 111, 115, 20) }, txtMinutes, btnUpload, lblResult });
        }

        private void Apply()
        {
            int minutes;
            WebContestStatusUploader.Enabled = chkEnabled.Checked;
            WebContestStatusUploader.Url = txtUrl.Text;
            WebContestStatusUploader.Call = txtCall.Text.ToUpper();
            // Anything that is not a whole number above zero falls back to 10.
            WebContestStatusUploader.Minutes = Int32.TryParse(txtMinutes.Text, out minutes) && minutes > 0 ? minutes : 10;
            WebContestStatusUploader.SavePreferences();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Apply();
            base.OnFormClosed(e);
        }
    }
}
