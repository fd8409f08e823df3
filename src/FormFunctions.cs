/*
 * Wraps common Windows Forms control updates so background threads can call them: each Set* helper
 * passes its change as a lambda to OnUIThread, which runs it on the form's thread. The remaining
 * helpers act directly on whatever thread calls them.
 */
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Control helpers; the Set* ones may be called from any thread and run on the form's.
    /// </summary>
    internal static class FormFunctions
    {
        /// <summary>
        /// When InvokeRequired is true, Invoke blocks the caller until the action has run on the
        /// owner's thread; otherwise the action runs inline at once.
        /// </summary>
        private static void OnUIThread(Control owner, System.Action action)
        {
            if (owner.InvokeRequired)
            {
                owner.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// append 1 adds the text to what the control shows, 0 replaces it; refresh repaints
        /// the control at once.
        /// </summary>
        public static void SetTextToControl(Form form, Control control, string text, int append = 0, bool refresh = true)
        {
            OnUIThread(form, () =>
            {
                // Any append value other than 1 replaces the text: with Text "ab" and text "c",
                // append 1 gives "abc", while 0 or 2 gives "c".
                control.Text = append == 1 ? control.Text + text : text;
                // Refresh repaints immediately instead of waiting for the message loop.
                if (refresh) { control.Refresh(); }
            });
        }

        public static void SetTimerEnableSafe(Form form, Timer timer, bool enabled)
        {
            OnUIThread(form, () => timer.Enabled = enabled);
        }

        public static void SetMenuItemSafe(Form form, ToolStripMenuItem item, bool check)
        {
            OnUIThread(form, () => item.Checked = check);
        }

        public static void SetControlVisibility(Form form, Control control, bool visible)
        {
            OnUIThread(form, () => control.Visible = visible);
        }

        public static void SetClearAllListboxTextItems(Form form, ListBox list)
        {
            OnUIThread(form, () => list.Items.Clear());
        }

        public static void TabToNextField(object sender, KeyPressEventArgs e)
        {
            Control control = (Control)sender;
            // The arguments mean forward, tab stops only, nested containers included, and wrap
            // around.
            control.Parent.SelectNextControl(control, true, true, true, true);
        }

        public static void ClearAllEntryTextBoxes(Form form)
        {
            foreach (Control c in form.Controls)
            {
                // Only direct children of the form are scanned, so text boxes inside panels or
                // group boxes keep their text.
                if (c is TextBox && c.Name.StartsWith("txtEntry"))
                {
                    c.Text = "";
                }
            }
        }

        public static void Beep()
        {
            System.Media.SystemSounds.Beep.Play();
        }
    }
}
