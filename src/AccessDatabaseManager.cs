/*
 * Opens ODBC connections to the log file and keeps one shared connection in PersistentConnection.
 * OpenConnection makes the file's folder before opening; OpenAccessPersistentConnection opens only
 * while none is held, and CloseMDBConnection closes it and sets the field back to null, so the
 * next open builds a fresh connection.
 */
using System.Data.Odbc;

namespace ZalleDor
{
    /// <summary>
    /// The log file's connection. The log is an SQLite file reached through ODBC, with the
    /// driver named by Variables.DatabaseDriver.
    /// </summary>
    internal static class AccessDatabaseManager
    {
        public static OdbcConnection PersistentConnection;

        public static OdbcConnection OpenConnection(string file)
        {
            // Backslashes become the platform's separator, so a path written as folder\log.db
            // still resolves where the separator is '/'.
            string path = file.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            OdbcConnection connection = new OdbcConnection("Driver={" + Variables.DatabaseDriver + "};Database=" + path);
            connection.Open();
            return connection;
        }

        public static void OpenAccessPersistentConnection(string file)
        {
            // A second call while a connection is held keeps the existing one, even when the file
            // differs.
            if (PersistentConnection == null)
            {
                PersistentConnection = OpenConnection(file);
            }
        }

        public static void CloseMDBConnection()
        {
            if (PersistentConnection != null)
            {
                PersistentConnection.Close();
                // Nulling the field lets OpenAccessPersistentConnection open again later.
                PersistentConnection = null;
            }
        }
    }
}
