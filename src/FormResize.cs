/*
 * Keeps a form's controls in proportion to its client area. Resize records every nested control's
 * bounds and font size once, in two shared dictionaries, and each later scale works from those
 * recorded values rather than the current ones, so repeated resizes never build up rounding.
 * ScaleToForm derives separate x and y factors from the client size against DesignWidth and
 * DesignHeight, and the resize-end, maximize, double-click and restore entry points all go through
 * it. A modal input dialog, timed copies of the log file and a trimming pass over a contact's text
 * fields share the file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Scales a form's controls and fonts with its size, from the bounds and font sizes that
    /// they had at the design size. The scaleMenu flags say whether the menu's font scales too.
    /// </summary>
    internal static class FormResize
    {
        /// <summary>
        /// Client size at which the recorded bounds count as true, overwritten by Resize;
        /// ScaleToForm divides the current client size by these, so they must not be zero.
        /// </summary>
        public static int DesignWidth = 1904;
        public static int DesignHeight = 1014;
        /// <summary>
        /// Keyed by control instance over the whole tree; Resize clears and refills both
        /// dictionaries, so they only ever describe the last form recorded.
        /// </summary>
        private static readonly Dictionary<Control, Rectangle> designBounds = new Dictionary<Control, Rectangle>();
        private static readonly Dictionary<Control, float> designFontSizes = new Dictionary<Control, float>();
        /// <summary>
        /// Set by UserManualResizeBegin and compared in UserManualResizeEnd, so a drag that only
        /// moved the window causes no rescale.
        /// </summary>
        private static Size sizeAtResizeBegin;
        /// <summary>
        /// Last state seen by the maximize and double-click handlers; starting at Normal makes the
        /// first maximize register as a change.
        /// </summary>
        private static FormWindowState lastWindowState = FormWindowState.Normal;

        /// <summary>
        /// Records the design size and each control's place at it; rescale also scales the form
        /// by factor.
        /// </summary>
        public static void Resize(Form form, double factor, int option, int designWidth, int designHeight, bool rescale)
        {
            // Recording happens before the optional scale, so the stored bounds are the unscaled
            // design ones: with factor 0.8 a control designed at (100, 50, 200, 30) ends at (80,
            // 40, 160, 24).
            DesignWidth = designWidth;
            DesignHeight = designHeight;
            designBounds.Clear();
            designFontSizes.Clear();
            Record(form);
            if (rescale)
            {
                Scale(form, factor, factor, true, true);
            }
        }

        /// <summary>
        /// Depth-first walk over descendants only; the form itself is never recorded, so Scale
        /// never moves or sizes the form.
        /// </summary>
        private static void Record(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                designBounds[c] = c.Bounds;
                designFontSizes[c] = c.Font.Size;
                Record(c);
            }
        }

        /// <summary>
        /// New bounds are the recorded ones times the factor, truncated by the int cast, so X 101
        /// at fx 0.5 becomes 50. A control missing from designBounds, such as one added after
        /// Resize, keeps its bounds and font.
        /// </summary>
        private static void Scale(Control parent, double fx, double fy, bool fonts, bool scaleMenu)
        {
            foreach (Control c in parent.Controls)
            {
                Rectangle r;
                if (designBounds.TryGetValue(c, out r))
                {
                    c.SetBounds((int)(r.X * fx), (int)(r.Y * fy), (int)(r.Width * fx), (int)(r.Height * fy));
                    if (fonts && (scaleMenu || !(c is MenuStrip)))
                    {
                        // Uses the recorded design size, not the current one, so sizes never
                        // compound, and the smaller factor so text fits both ways: 9 pt at fx 1.2,
                        // fy 0.9 gives 8.1 pt, never below 1 pt. Record stores both dictionaries
                        // together, so this lookup cannot miss.
                        c.Font = new Font(c.Font.FontFamily, Math.Max(1f, (float)(designFontSizes[c] * Math.Min(fx, fy))), c.Font.Style);
                    }
                }
                // Recursion also enters unrecorded controls, so recorded controls inside them
                // still scale.
                Scale(c, fx, fy, fonts, scaleMenu);
            }
        }

        private static void ScaleToForm(Form form, bool fonts, bool scaleMenu)
        {
            // A minimized form's client size says nothing of its restored layout, so scaling is
            // skipped and the last layout stays until the window comes back.
            if (form.WindowState != FormWindowState.Minimized)
            {
                Scale(form, form.ClientSize.Width / (double)DesignWidth, form.ClientSize.Height / (double)DesignHeight, fonts, scaleMenu);
            }
        }

        public static void MakeFormPercentageSmaller(Form form, double size, bool scaleMenu)
        {
            // size 0.5 with the default 1904 x 1014 design gives a 952 x 507 client area, then
            // every control at half scale both ways; fonts always scale here.
            form.ClientSize = new Size((int)(DesignWidth * size), (int)(DesignHeight * size));
            ScaleToForm(form, true, scaleMenu);
        }

        private static bool OnAScreen(Rectangle bounds)
        {
            // True when any part of bounds touches some screen's working area, so a window only
            // partly on screen still counts.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(bounds)) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Places and sizes the form as its file (SaveFormLocationAndSize) says; false when there
        /// is no file or its place is on no screen.
        /// </summary>
        public static bool OpenFormLocationAndSize(Form form, string file, bool a, bool scaleFonts, bool c, bool d, double size)
        {
            if (!ApplicationPath.FileExists(file))
            {
                return false;
            }
            UserPreferencesGeneric prefs = new UserPreferencesGeneric();
            prefs.LoadSettingsFile(file);
            // Missing keys read as "0" and so fail the 100-pixel check below; a non-numeric saved
            // value makes Int32.Parse throw.
            Rectangle bounds = new Rectangle(Int32.Parse(prefs.GetUserPerferences("Left", "0")), Int32.Parse(prefs.GetUserPerferences("Top", "0")), Int32.Parse(prefs.GetUserPerferences("Width", "0")), Int32.Parse(prefs.GetUserPerferences("Height", "0")));
            // Under 100 pixels either way, or on no screen, counts as no usable place, and the
            // form keeps its default position.
            if (bounds.Width < 100 || bounds.Height < 100 || !OnAScreen(bounds))
            {
                return false;
            }
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = bounds;
            // The menu font scales only when size is exactly 1.
            ScaleToForm(form, scaleFonts, size == 1);
            return true;
        }

        public static void CheckForValidManualLocationAndSizeAndShow(Form form, int x, int y, int height, int width, bool a, bool scaleFonts, bool c, string text, bool d)
        {
            // The parameters arrive as height then width, and the rectangle takes width first; a
            // place on no screen leaves the form as it is.
            Rectangle bounds = new Rectangle(x, y, width, height);
            if (OnAScreen(bounds))
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = bounds;
                ScaleToForm(form, scaleFonts, Variables.userFormSize == 1);
            }
        }

        public static void SaveFormLocationAndSize(Form form, string file, bool reset)
        {
            // A maximized or minimized window's bounds are not written; the file is deleted
            // instead, so the next OpenFormLocationAndSize returns false and the form opens at its
            // default place. reset does the same on request.
            if (reset || form.WindowState != FormWindowState.Normal)
            {
                if (ApplicationPath.FileExists(file)) { ApplicationPath.DeleteFile(file); }
                return;
            }
            UserPreferencesGeneric prefs = new UserPreferencesGeneric();
            prefs.UpdateUserPreferences("Left", form.Left.ToString());
            prefs.UpdateUserPreferences("Top", form.Top.ToString());
            prefs.UpdateUserPreferences("Width", form.Width.ToString());
            prefs.UpdateUserPreferences("Height", form.Height.ToString());
            prefs.SaveSettingsFile(file);
        }

        public static void UserManualResizeBegin(Form form)
        {
            sizeAtResizeBegin = form.Size;
        }

        public static void UserManualResizeEnd(Form form, bool scaleControls, bool scaleFonts, bool scaleMenu, bool refresh)
        {
            // Relies on UserManualResizeBegin having run in the same drag; otherwise
            // sizeAtResizeBegin is an empty Size and every end rescales.
            if (scaleControls && form.Size != sizeAtResizeBegin)
            {
                ScaleToForm(form, scaleFonts, scaleMenu);
            }
        }

        /// <summary>
        /// Scales the form when the maximize button changed its state.
        /// </summary>
        public static void FormMaximizeButtonEvent(Form form, MouseButtons buttons, bool scaleFonts, bool scaleMenu, bool fullSize)
        {
            // Only a real change of state rescales, so repeated calls while the window stays
            // maximized do nothing.
            if (form.WindowState != lastWindowState)
            {
                lastWindowState = form.WindowState;
                ScaleToForm(form, scaleFonts, scaleMenu);
            }
        }

        public static void FormDoubleClickEvent(Form form, bool scaleMenu)
        {
            form.WindowState = form.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            // Recording the new state here keeps FormMaximizeButtonEvent from scaling a second
            // time for the same change.
            lastWindowState = form.WindowState;
            ScaleToForm(form, true, scaleMenu);
        }

        public static void PositionControlOnControlVerticalOffset(Control control, Control anchor, int offset, bool centre)
        {
            // With centre, the control's middle lines up with the anchor's middle before offset:
            // anchor Top 100, Height 40, control Height 20, offset 5 gives Top 125.
            control.Top = anchor.Top + offset + (centre ? (anchor.Height - control.Height) / 2 : 0);
        }

        /// <summary>
        /// Makes the control's font smaller until its content fits its width.
        /// </summary>
        public static void ScaleDownFontToContrlSize(Control control)
        {
            // Shrinks in 0.5-point steps and stops once the size is 6 or below even if the text
            // still overflows; a 9 pt font that needs two steps ends at 8 pt.
            while (control.PreferredSize.Width > control.Width && control.Font.Size > 6)
            {
                control.Font = new Font(control.Font.FontFamily, control.Font.Size - 0.5f, control.Font.Style);
            }
        }
    }

    internal static class InputBox
    {
        /// <summary>
        /// Asks for a value; OK puts the answer in value, Cancel leaves it as it was.
        /// </summary>
        public static DialogResult Display(string title, string prompt, ref string value)
        {
            // The form and its controls are disposed at the end of the using block, so the answer
            // is read from the text box before leaving it.
            using (Form form = new Form())
            {
                TextBox answer = new TextBox { Text = value, Bounds = new Rectangle(12, 60, 396, 24) };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(240, 95, 80, 28) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(328, 95, 80, 28) };
                form.Text = title;
                form.ClientSize = new Size(420, 135);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.Controls.AddRange(new Control[] { new Label { Text = prompt, Bounds = new Rectangle(12, 10, 396, 45) }, answer, ok, cancel });
                // Enter presses OK and Esc presses Cancel; closing with the title-bar button also
                // returns Cancel, so value keeps what it had.
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    value = answer.Text;
                }
                return result;
            }
        }
    }

    /// <summary>
    /// Copies of the log file, with a time stamp in their names, in the Backup folder beside it.
    /// </summary>
    internal static class Backup
    {
        /// <summary>
        /// Both the first delay and the repeat interval; read only when the timer is created, so a
        /// later change needs a stop and a start.
        /// </summary>
        public static int BackupMinutes = 10;
        private static System.Threading.Timer backupTimer;

        public static string PrimaryBackup()
        {
            string file = MainWorker.userPathFile;
            if (!ApplicationPath.FileExists(file))
            {
                return "";
            }
            // Takes the name after the last slash and puts the time stamp before the extension: a
            // log named L.db copied at 14:05:09 becomes "L <date> 140509.db". A name whose only
            // dot is first gets the stamp at its end.
            string name = file.Substring(file.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            int dot = name.LastIndexOf('.');
            string backup = MainWorker.userPathShared + "\\Backup\\" + (dot > 0 ? name.Substring(0, dot) : name) + " " + DateTime.Now.ToString("yyyy-MM-dd HHmmss") + (dot > 0 ? name.Substring(dot) : "");
            System.IO.Directory.CreateDirectory(MainWorker.userPathShared + "\\Backup");
            // Overwrite is on, so two copies made in the same second replace each other instead of
            // failing.
            System.IO.File.Copy(file, backup, true);
            return backup;
        }

        public static void StartBackupTimer()
        {
            // Created only once, so the repeated OpenLogFile calls never stack timers.
            if (backupTimer == null)
            {
                // Runs on a thread-pool thread; an IOException, such as a locked log, is dropped
                // and the next tick tries again.
                backupTimer = new System.Threading.Timer(state =>
                {
                    try { PrimaryBackup(); }
                    catch (System.IO.IOException) { }
                }, null, BackupMinutes * 60000, BackupMinutes * 60000);
            }
        }

        public static void StopBackupTimer()
        {
            if (backupTimer != null)
            {
                backupTimer.Dispose();
                // Cleared so that StartBackupTimer can create a fresh timer.
                backupTimer = null;
            }
        }

        public static void BackupOnClose()
        {
            // Unlike the timer callback, nothing is caught here, so a failed copy reaches the
            // caller.
            PrimaryBackup();
        }
    }

    internal static class ADIF
    {
        /// <summary>
        /// Every text field of a record is stored trimmed, and never null.
        /// </summary>
        public static void FinalCheckBeforeAdding(ref VariablesQSORecord qso)
        {
            foreach (System.Reflection.FieldInfo field in VariablesQSORecord.Fields)
            {
                if (field.FieldType == typeof(string))
                {
                    // A null text field becomes empty and whitespace is cut from both ends; fields
                    // of other types are left alone.
                    field.SetValue(qso, ((string)field.GetValue(qso) ?? "").Trim());
                }
            }
        }
    }
}
