/*
 * Keeps a shared, process-wide list of distinct multiplier strings and counts them, and checks
 * contest entry input typed into Windows Forms text boxes. TempKeypressCheck filters single key
 * presses as they are typed, while CategoryCheck and TemperatureCheck test a whole entry. When an
 * entry fails, the check beeps and puts focus back in the box so the user can correct it.
 */
using System.Linq;

namespace ZalleDor
{
    internal class OtherMultiplierLists
    {
        public static System.Collections.Generic.List<string> OtherMultipliers160 = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Duplicates are skipped, so the count is of distinct values; string equality is
        /// case-sensitive, so "ab" and "AB" both count.
        /// </summary>
        public static void CheckAndAddMultiplier(string value)
        {
            if (!OtherMultipliers160.Contains(value))
                OtherMultipliers160.Add(value);
        }

        public static double TotalMultipliers()
        {
            // Returns the number of distinct entries as a double.
            return OtherMultipliers160.Count();
        }
    }

    internal class ContestSpecific
    {
        public static System.Windows.Forms.KeyPressEventArgs TempKeypressCheck(System.Windows.Forms.KeyPressEventArgs e)
        {
            //Contest specific
            var keypressresponsetowrongkey = false;
            // Make sure numbers or capitals; No £$%&
            if (e.KeyChar > 13)
            {
                if (e.KeyChar < 45 || e.KeyChar > 70) { keypressresponsetowrongkey = true; }
                if (e.KeyChar > 57 && e.KeyChar < 67) { keypressresponsetowrongkey = true; }
                if (e.KeyChar > 67 && e.KeyChar < 70) { keypressresponsetowrongkey = true; }
            }
            if (keypressresponsetowrongkey) //Stop and Beep
            {
                // Clearing KeyChar and setting Handled keeps the box from inserting the rejected
                // character.
                e.KeyChar = (char)0;
                e.Handled = true;
                System.Media.SystemSounds.Beep.Play();
            }


            return e;
        }

        public static bool CategoryCheck(System.Windows.Forms.TextBox t)
        {
            if (t.TextLength < 2)
            {
                System.Media.SystemSounds.Beep.Play();
                t.Focus();
                return false;
            }

            bool firstpartvalid = false;
            bool secondpartvalid = false;
            string test1 = t.Text.Substring(0, t.TextLength - 1); // get everything but the last character

            int testparse = 0;
            if (int.TryParse(test1, out testparse)) { firstpartvalid = true; }

            test1 = t.Text.Substring(t.TextLength - 1, 1);
            if (test1 == "I" || test1 == "O" || test1 == "H") { secondpartvalid = true; }
            if (firstpartvalid)
            {
                if (secondpartvalid)
                {
                    return true;
                }
            }
            //if get to here - invalid
            System.Media.SystemSounds.Beep.Play();
            t.Focus();
            return false;
        }

        public static bool TemperatureCheck(System.Windows.Forms.TextBox t)
        {
            if (t.Text.Length > 0)
            {
                string test1 = t.Text.Substring(t.Text.Length - 1, 1);
                if (test1 != "F" && test1 != "C")
                {
                    System.Media.SystemSounds.Beep.Play();
                    t.Focus();
                    return false;
                }
                // "98.6F" leaves "98.6", which parses; a bare "F" leaves an empty string, which
                // fails.
                test1 = t.Text.Substring(0, t.Text.Length - 1);
                double testparse = 0;
                bool result = double.TryParse(test1, out testparse);
                if (!result)
                {
                    System.Media.SystemSounds.Beep.Play();
                    t.Focus();
                }
                return result;
            }
            else
            {
                System.Media.SystemSounds.Beep.Play();
                t.Focus();
                return false;
            }
        }
    }
}
