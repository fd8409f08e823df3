/*
 * Central static hub of the logger: it holds paths, running totals and list flags, reads and
 * writes settings by reflecting over Variables' public static fields, and stores contacts in an
 * ODBC table whose columns are generated from VariablesQSORecord.Fields. OpenLogFile loads every
 * row into QSOList.QSOlist under a lock and RecountTotals derives the counters from that list.
 * AddRecord writes one row and touches neither the list nor the totals. The UI helpers read the
 * same list to fill the main ListView, give serial numbers and section tallies, check an entry
 * before logging and spot the last contact through telnetWorker.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Reflection;
using System.Windows.Forms;

namespace ZalleDor
{
    internal static class MainWorker
    {
        /// <summary>
        /// Every path hangs off My Documents; userPathFile is the log AddRecord writes, the one the
        /// backups copy and the one named in the saving-thread warning.
        /// </summary>
        public static string userPathShared = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\ZalleDor";
        public static string userPathSettings = userPathShared + "\\Settings";
        public static string userPathFile = userPathShared + "\\HPM150.db";

        /// <summary>
        /// Fixed slots for 100 sections; SectionCounter counts the ones in use.
        /// </summary>
        public static string[] lblSecAbbr = new string[100];
        public static Label[] lblSecCtl = new Label[100];
        public static int SectionCounter = 0;

        /// <summary>
        /// Highest fldPrimaryKey in the loaded list, set by RecountTotals; 0 for an empty log.
        /// </summary>
        public static Int32 LastLoadedPrimaryKeyNumberIncrement = 0;
        public static DateTime LogLoadedAt = DateTime.MinValue;
        /// <summary>
        /// Number of records in QSOList.QSOlist at the last recount.
        /// </summary>
        public static int CCounter = 0;
        public static int CWContactCount = 0;
        public static int PHContactCount = 0;
        public static int DIGContactCount = 0;
        public static double TotalContactPoints = 0;
        public static double TotalQSOPoints = 0;
        /// <summary>
        /// Operating time in seconds; kept in the settings file and set through
        /// UpdateOpTimeClockToRobotQuestion.
        /// </summary>
        public static int ContestSecondsElapsed = 0;

        /// <summary>
        /// NeedToList is raised after a load and cleared once ListCallsInMainList has refilled the
        /// view; ListingNow is true only while that refill runs.
        /// </summary>
        public static bool NeedToList = false;
        public static bool ListingNow = false;
        public static int RefreshRate = 3000;
        public static bool AllowDuplicates = false;
        public static bool ListCurrentBandOnly = false;
        public static bool ListLast20 = false;

        public static TelnetWorker telnetWorker = new TelnetWorker();

        /// <summary>
        /// Last moment the saving worker was seen idle; CheckStatusOfSavingThread measures how long
        /// it has been busy from here.
        /// </summary>
        private static DateTime savingThreadIdleAt = DateTime.UtcNow;

        #region Settings
        private static IEnumerable<FieldInfo> SettingFields()
        {
            foreach (FieldInfo field in typeof(Variables).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // userPasswordStatus is left out because LoadSettings works it out from the
                // registration values instead of reading it.
                if (field.Name != "userPasswordStatus")
                {
                    yield return field;
                }
            }
        }

        public static void LoadSettings()
        {
            string file = userPathSettings + "\\Settings.xml";
            UserPreferencesGeneric prefs = new UserPreferencesGeneric();
            // With no file, prefs stays empty, every lookup gets its default and each field keeps
            // its current value.
            if (ApplicationPath.FileExists(file))
            {
                prefs.LoadSettingsFile(file);
            }
            foreach (FieldInfo field in SettingFields())
            {
                string value = prefs.GetUserPerferences(field.Name, null);
                if (value == null)
                {
                    continue;
                }
                if (field.FieldType == typeof(System.Drawing.Color))
                {
                    // Colors are kept as ARGB integers, the form SaveSettings writes; "-65536"
                    // reads back as opaque red.
                    field.SetValue(null, System.Drawing.Color.FromArgb(Int32.Parse(value)));
                }
                else
                {
                    // Other types go through their TypeConverter in the invariant culture, so a
                    // value saved on one locale reads the same on another; a value the converter
                    // rejects throws and the rest of the load is skipped.
                    field.SetValue(null, System.ComponentModel.TypeDescriptor.GetConverter(field.FieldType).ConvertFromInvariantString(value));
                }
            }
            // Settings held on other classes are not Variables fields, so they are read by fixed
            // keys with defaults; booleans compare against "True", exactly what bool.ToString
            // writes.
            AllowDuplicates = prefs.GetUserPerferences("AllowDuplicates", "False") == "True";
            RigInterface.RigName = prefs.GetUserPerferences("RigName", "None");
            DXFiltering.JumpToNextDXSpotOnEntry = prefs.GetUserPerferences("JumpToNextDXSpotOnEntry", "False") == "True";
            SuperCheckPartial.SCPEnabled = prefs.GetUserPerferences("SCPEnabled", "False") == "True";
            SuperCheckPartial.showResultsOnSeperateForm = prefs.GetUserPerferences("SCPSeparate", "False") == "True";
            SuperCheckPartial.FileName = prefs.GetUserPerferences("SCPFile", "");
            NetworkBandAndChat.NetworkFunctionsEnabled = prefs.GetUserPerferences("NetworkFunctionsEnabled", "False") == "True";
            NetworkLogging.TCPNetworkLogging = prefs.GetUserPerferences("TCPNetworkLogging", "False") == "True";
            NetworkLogging.TCPNetworkClient = prefs.GetUserPerferences("TCPNetworkClient", "False") == "True";
            NetworkBandAndChat.ServerName = prefs.GetUserPerferences("ServerName", "127.0.0.1");
            NetworkBandAndChat.thisClientName = prefs.GetUserPerferences("thisClientName", System.Net.Dns.GetHostName());
            CW.RepeatOn = prefs.GetUserPerferences("CWRepeatOn", "False") == "True";
            CW.RepeatDelay = double.Parse(prefs.GetUserPerferences("CWRepeatDelay", "2"), System.Globalization.CultureInfo.InvariantCulture);
            // Comes after the reflection loop so that it checks the values just loaded into
            // Variables.
            Variables.userPasswordStatus = PasswordCheck.Status(Variables.RegistrationCall, Variables.RegistrationPassword);
            // A non-numeric saved value makes Int32.Parse throw.
            ContestSecondsElapsed = Int32.Parse(prefs.GetUserPerferences("ContestSecondsElapsed", "0"));
        }

        public static void SaveSettings()
        {
            // Builds the file anew from current values, mirroring LoadSettings: the same keys and
            // the same ARGB and invariant encodings, so everything written here is read back
            // there.
            UserPreferencesGeneric prefs = new UserPreferencesGeneric();
            foreach (FieldInfo field in SettingFields())
            {
                object value = field.GetValue(null);
                if (value is System.Drawing.Color)
                {
                    prefs.UpdateUserPreferences(field.Name, ((System.Drawing.Color)value).ToArgb().ToString());
                }
                else if (value != null)
                {
                    prefs.UpdateUserPreferences(field.Name, System.ComponentModel.TypeDescriptor.GetConverter(field.FieldType).ConvertToInvariantString(value));
                }
            }
            prefs.UpdateUserPreferences("AllowDuplicates", AllowDuplicates.ToString());
            prefs.UpdateUserPreferences("RigName", RigInterface.RigName);
            prefs.UpdateUserPreferences("JumpToNextDXSpotOnEntry", DXFiltering.JumpToNextDXSpotOnEntry.ToString());
            prefs.UpdateUserPreferences("SCPEnabled", SuperCheckPartial.SCPEnabled.ToString());
            prefs.UpdateUserPreferences("SCPSeparate", SuperCheckPartial.showResultsOnSeperateForm.ToString());
            prefs.UpdateUserPreferences("SCPFile", SuperCheckPartial.FileName);
            prefs.UpdateUserPreferences("NetworkFunctionsEnabled", NetworkBandAndChat.NetworkFunctionsEnabled.ToString());
            prefs.UpdateUserPreferences("TCPNetworkLogging", NetworkLogging.TCPNetworkLogging.ToString());
            prefs.UpdateUserPreferences("TCPNetworkClient", NetworkLogging.TCPNetworkClient.ToString());
            prefs.UpdateUserPreferences("ServerName", NetworkBandAndChat.ServerName);
            prefs.UpdateUserPreferences("thisClientName", NetworkBandAndChat.thisClientName);
            prefs.UpdateUserPreferences("CWRepeatOn", CW.RepeatOn.ToString());
            // Invariant culture keeps 2.5 as "2.5" on every locale, matching the invariant parse
            // in LoadSettings.
            prefs.UpdateUserPreferences("CWRepeatDelay", CW.RepeatDelay.ToString(System.Globalization.CultureInfo.InvariantCulture));
            prefs.UpdateUserPreferences("ContestSecondsElapsed", ContestSecondsElapsed.ToString());
            prefs.SaveSettingsFile(userPathSettings + "\\Settings.xml");
        }
        #endregion

        #region Log file
        private static string TableDefinition()
        {
            List<string> columns = new List<string>();
            foreach (FieldInfo field in VariablesQSORecord.Fields)
            {
                // fldPrimaryKey becomes INTEGER PRIMARY KEY, double fields REAL and all others
                // TEXT, in Fields order; IF NOT EXISTS lets the statement run before every use,
                // which is how a new file gets its table.
                columns.Add(field.Name + (field.Name == "fldPrimaryKey" ? " INTEGER PRIMARY KEY" : field.FieldType == typeof(double) ? " REAL" : " TEXT"));
            }
            return "CREATE TABLE IF NOT EXISTS tblContacts (" + string.Join(", ", columns) + ")";
        }

        private static void Execute(OdbcConnection connection, string sql)
        {
            using (OdbcCommand command = new OdbcCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        private static void ReadRecords(string file, string sql, List<VariablesQSORecord> list)
        {
            // Callers handle locking: OpenLogFile locks QSOlist around this,
            // RetrieveTempRecordsQuery takes no lock.
            OdbcConnection connection = AccessDatabaseManager.OpenConnection(file);
            try
            {
                Execute(connection, TableDefinition());
                // The list is cleared only after the table exists, and stays empty if the query
                // then fails.
                list.Clear();
                using (OdbcCommand command = new OdbcCommand(sql, connection))
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        VariablesQSORecord qso = new VariablesQSORecord();
                        foreach (FieldInfo field in VariablesQSORecord.Fields)
                        {
                            // Each column is looked up by the field's name, so the query must
                            // return a column for every field.
                            object value = reader[field.Name];
                            if (value != DBNull.Value)
                            {
                                // A NULL column leaves the field at its default; strings take
                                // ToString, other types Convert.ChangeType, which throws on a
                                // value it cannot convert.
                                field.SetValue(qso, field.FieldType == typeof(string) ? value.ToString() : Convert.ChangeType(value, field.FieldType));
                            }
                        }
                        list.Add(qso);
                    }
                }
            }
            finally
            {
                // Closed in finally so a failed query does not keep the file open.
                connection.Close();
            }
        }

        /// <summary>
        /// Loads the whole log into QSOList.QSOlist, creating the file when it does not exist,
        /// and recounts the totals from it.
        /// </summary>
        public static void OpenLogFile(string file)
        {
            LogLoadedAt = DateTime.UtcNow;
            // The lock keeps list readers such as ListCallsInMainList from seeing a half-filled
            // list, and the totals are recounted before it is released.
            lock (QSOList.QSOlist)
            {
                ReadRecords(file, "SELECT * FROM tblContacts ORDER BY fldPrimaryKey", QSOList.QSOlist);
                RecountTotals();
            }
            // Asks for the main list to be redrawn; the backup timer starts here, only once per
            // run.
            NeedToList = true;
            Backup.StartBackupTimer();
        }

        /// <summary>
        /// Counts, points, last key and record count anew from QSOList.QSOlist.
        /// </summary>
        public static void RecountTotals()
        {
            // Counters are zeroed first because UpdateScoreTotals only adds: three CW records
            // worth 2 points each then give CWContactCount 3 and TotalContactPoints 6.
            CWContactCount = PHContactCount = DIGContactCount = 0;
            TotalContactPoints = 0;
            LastLoadedPrimaryKeyNumberIncrement = 0;
            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                UpdateScoreTotals(qso);
                // Takes the largest key rather than the last record's.
                LastLoadedPrimaryKeyNumberIncrement = Math.Max(LastLoadedPrimaryKeyNumberIncrement, qso.fldPrimaryKey);
            }
            CCounter = QSOList.QSOlist.Count;
        }

        public static int CountRecords(string file)
        {
            OdbcConnection connection = AccessDatabaseManager.OpenConnection(file);
            try
            {
                // The table is created first, so a new file counts 0 instead of failing.
                Execute(connection, TableDefinition());
                using (OdbcCommand command = new OdbcCommand("SELECT COUNT(*) FROM tblContacts", connection))
                {
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }
            finally
            {
                connection.Close();
            }
        }

        public static void UpdateLogFile(string file)
        {
            OpenLogFile(file);
        }

        public static void RetrieveTempRecordsQuery(string file, string sql)
        {
            // Fills QSOListTemp.QSOlistTemp with whatever sql selects, replacing what was there.
            ReadRecords(file, sql, QSOListTemp.QSOlistTemp);
        }

        /// <summary>
        /// Writes a contact; the log gives it the next key. Mode 1 writes through the persistent
        /// connection (opening it if need be) for runs of records; mode 0 uses a connection of
        /// its own, so that it can run on backgroundWorker1's thread.
        /// </summary>
        public static void AddRecord(VariablesQSORecord qso, int mode)
        {
            // Mode 1 leaves the persistent connection open after the insert; any other mode opens
            // its own connection and closes it.
            if (mode == 1)
            {
                AccessDatabaseManager.OpenAccessPersistentConnection(userPathFile);
            }
            OdbcConnection connection = mode == 1 ? AccessDatabaseManager.PersistentConnection : AccessDatabaseManager.OpenConnection(userPathFile);
            try
            {
                Execute(connection, TableDefinition());
                List<string> names = new List<string>();
                using (OdbcCommand command = new OdbcCommand("", connection))
                {
                    foreach (FieldInfo field in VariablesQSORecord.Fields)
                    {
                        if (field.Name != "fldPrimaryKey")
                        {
                            names.Add(field.Name);
                            // fldPrimaryKey is left out so the log gives the key; a null field is
                            // sent as an empty string, so this path never writes NULL.
                            command.Parameters.AddWithValue(field.Name, field.GetValue(qso) ?? "");
                        }
                    }
                    // ODBC binds "?" markers by position, so the placeholders follow the order in
                    // which parameters were added: three fields give "(a, b, c) VALUES (?, ?, ?)".
                    command.CommandText = "INSERT INTO tblContacts (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", names.ConvertAll(n => "?")) + ")";
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                if (mode != 1)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Empties the log file: it is deleted and made again with an empty table.
        /// </summary>
        public static void CreateNewAccessDatabase(string file)
        {
            // Notes whether a persistent connection was open, closes it so the file can be
            // deleted, and reopens it on the new file at the end.
            bool persistent = AccessDatabaseManager.PersistentConnection != null;
            AccessDatabaseManager.CloseMDBConnection();
            if (ApplicationPath.FileExists(file))
            {
                ApplicationPath.DeleteFile(file);
            }
            OdbcConnection connection = AccessDatabaseManager.OpenConnection(file);
            Execute(connection, TableDefinition());
            connection.Close();
            if (persistent)
            {
                AccessDatabaseManager.OpenAccessPersistentConnection(file);
            }
        }

        /// <summary>
        /// The key of the newest record with this call, date and time, or 0.
        /// </summary>
        public static Int32 DetermineLastIndexNumberEntered(string file, string call, string date, string time)
        {
            OdbcConnection connection = AccessDatabaseManager.OpenConnection(file);
            try
            {
                using (OdbcCommand command = new OdbcCommand("SELECT MAX(fldPrimaryKey) FROM tblContacts WHERE fldCall = ? AND fldDateStr = ? AND fldTimeOnStr = ?", connection))
                {
                    command.Parameters.AddWithValue("call", call);
                    command.Parameters.AddWithValue("date", date);
                    command.Parameters.AddWithValue("time", time);
                    object value = command.ExecuteScalar();
                    // MAX over no matching rows gives NULL, which becomes 0.
                    return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
                }
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Marks the log as rewritten (edited, deleted or sorted) in a file beside it, so that
        /// other stations sharing the file know to reload it.
        /// </summary>
        public static void WriteEditDeleteFile(string file, bool edit)
        {
            // Writes the UTC time in round-trip "o" form followed by " edit" or " rewrite"; the
            // file is overwritten, so only the latest mark remains.
            System.IO.File.WriteAllText(file + ".edit", DateTime.UtcNow.ToString("o") + (edit ? " edit" : " rewrite"));
        }

        /// <summary>
        /// Tells in the label when the saving worker has been busy for more than 60 seconds.
        /// </summary>
        public static void CheckStatusOfSavingThread(System.ComponentModel.BackgroundWorker worker, Label label)
        {
            // Each call made while the worker is idle moves the start forward, so the warning
            // appears only after more than 60 seconds of unbroken work.
            if (!worker.IsBusy)
            {
                savingThreadIdleAt = DateTime.UtcNow;
            }
            else if ((DateTime.UtcNow - savingThreadIdleAt).TotalSeconds > 60)
            {
                label.Text = "Saving the previous contact has taken more than 60 seconds.  Please check the log file " + userPathFile + ".";
            }
        }
        #endregion

        #region Main list and totals
        internal static ListViewItem ListItem(VariablesQSORecord qso)
        {
            ListViewItem item = new ListViewItem(qso.fldPrimaryKey.ToString());
            // The key is the item's text; subitems take fields 1 to Length - 2, so the first and
            // the last field in Fields are not added, and the date column also carries the time
            // on.
            for (int i = 1; i < VariablesQSORecord.Fields.Length - 1; i++)
            {
                string text = Convert.ToString(VariablesQSORecord.Fields[i].GetValue(qso));
                item.SubItems.Add(VariablesQSORecord.Fields[i].Name == "fldDateStr" ? text + " " + qso.fldTimeOnStr : text);
            }
            return item;
        }

        /// <summary>
        /// Lists the log newest first: count records at the most (-1 for all, or the last 20 when
        /// ListLast20 is set), of the current band only when ListCurrentBandOnly is set.
        /// </summary>
        public static void ListCallsInMainList(Form form, ListView lv, int count)
        {
            if (form.InvokeRequired)
            {
                // Re-runs itself on the UI thread and returns; inside the invoked call
                // InvokeRequired is false.
                form.Invoke((Action)(() => ListCallsInMainList(form, lv, count)));
                return;
            }
            // Only an "all" request (-1) is cut to 20 by ListLast20; an explicit count is kept.
            if (count < 0 && ListLast20)
            {
                count = 20;
            }
            ListingNow = true;
            // BeginUpdate stops the view repainting for every added item until EndUpdate.
            lv.BeginUpdate();
            lv.Items.Clear();
            lock (QSOList.QSOlist)
            {
                // Walks from the end so the newest is listed first, stopping once count items have
                // been added; with ListCurrentBandOnly only matching records count, so count 5 on
                // a log with 3 matches lists 3.
                for (int i = QSOList.QSOlist.Count - 1; i > -1 && (count < 0 || lv.Items.Count < count); i--)
                {
                    if (!ListCurrentBandOnly || QSOList.QSOlist[i].fldBand == Variables.currentBand)
                    {
                        lv.Items.Add(ListItem(QSOList.QSOlist[i]));
                    }
                }
            }
            lv.EndUpdate();
            NeedToList = false;
            ListingNow = false;
        }

        public static void InsertCallInMainList(Form form, ListView lv, int index, VariablesQSORecord qso)
        {
            // A negative index puts the item at the top, where the newest contact sits in a list
            // ordered newest first.
            lv.Items.Insert(index < 0 ? 0 : index, ListItem(qso));
        }

        public static void UpdateScoreTotals(VariablesQSORecord qso)
        {
            // Modes other than CW, PH and DIG add points but raise no mode count.
            switch (qso.fldModeContest)
            {
                case "CW": CWContactCount++; break;
                case "PH": PHContactCount++; break;
                case "DIG": DIGContactCount++; break;
            }
            TotalContactPoints += qso.fldPoints;
        }

        /// <summary>
        /// The serial number of the next contact (next true) or of the last one.
        /// </summary>
        public static string DetermineSerialNumberSent(bool next)
        {
            // The serial follows the list size, not the keys: with 41 logged, the next is "42" and
            // the last "41".
            return (QSOList.QSOlist.Count + (next ? 1 : 0)).ToString();
        }

        public static string SectionContactTotals(string section)
        {
            int cw = 0, ph = 0, dig = 0;
            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                // The section must match exactly, including case.
                if (qso.fldSection == section)
                {
                    if (qso.fldModeContest == "CW") { cw++; }
                    if (qso.fldModeContest == "PH") { ph++; }
                    if (qso.fldModeContest == "DIG") { dig++; }
                }
            }
            return "CW: " + cw + "   PH: " + ph + "   DIG: " + dig;
        }

        public static void UpdateClocks(Label localTime, Label amPm, Label utcTime, Label utcDate)
        {
            DateTime local = DateTime.Now;
            DateTime utc = DateTime.UtcNow;
            // "h" gives a 12-hour hour without a leading zero; AM or PM is worked out from the
            // 24-hour Hour.
            localTime.Text = local.ToString("h:mm:ss");
            amPm.Text = local.Hour < 12 ? "AM" : "PM";
            utcTime.Text = utc.ToString("HH:mm:ss");
            utcDate.Text = utc.ToString("yyyy/MM/dd") + " UTC";
        }

        /// <summary>
        /// A mode typed in the mode box is logged in capitals, without spaces.
        /// </summary>
        public static void OverrideMode(TextBox mode)
        {
            mode.Text = mode.Text.Trim().ToUpper();
        }
        #endregion

        #region Entry checks, operating time and spotting
        public static bool BearingLongPath = false;
        public static double LastBearing = -1;

        public static bool PreLogCheck(TextBox call, Label dialogue, Label duplicates)
        {
            // Only letters, digits and '/' pass; an empty call passes this check.
            foreach (char c in call.Text)
            {
                if (!char.IsLetterOrDigit(c) && c != '/')
                {
                    FormFunctions.Beep();
                    dialogue.Text = call.Text + " is not a valid call sign.  A call sign holds only letters, digits and '/'.";
                    return false;
                }
            }
            // Any status other than that exact string stops logging once the loaded list holds 30
            // records.
            if (Variables.userPasswordStatus != "10.3" && QSOList.QSOlist.Count >= 30)
            {
                FormFunctions.Beep();
                dialogue.Text = "This unregistered copy is limited to 30 contacts.  Please register it (Help > Register) to log more.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the bands and modes on which the call was already worked, nothing for a call
        /// never worked; a dupe warning for the call stands.
        /// </summary>
        public static void CallTab(TextBox call, Label dialogue, Label duplicates, Label smallDialogue)
        {
            string worked = DupeCheck.WorkedOn(call.Text);
            // A label already starting with "Dupe: " and this call is left alone, so the worked-on
            // summary never replaces a dupe warning.
            if (!duplicates.Text.StartsWith("Dupe: " + call.Text + " "))
            {
                duplicates.Text = worked.Length > 0 ? call.Text + " worked on: " + worked : "";
            }
        }

        /// <summary>
        /// The RST box entered by a click (not by tabbing from the call box) shows the same.
        /// </summary>
        public static void SecondFieldEntry(Form form, TextBox call, Label dialogue, Label duplicates, Label smallDialogue)
        {
            // Control.MouseButtons is the buttons held right now, so focus arriving by keyboard
            // does nothing here, and an empty call does nothing either.
            if (Control.MouseButtons != MouseButtons.None && call.TextLength > 0)
            {
                CallTab(call, dialogue, duplicates, smallDialogue);
            }
        }

        /// <summary>
        /// Shows a bearing, the long path's when that is chosen; a negative one shows nothing.
        /// </summary>
        public static void ShowBearing(Label label, double shortPath)
        {
            LastBearing = shortPath;
            // The long path adds 180 modulo 360, so short 300 gives long 120; Math.Round rounds
            // halves to even, so 120.5 shows 120.
            label.Text = shortPath < 0 ? "" : "Bearing: " + Math.Round(BearingLongPath ? (shortPath + 180) % 360 : shortPath).ToString();
        }

        public static void LabelBearingLongPath(Label bearing)
        {
            // Reshows the stored bearing so the label flips at once; a stored -1 still shows
            // nothing.
            BearingLongPath = !BearingLongPath;
            ShowBearing(bearing, LastBearing);
        }

        /// <summary>
        /// Asks for the operating time so far (hours:minutes:seconds) and sets it.
        /// </summary>
        public static void UpdateOpTimeClockToRobotQuestion()
        {
            // Starts from the current time as text; Cancel or text TimeSpan.TryParse rejects
            // changes nothing, and "2:30:15" sets 9015 seconds.
            string value = StringFunctions.FormatElapsedTime(new TimeSpan(0, 0, ContestSecondsElapsed));
            TimeSpan time;
            if (InputBox.Display("Operating Time", "Please enter your operating time so far (hours:minutes:seconds).", ref value) == DialogResult.OK && TimeSpan.TryParse(value, out time))
            {
                ContestSecondsElapsed = (int)time.TotalSeconds;
            }
        }

        public static void CopyLastContactToClipboard()
        {
            if (QSOList.QSOlist.Count > 0)
            {
                VariablesQSORecord qso = QSOList.QSOlist[QSOList.QSOlist.Count - 1];
                // Space-separated in a fixed order, call first and time last.
                Clipboard.SetText(qso.fldCall + " " + qso.fldClass + " " + qso.fldSection + " " + qso.fldSPCNum + " " + qso.fldBand + " " + qso.fldMode + " " + qso.fldDateStr + " " + qso.fldTimeOnStr);
            }
        }

        /// <summary>
        /// Spots a contact on the cluster: "DX kHz call comment"; the text of what was done.
        /// </summary>
        private static string Spot(VariablesQSORecord qso)
        {
            double mhz;
            // The contact's own frequency wins and the rig's is used when that is empty; both are
            // taken as MHz and parsed in the current culture.
            if (!double.TryParse(qso.fldFrequency.Length > 0 ? qso.fldFrequency : RigInterface.strFrequency, out mhz))
            {
                return "There is no frequency to spot " + qso.fldCall + " on.";
            }
            // MHz times 1000 with one decimal, so 14.025 gives "DX 14025.0" followed by the call,
            // class and section.
            string command = "DX " + (mhz * 1000).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " " + qso.fldCall + " HPM " + qso.fldClass + " " + qso.fldSection;
            telnetWorker.Send(command);
            return "Spotted: " + command;
        }

        public static void SpotLast(Label dialogue)
        {
            if (QSOList.QSOlist.Count > 0)
            {
                dialogue.Text = Spot(QSOList.QSOlist[QSOList.QSOlist.Count - 1]);
            }
        }

        public static void ToggleSpotStationsOnEntry(Form form, Label dialogue, ToolStripMenuItem item)
        {
            Variables.SpotStationsOnEntry = !Variables.SpotStationsOnEntry;
            item.Checked = Variables.SpotStationsOnEntry;
            dialogue.Text = "Spot on entry is " + (Variables.SpotStationsOnEntry ? "on." : "off.");
        }

        public static void ToggleJumpToNextDXSpotOnEntry(Form form, Label dialogue, ToolStripMenuItem item)
        {
            DXFiltering.JumpToNextDXSpotOnEntry = !DXFiltering.JumpToNextDXSpotOnEntry;
            item.Checked = DXFiltering.JumpToNextDXSpotOnEntry;
            dialogue.Text = "Jump to the next spot on entry is " + (DXFiltering.JumpToNextDXSpotOnEntry ? "on." : "off.");
        }

        /// <summary>
        /// After each save (on the saving thread): spots the contact, and takes the next Needed
        /// spot into the entry row, as the settings say.
        /// </summary>
        public static void PostEnterProcessing(Form form, TextBox call, TextBox frequency)
        {
            if (Variables.SpotStationsOnEntry && QSOList.QSOlist.Count > 0)
            {
                // The text Spot returns is dropped here; nothing is shown for this spot.
                Spot(QSOList.QSOlist[QSOList.QSOlist.Count - 1]);
            }
            if (DXFiltering.JumpToNextDXSpotOnEntry)
            {
                // This runs on the saving thread, so taking the next spot is queued on the UI
                // thread with BeginInvoke and not waited for; form must be a Form1.
                form.BeginInvoke((Action)(() => ((Form1)form).TakeSpot("Needed")));
            }
        }

        public static void DisplayShortcutListForm(Form form)
        {
            // Shown modeless and owned by form, so it stays above it; each entry is split on '|'
            // into its key and action columns.
            Form list = new Form();
            Window.Setup(list, "Shortcut List", 460, 320);
            ListView table = Window.Table(list, "Key", "Does");
            table.Columns[1].Width = 320;
            string[] keys = { "Space or Tab|Next field", "Enter|Log the contact", "Esc|Clear the entry boxes", "F1 to F4|Send the CW messages (CW mode)", "F11|Keyboard CW: send what is typed in the call box",
                "F12|Stop sending CW", "A digit after a call|Starts the RST box", "ON, then G|Section GTA", "Click on a section|Takes it, and tunes to its last spot" };
            foreach (string key in keys) { Window.Row(table, key.Split('|')); }
            list.Show(form);
        }
        #endregion
    }
}
