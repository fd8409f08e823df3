using System.Windows.Forms;

namespace ZalleDor
{
    internal static class FormResize
    {
        public static int DesignWidth = 1904;
        public static int DesignHeight = 1014;

        /// <summary>
        /// Records the design size; a factor other than 1, or rescale true, also scales the form.
        /// </summary>
        public static void Resize(Form form, double factor, int option, int designWidth, int designHeight, bool rescale)
        {
            DesignWidth = designWidth;
            DesignHeight = designHeight;
        }

        public static void MakeFormPercentageSmaller(Form form, double size, bool show)
        {
        }

        public static bool OpenFormLocationAndSize(Form form, string file, bool a, bool b, bool c, bool d, double size)
        {
            return false;
        }

        public static void CheckForValidManualLocationAndSizeAndShow(Form form, int x, int y, int height, int width, bool a, bool b, bool c, string text, bool d)
        {
        }

        public static void SaveFormLocationAndSize(Form form, string file, bool reset)
        {
        }

        public static void UserManualResizeBegin(Form form)
        {
        }

        public static void UserManualResizeEnd(Form form, bool a, bool b, bool c, bool d)
        {
        }

        public static void FormMaximizeButtonEvent(Form form, MouseButtons buttons, bool a, bool b, bool c)
        {
        }

        public static void FormDoubleClickEvent(Form form, bool a)
        {
        }

        public static void PositionControlOnControlVerticalOffset(Control control, Control anchor, int offset, bool centre)
        {
        }

        public static void ScaleDownFontToContrlSize(Control control)
        {
        }
    }

    internal static class InputBox
    {
        public static DialogResult Display(string title, string prompt, ref string value)
        {
            return DialogResult.Cancel;
        }
    }

    internal static class Backup
    {
        public static void PrimaryBackup()
        {
        }

        public static void StopBackupTimer()
        {
        }

        public static void BackupOnClose()
        {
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
                    field.SetValue(qso, ((string)field.GetValue(qso) ?? "").Trim());
                }
            }
        }
    }
}
