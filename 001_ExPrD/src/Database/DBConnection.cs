/*
 * Wraps one SQLite database file behind a single shared instance that reads and writes user
 * settings, a per-user run log, license records and server heartbeat records. The connection is
 * built from a file path. A missing file is first filled from a schema script in the same folder,
 * and then the current user's row id is looked up and cached. Public operations take the same
 * lock, open the shared connection, run their commands and close it again in a finally block. Most
 * failures are logged and turned into a fallback return value, while ExecuteSQL rethrows what it
 * catches. Helpers that open the connection themselves are called before the caller opens it,
 * because opening an already open connection throws.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.SQLite;
using ExPrD.Communication;
using ExPrD.License;

namespace ExPrD.Database
{
    /// <summary>
    /// Class for encapsulating all the database functions.
    /// </summary>
    class DBConnection
    {
        // format for datetime
        private const string DATETIME_FORMAT = "{0:yyyy-MM-dd HH:mm:ss.fff}";

        // =========================== TABLES ===========================
        /// <summary>
        /// Name of the table in the database for holding the user's settings.
        /// </summary>
        private const string DB_SETTINGS_TABLE = "UserSettings";
        /// <summary>
        /// Name of the table in the database for holding the licenses.
        /// </summary>
        private const string DB_LICENSE_TABLE = "Licenses";
        /// <summary>
        /// Name of the table with one row per heartbeat attempt, written by InsertHeartBeatResponse
        /// and read newest-first by GetLastHeartbeat.
        /// </summary>
        private const string DB_HEARTBEATS_TABLE = "HeartBeats";

        // =========================== COLUMNS ===========================
        private const string DB_SETTINGS_TABLE_KEY = "key";
        /// <summary>
        /// String value column name. 
        /// </summary>
        private const string COLUMN_STRING    = "strval";
        /// <summary>
        /// Integer value column name. 
        /// </summary>
        private const string COLUMN_INT       = "intval";
        /// <summary>
        /// Boolean value column name. 
        /// </summary>
        private const string COLUMN_BOOL      = "boolval";
        /// <summary>
        /// Decimal value column name. 
        /// </summary>
        private const string COLUMN_DECIMAL   = "decval";
        /// <summary>
        /// System access key. 
        /// </summary>
        private const string COLUMN_SYSTEMKEY = "systemKey";
        /// <summary>
        /// DateTime value column name. 
        /// </summary>
        private const string COLUMN_DATETIME  = "dateval";
        /// <summary>
        /// The modified user column name.
        /// </summary>
        private const string COLUMN_MODIFIED_USER = "modifiedUser";
        /// <summary>
        /// The modified date column name.
        /// </summary>
        private const string COLUMN_MODIFIED_DATE = "modifiedDate";

        // ======================= DB CONNECTION ========================
        private SQLiteConnection _dbConn;

        // singleton implementation
        private static DBConnection _instance;

        /// <summary>
        /// Query for data from UsersLog table.
        /// </summary>
        internal const string QUERY_USERS      = "SELECT UserId, Username, Hostname, LoginFirst, LoginLast, RunsCount FROM UserLogs";
		
        // query for user variables
        internal const string QUERY_SETTINGS   = "SELECT [key], [strval], [intval]," +
                                                " [boolval], [dateval], [decval], [modifiedUser], [modifiedDate], [systemKey] FROM UserSettings";

        // query for license table 
        internal const string QUERY_LICENSES = "SELECT [rid], [licDate], [serial], [license], [licType], [licMode], [users],[modifiedUser],[modifiedDate] FROM Licenses";

        // query for heartbeats table 
        internal const string QUERY_HEART_BEATS = "SELECT [hbDate], [requestMsg], [code], [message], [details],[modifiedUser],[modifiedDate] FROM HeartBeats";

        //=== settings item
        internal const string SETTINGS_DEFAULT_ENCODING = "Parse.DefaultEncoding";

        // reference to acrobat reader executable application path
        internal const string SETTINGS_ATTACHMENT_PDF = "AttachmentPDF";

        /// <summary>
        /// Settings key for the company name; InitDefaultSystemValuesInDB does not seed it.
        /// </summary>
        internal const string SETTINGS_COMPANY = "ExPrint.Company";

        // value of dbUserId for current data / app config file
        internal const string SETTINGS_DB_USER_ID = "DB.UserId";

        // reference to users default printer printing name
        internal const string SETTINGS_DEFAULT_PRINTER_NAME_PREVIEW = "Printer.Preview";

        // reference to users default printer name
        internal const string SETTINGS_DEFAULT_PRINTER_NAME_PRINT = "Printer.Print";

        // reference to export ignore errors
        internal const string SETTINGS_EXPORT_IGNORE_ERRORS = "Export.IgnoreErrors";

        // reference to exprint server url for HB
        internal const string SETTINGS_EXPRINT_SERVER_HEARTBEAT_CHECK = "ExPrint.Server.Heartbeat.Days";

        // reference to exprint server url
        internal const string SETTINGS_EXPRINT_SERVER_URL = "ExPrint.Server.URL";

        // reference to coloring of element focus
        internal const string SETTINGS_FOCUS_COLOR = "FocusColor";

        // reference from configuration wheather we should open html exports automatically in the browser
        internal const string SETTINGS_EXPORT_HTML_AUTO_OPEN = "Export.Html.AutoOpen";
        // reference from configuration wheather we should open xml exports
        internal const string SETTINGS_EXPORT_XML_AUTO_OPEN = "Export.Xml.AutoOpen";

        // reference from configuration wheather we should open pdf exports automatically in the PDF viewer
        internal const string SETTINGS_EXPORT_PDF_AUTO_OPEN = "Export.Pdf.AutoOpen";

        // reference from configuration wheather we should encrypt pdf exports automatically
        internal const string SETTINGS_EXPORT_PDF_AUTO_ENCRYPT = "Export.Pdf.AutoEncrypt";

        // reference to border object color
        internal const string SETTINGS_BORDER_OBJECT_COLOR = "Borders.ObjectColor";

        // reference to border width
        internal const string SETTINGS_BORDER_WIDTH = "Borders.Width";

        // border object
        internal const string SETTINGS_BORDER_OBJECT = "Borders.Object";

        // value if should the printed lines replace diacretic characters
        internal const string SETTINGS_PRINT_REPLACE_DIACRITICS = "Print.ReplaceDiacritics";

        // reference to app sel language
        internal const string SETTINGS_LANGUAGE = "lng";

        // reference to editor word wrap
        internal const string SETTINGS_EDITOR_WORD_WRAP = "Editor.WordWrap";

        /// <summary>
        /// Value written to the server URL setting by InitDefaultSystemValuesInDB.
        /// </summary>
        internal const string DEFAULT_EXPRINT_WAPI_SERVER_URL = "https://exprint.example";

        /// <summary>
        /// Path to database.
        /// If different from setting, new conection string will be created.
        /// </summary>
        internal string PathToDatabase
        {
            get { return this._pathToDb; }
            set
            {
                // Assigning the current path again is a no-op, so no new connection is built and
                // the user id is not looked up again; since _pathToDb starts empty, assigning an
                // empty string before any path is set also does nothing.
                if (value != this._pathToDb)
                {
                    updateConnectionString(value);
                }
            }
        }
        /// <summary>
        /// Serializes every use of _dbConn. A C# lock is reentrant on the same thread, so
        /// LogUserAccess, saveSettingsValue and ExportUsersLog can call other locking methods while
        /// holding it.
        /// </summary>
        private object lockObject = new object();
        private string _pathToDb=string.Empty;
        /// <summary>
        /// Connection-string fragment placed between dbVersion and the value of dbPassword.
        /// </summary>
        private string version = ";Password=";
        /// <summary>
        /// Selects the SQLite version 3 file format in the connection string.
        /// </summary>
        private string dbVersion = "Version=3";
        /// <summary>
        /// -1 means not yet looked up; DbUserId reloads the id while it stays -1.
        /// </summary>
        private int _dbUserId = -1;

        /// <summary>
        /// Konštruktor pripojenia k databáze.
        /// </summary>
        private DBConnection()
        {
            // Builds the connection from the application folder plus the relative path stored in
            // the application settings, so a missing database file is created on first use of
            // Instance.
            updateConnectionString(Constants.applicationDir + "/" + Properties.Settings.Default.DbRelativePath);
        }

        /// <summary>
        /// Returns current connection string.
        /// </summary>
        internal string GetConnectionString()
        {
            // _dbConn is null only after an empty path was given to updateConnectionString.
            if (this._dbConn == null) { return string.Empty; }
            return this._dbConn.ConnectionString;
        }
        
        // database password
        private string dbPassword
        {
            get
            {
                return "DB_PASSWORD_PLACEHOLDER";
            }
        }
        /// <summary>
        /// Loads the _dbUserId from database table Users Table of the UserLogs database. 
        /// If none found user must be in databse...
        /// </summary>
        private int getDbUserId()
        {
            // Stays -1 only if the lookup throws.
            int retVal = -1;
            lock (lockObject)
            {
                try
                {
                    // Opens and closes the shared connection itself, so it expects the connection
                    // to be closed when called.
                    _dbConn.Open();
                    using (SQLiteCommand command = _dbConn.CreateCommand())
                    {
                        command.CommandText = "SELECT UserId FROM UserLogs WHERE (Username = @user) AND (Hostname = @host)";
                        command.Parameters.Add(new SQLiteParameter("@user", Settings.CurrentUserName));
                        command.Parameters.Add(new SQLiteParameter("@host", Settings.CurrentHostName));
                        object rpo = command.ExecuteScalar();
                        // When no row matches, ExecuteScalar returns null and
                        // Convert.ToInt32(null) gives 0, so an unknown user yields 0 rather than
                        // -1.
                        retVal = Convert.ToInt32(rpo);
                    }
                }
                catch (SQLiteException sex)
                {
                    // SQLite errors are logged with their error code, other errors without; both
                    // leave the result at -1.
                    DebugClass.debugError("DBConnection.GetUserId(error-code=" + sex.ErrorCode.ToString() + ")", sex);
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.GetUserId", ex); }
                finally { _dbConn.Close(); }
            }
            return retVal;
        }
        /// <summary>
        /// Current User Id value
        /// </summary>
        internal int DbUserId
        {
            get
            {
                // Only -1 triggers a reload, so a 0 from an unknown user stays cached until
                // LogUserAccess stores the id of the row it inserts.
                if (this._dbUserId == -1)
                {
                    this._dbUserId = getDbUserId();
                }
                return this._dbUserId;
            }
        }

        /// <summary>
        /// Updates a databse connection string  
        /// </summary>
        private void updateConnectionString(string pathToDB)
        {
            // The lock is held while the connection is replaced and a new database is possibly
            // created, so no other method runs a command in between.
            lock (lockObject)
            {
                // An empty path clears the connection instead of building one.
                if (!(pathToDB.Equals(string.Empty)))
                {
                    // Path.GetFullPath turns a relative path into an absolute one based on the
                    // current working directory before it goes into the Data Source.
                    this._dbConn = new SQLiteConnection("Data Source=" + Path.GetFullPath(pathToDB) + ";" + this.dbVersion + this.version + dbPassword);
                    // A database that does not exist yet is created from the schema shipped beside it.
                    if (!File.Exists(Path.GetFullPath(pathToDB)))
                    {
                        // createDatabase runs on the new connection while the lock is still held;
                        // its Open call is what brings the file into existence before the schema
                        // script runs.
                        createDatabase(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(pathToDB)), "schema.sql"));
                    }

                }
                else
                {
                    this._dbConn = null;
                }
                // The path is recorded even when it is empty, so PathToDatabase reports what was
                // last requested.
                this._pathToDb = pathToDB;
            }
            if (this._dbConn != null)
            {
                // Runs after the lock is released, since getDbUserId takes the lock itself; it
                // overwrites any id cached for the previous database file.
                _dbUserId = getDbUserId();
            }
        }

        /// <summary>
        /// Creates the tables and views of a new database from the schema file.
        /// </summary>
        private void createDatabase(string schemaFile)
        {
            // Called from updateConnectionString while that method holds the lock, so it does not
            // lock again.
            try
            {
                _dbConn.Open();
                using (SQLiteCommand command = _dbConn.CreateCommand())
                {
                    // The whole script text is passed as one command, and System.Data.SQLite runs
                    // each statement in it in turn; a missing file or a failing statement is only
                    // logged.
                    command.CommandText = File.ReadAllText(schemaFile);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex) { DebugClass.debugError("DBConnection.createDatabase", ex); }
            finally { _dbConn.Close(); }
        }

        /// <summary>
        /// Instance pre singleton.
        /// </summary>
        internal static DBConnection Instance
        {
            get
            {
                // The first access constructs the instance, which builds the connection and looks
                // up the user id before returning.
                if (_instance == null)
                {
                    _instance = new DBConnection();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Testne pripojenie na DB.
        /// </summary>
        /// <returns>True ak sa test uspesny</returns>
        internal bool TestConnection()
        {
            bool retVal = true;
            lock (lockObject)
            {
                try
                {
                    // Success means only that Open did not throw; the connection is closed again
                    // straight away in the finally block.
                    _dbConn.Open();
                }
                catch (Exception ex)
                {
                    DebugClass.debugError("DBConnection.TestConnection", ex);
                    retVal = false;
                }
                finally
                {
                    _dbConn.Close();
                }
            }
            return retVal;
        }
        /// <summary>
        /// Cleares database contents for users access log
        /// </summary>
        internal void ClearDatabase()
        {
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (SQLiteCommand command = this._dbConn.CreateCommand())
                    {
                        // Removes every row of UserLogs; the settings, license and heartbeat
                        // tables are not touched.
                        command.CommandText = "DELETE FROM UserLogs;";
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.ClearDatabase", ex); }
                finally { _dbConn.Close(); }
            }
        }
        /// <summary>
        /// Get int value from view
        /// </summary>
        /// <param name="viewName">Name of the view to get value from.</param>
        /// <param name="columnName">Name of the column of the DB to return value from.</param>
        private int getIntValueFromView(string viewName, string columnName)
        {
            // int.MinValue marks a failed read and is passed through unchanged by GetUsersCount
            // and GetTotalRunsCount.
            int retVal = int.MinValue;
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (SQLiteCommand command = this._dbConn.CreateCommand())
                    {
                        // The view and column names are pasted into the SQL text, because
                        // identifiers cannot be bound as parameters; the two callers pass fixed
                        // names.
                        command.CommandText = "SELECT " + columnName + " FROM " + viewName;
                        retVal = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.getIntValueFromView", ex); }
                finally { _dbConn.Close(); }
            }
            return retVal;
        }
        /// <summary>
        /// Returns count of users in user log database table.
        /// </summary>
        internal int GetUsersCount()
        {
            // Reads the single value of column UsersCount from view viewUsersCount.
            int retVal = this.getIntValueFromView("viewUsersCount", "UsersCount");
            return retVal;
        }
        /// <summary>
        /// Returns total runs count value from DB.
        /// </summary>
        internal int GetTotalRunsCount()
        {
            return this.getIntValueFromView("viewRunsCountTotal", "RunsCountTotal");
        }
        /// <summary>
        /// Test if current user is in user log table.
        /// </summary>
        /// <returns></returns>
        internal bool IsUserInDatabase()
        {
            // GetUserRunCount also returns 0 on any error, so a failed read counts as the user not
            // being in the database.
            return (GetUserRunCount() > 0);
        }
        /// <summary>
        /// Returns the number of times this user ran the program.
        /// </summary>
        internal int GetUserRunCount()
        {
            // 0 is returned both when no row matches and when the query fails.
            int retVal = (int)0;
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (SQLiteCommand command = this._dbConn.CreateCommand())
                    {
                        command.CommandText = "SELECT [RunsCount] FROM UserLogs WHERE (UserId = @userId) AND (Username = @user) AND (Hostname = @host)";
                        // Id, user name and host must all match, so a cached id that belongs to
                        // another user or host finds no row.
                        command.Parameters.Add(new SQLiteParameter("@userId", this.DbUserId));
                        command.Parameters.Add(new SQLiteParameter("@user", Settings.CurrentUserName));
                        command.Parameters.Add(new SQLiteParameter("@host", Settings.CurrentHostName));
                        // No matching row makes ExecuteScalar return null, which converts to 0.
                        retVal = Convert.ToInt32(command.ExecuteScalar());
                    }
                }
                catch (SQLiteException sex)
                {
                    DebugClass.debugError("DBConnection.GetUserRunCount(error-code=" + sex.ErrorCode.ToString() + ")", sex);
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.GetUserRunCount", ex); }
                finally { _dbConn.Close(); }
            }
            return retVal;
        }
        /// <summary>
        /// Logs user access.
        /// </summary>
        internal bool LogUserAccess()
        {
            bool retVal = false;
            lock (lockObject)
            {
                try
                {
                    // Must run before this method opens the connection, because GetUserRunCount
                    // opens and closes it itself.
                    int userRunsCount = this.GetUserRunCount();
                    this._dbConn.Open();
                    // Zero runs means no row was found (or the read failed), so a new row is
                    // inserted with RunsCount 1; any positive count updates the existing row.
                    if (userRunsCount == 0)
                    {
                        using (SQLiteCommand command = this._dbConn.CreateCommand())
                        {
                            // Both statements run in one command, and ExecuteScalar returns the
                            // value of the trailing SELECT, the rowid that SQLite assigned to the
                            // inserted row.
                            command.CommandText = "INSERT INTO UserLogs ([Username], [Hostname], [LoginFirst],[LoginLast],[RunsCount])" +
                                                    @"VALUES (@user,@host,@loginFirst,@loginLast,'1');  SELECT last_insert_rowid();";
                            command.Parameters.Add(new SQLiteParameter("@user", Settings.CurrentUserName));
                            command.Parameters.Add(new SQLiteParameter("@host", Settings.CurrentHostName));
                            command.Parameters.Add(new SQLiteParameter("@loginFirst", String.Format(DATETIME_FORMAT, DateTime.Now)));
                            command.Parameters.Add(new SQLiteParameter("@loginLast", String.Format(DATETIME_FORMAT, DateTime.Now)));
                            object o = command.ExecuteScalar();
                            int newRowId = Convert.ToInt32(o);
                            // Caches the new row id so later calls to DbUserId and GetUserRunCount
                            // find this row without another lookup.
                            _dbUserId = newRowId;
                        }
                    }
                    else
                    {
                        using (SQLiteCommand command = this._dbConn.CreateCommand())
                        {
                            command.CommandText = "UPDATE UserLogs SET [LoginLast] = @loginLast, [RunsCount] = @runsCount " +
                                                        @"WHERE [UserId] = @userId";
                            // DbUserId was already evaluated by the GetUserRunCount call above,
                            // which found this row with it.
                            command.Parameters.Add(new SQLiteParameter("@userId", this.DbUserId));
                            // The new count is computed here from the value read above, not in
                            // SQL; for example a stored count of 4 is written back as 5.
                            command.Parameters.Add(new SQLiteParameter("@runsCount", userRunsCount + 1));
                            command.Parameters.Add(new SQLiteParameter("@loginLast", String.Format(DATETIME_FORMAT, DateTime.Now)));
                            command.ExecuteNonQuery();
                        }
                    }
                    // True only when the insert or update ran without throwing.
                    retVal = true;
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.LogUserAccess", ex); }
                finally { _dbConn.Close(); }
            }
            return retVal;
        }
        /// <summary>
        /// Obtains data from UsersLog table.
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="tblName">Table name.</param>
        internal void FillUsersLogDataset(ref DataSet ds, string tblName)
        {
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (System.Data.SQLite.SQLiteDataAdapter adapter =
                        new System.Data.SQLite.SQLiteDataAdapter(QUERY_USERS, this._dbConn))
                    {
                        // The caller's DataSet is filled in place and never reassigned, so the ref
                        // parameter hands back the same object.
                        adapter.Fill(ds, tblName);
                    }
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.LogUserAccess", ex); }
                finally { _dbConn.Close(); }
            }
        }
        /// <summary>
        /// Obtains data from UserSettings table. 
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="tblName">Table name</param>
        internal void FillSettingsDataset(ref DataSet ds, string tblName)
        {
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
           
                        using (System.Data.SQLite.SQLiteDataAdapter adapter =
                            new System.Data.SQLite.SQLiteDataAdapter(QUERY_SETTINGS, this._dbConn))
                        {
                            // Fills all columns of UserSettings into the named table, adding the
                            // table if the DataSet lacks it.
                            adapter.Fill(ds, tblName);
                        }
                    
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.FillSettingsDataset", ex); }
                finally { _dbConn.Close(); }
            }
        }
        /// <summary>
        /// Obtains data from Licenses table. 
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="tblName">Table name</param>
        internal void FillLicensesDataset(ref DataSet ds, string tblName)
        {
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (System.Data.SQLite.SQLiteDataAdapter adapter =
                        new System.Data.SQLite.SQLiteDataAdapter(QUERY_LICENSES, this._dbConn))
                    {
                        // Fills the license rows into the named table; the company column is not
                        // part of QUERY_LICENSES.
                        adapter.Fill(ds, tblName);
                    }
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.FillLicensesDataset", ex); }
                finally { _dbConn.Close(); }
            }
        }
        /// <summary>
        /// Obtains data from HeartBeats table. 
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="tblName">Table name</param>
        internal void FillHeartbeatsDataset(ref DataSet ds, string tblName)
        {
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (System.Data.SQLite.SQLiteDataAdapter adapter =
                        new System.Data.SQLite.SQLiteDataAdapter(QUERY_HEART_BEATS, this._dbConn))
                    {
                        // Fills every heartbeat row into the named table.
                        adapter.Fill(ds, tblName);
                    }
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.FillHeartbeatsDataset", ex); }
                finally { _dbConn.Close(); }
            }
        }
        /// <summary>
        /// Gets number of rows in UserSettings table with current key.
        /// </summary>
        /// <param name="key">Name of the key to get data for.</param>
        private int getSettingsCount(string key)
        {
            // This returns int.MinValue on error, and saveSettingsValue then saves nothing and
            // reports the failure.
            int count = int.MinValue;
            // Takes no lock of its own; saveSettingsValue calls it while holding lockObject.
            try
            {
                // Opens and closes the connection itself, so saveSettingsValue calls it before
                // opening the connection for the write.
                this._dbConn.Open();
                using (SQLiteCommand command = this._dbConn.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM UserSettings WHERE [key] = @key;";
                    command.Parameters.Add(new SQLiteParameter("@key", key));
                    count = Convert.ToInt32(command.ExecuteScalar());
                }
            }
            catch (Exception ex) { DebugClass.debugError("DBConnection.getSettingsCount(" + key + ")", ex); }
            finally { _dbConn.Close(); }
            return count;
        }
        /// <summary>
        /// Exports user's log from DB to .csv file.
        /// </summary>
        /// <param name="filename">Export filename.</param>
        internal bool ExportUsersLog(string filename)
        {
            lock (lockObject)
            {
                try
                {
                    //UTF-8 without BOM
                    using (StreamWriter writer = new StreamWriter(filename))
                    {
                        // The license type line is written first only when a license was loaded;
                        // otherwise the file starts with the column header row.
                        if (Settings.LicenseItemFromDB != null)
                        {
                            Settings.LicenseItemFromDB.LicType.ToStream(writer);
                            writer.WriteLine();
                            writer.Flush();
                        }
                        
                        // The named table is added before filling. If FillUsersLogDataset fails,
                        // it only logs, the table stays without columns, and the export still
                        // writes an empty header line and returns true.
                        DataSet ds = new DataSet("tempDataset");
                        ds.Tables.Add("usersLog");
                        // FillUsersLogDataset takes lockObject again, which the reentrant lock
                        // allows.
                        FillUsersLogDataset(ref ds, "usersLog");
                        foreach (DataColumn dc in ds.Tables["usersLog"].Columns)
                        {
                            // A separator follows every column name, including the last, so each
                            // line ends with one separator.
                            writer.Write(dc.ColumnName); writer.Write(Constants.CSV_SEPARATOR);
                        }
                        writer.WriteLine();
                        foreach (DataRow dr in ds.Tables["usersLog"].Rows)
                        {
                            foreach (object o in dr.ItemArray)
                            {
                                // Each value is written through its ToString, so a DBNull field
                                // becomes an empty field.
                                writer.Write(o); writer.Write(Constants.CSV_SEPARATOR);
                            }
                            writer.WriteLine();
                        }
                        writer.Flush();
                        writer.Close();
                    }
                    // Returning inside the using and lock blocks disposes the writer and releases
                    // the lock first.
                    return true;
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.ExportUsersLog", ex); }
            }
        // Reached only after an exception during the export.
        return false;
        }

        /// <summary>
        /// Returns a count of rows in Licenses table for defined serial number.
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        private int getLicensesCount(string sn)
        {
            // int.MinValue is returned if the count query throws; 0 means no row with this serial.
            int count = int.MinValue;
            try
            {
                this._dbConn.Open();
                using (SQLiteCommand command = this._dbConn.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM Licenses WHERE [serial] = @sn;";
                    command.Parameters.Add(new SQLiteParameter("@sn", sn));
                    count = Convert.ToInt32(command.ExecuteScalar());
                }
            }
            catch (Exception ex) { DebugClass.debugError("DBConnection.getLicensesCount(" + sn + ")", ex); }
            finally { _dbConn.Close(); }
            return count;
        }

        /// <summary>
        /// Loads setting's value from db.
        /// </summary>
        /// <param name="key">String key value from user settings.</param>
        /// <param name="colName">Name of the column to get information for.</param>
        private object loadSettingsValue(string key, string colName)
        {
            object retVal = null;

            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (SQLiteCommand command = this._dbConn.CreateCommand())
                    {
                        // The column name is pasted inside brackets while the key is bound as a
                        // parameter. ExecuteScalar returns null when no row has this key and
                        // DBNull when the row exists but the column is NULL.
                        command.CommandText = "SELECT [" + colName + "] FROM UserSettings WHERE [key] = @key;";
                        command.Parameters.Add(new SQLiteParameter("@key", key));
                        retVal = command.ExecuteScalar();
                    }
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.loadSettingsValue(" + key + "," + colName + ")", ex); }
                finally { _dbConn.Close(); }
            }
            return retVal;
        }

        /// <summary>
        /// Set the ExPrint Server ID value in the application's database.
        /// </summary>
        /// <param name="id">Value of the ID.</param>
        internal bool SetExPrintServerId(string id)
        {
            DebugClass.debugMessage("[SetExPrintServerId] esid :=" + id);
            // Stored under the fixed key esid in the string column, inserting or updating as
            // saveSettingsValue decides.
            return this.saveSettingsValue("esid", COLUMN_STRING, id);
        }

        /// <summary>
        /// Returns the value of ExPrintServerId from app's database.
        /// </summary>
        internal string GetExPrintServerId()
        {
            object o = this.loadSettingsValue("esid", COLUMN_STRING);
            // A missing row gives an empty string; a NULL column gives DBNull, whose ToString is
            // also empty.
            if (o == null) { return ""; }
            return o.ToString();
        }

        /// <summary>
        /// Appends a new license row on every call and never updates an existing one;
        /// GetLastLicenseItemFromDB later takes the row with the highest rid. Errors are only
        /// logged, and the method returns nothing.
        /// </summary>
        internal void SaveLicenseToDB(LicenseItem li)
        {
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (SQLiteCommand command = this._dbConn.CreateCommand())
                    {
                        command.CommandText = "INSERT INTO Licenses([licDate], [company], [serial], [license], [licType], [licMode], [users],[modifiedUser],[modifiedDate]) " +
                            "VALUES (@licDate,@company,@serial,@license,@licType,@licMode,@users,@modUser,@modDate); ";
                        // licDate is the time of saving, formatted with DATETIME_FORMAT, not a
                        // date taken from the license.
                        command.Parameters.Add(new SQLiteParameter("@licDate", String.Format(DATETIME_FORMAT, DateTime.Now)));
                        command.Parameters.Add(new SQLiteParameter("@company", li.Company));
                        command.Parameters.Add(new SQLiteParameter("@serial", li.SerialNumber));
                        command.Parameters.Add(new SQLiteParameter("@license", li.LicenseValue));
                        // The enum values are stored by name, and GetLastLicenseItemFromDB parses
                        // these names back with ParseEnum.
                        command.Parameters.Add(new SQLiteParameter("@licType", li.LicType.License.ToString()));
                        command.Parameters.Add(new SQLiteParameter("@licMode", li.LicType.LicenseMode.ToString()));
                        command.Parameters.Add(new SQLiteParameter("@users", li.LicType.LicensedUsersCount));
                        // modifiedUser gets the domain-qualified user name, unlike UserLogs, which
                        // stores the plain user name.
                        command.Parameters.Add(new SQLiteParameter("@modUser", Settings.CurrentUserDomainName));
                        command.Parameters.Add(new SQLiteParameter("@modDate", String.Format(DATETIME_FORMAT, DateTime.Now)));
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex) { DebugClass.debugError("SaveLicenseToDB", ex); }
                finally { _dbConn.Close(); }
            }
        }

        /// <summary>
        /// Returns value in string format for key from db.
        /// </summary>
        /// <param name="key">String value to get for.</param>
        internal string GetSettingsValueString(string key)
        {
            try
            {
                object o = this.loadSettingsValue(key, COLUMN_STRING);
                // A missing row and a NULL column both end up as an empty string.
                if (o == null) { return ""; }
                return o.ToString();
            }
            catch (Exception ex) { 
                DebugClass.debugError("LoadSettingsValueString(" + key + ")", ex); 
            }
            return "";
        }
        /// <summary>
        /// Returns value in boolean format for key from db.
        /// </summary>
        /// <param name="key">Boolean value to get for.</param>
        internal bool GetSettingsValueBool(string key)
        {
            try
            {
                object o = this.loadSettingsValue(key, COLUMN_BOOL);
                // A missing row gives false; a NULL column makes Convert.ToBoolean(DBNull) throw
                // InvalidCastException, which the catch below logs, so that case also gives false.
                if (o == null) { return false; }
                return Convert.ToBoolean(o);
            }
            catch (Exception ex) { 
                DebugClass.debugError("GetSettingsValueBool(" + key + ")", ex); 
            }
            return false;
        }

        /// <summary>
        /// Returns value in int format for key from db.
        /// </summary>
        /// <param name="key">Integer value to get for.</param>
        internal int GetSettingsValueInt(string key)
        {
            try
            {
                object o = this.loadSettingsValue(key, COLUMN_INT);
                // int.MaxValue marks a missing or unreadable value; a NULL intval also throws in
                // Convert.ToInt32 and ends at the final return with int.MaxValue.
                if (o == null) { return int.MaxValue; }
                return Convert.ToInt32(o);
            }
            catch (Exception ex) { 
                DebugClass.debugError("GetSettingsValueInt(" + key + ")", ex); 
            }
            return int.MaxValue;
        }

        /// <summary>
        /// Save value for setting key to db.
        /// </summary>
        /// <param name="key">New key value to save for.</param>
        /// <param name="colName">Name of the column to save value for.</param>
        /// <param name="value">Value of the type to save.</param>
        /// <param name="testUnique">If set, key value will be saved or updated based on duplicity test. Otherwise key value will be saved only if not exists.</param>
        private bool saveSettingsValue(string key, string colName, object value, bool testUnique = true)
        {
            // The steps are an optional row count, then an INSERT when the count is 0 or an UPDATE
            // otherwise, all under one hold of the lock.
            bool retVal = false;
            lock (lockObject)
            {
                try
                {
                    // With testUnique false the count stays 0, so an INSERT is always attempted.
                    // Whether a second row with the same key is accepted depends on the table's
                    // constraints, and a rejected insert is logged and returns false.
                    int count = 0;
                    if (testUnique)
                    {
                        count = getSettingsCount(key);
                        // The count failed, so whether the key has a row is unknown.
                        if (count == int.MinValue)
                        {
                            // This return passes through the finally block, which closes a
                            // connection that is already closed; Close on a closed connection does
                            // nothing.
                            return false;
                        }
                    }
                    // Opened only after getSettingsCount has closed the connection again.
                    this._dbConn.Open();
                    if (count == 0)
                    {
                        using (SQLiteCommand command = this._dbConn.CreateCommand())
                        {
                            command.CommandText = "INSERT INTO UserSettings([key], [" + colName + "], [modifiedDate], [modifiedUser]) " +
                                                  "VALUES (@key,@val,@date,@user); ";
                            command.Parameters.Add(new SQLiteParameter("@key", key));
                            // DateTime values are formatted with DATETIME_FORMAT into fixed-width
                            // text with milliseconds; other types are bound as they are.
                            if (colName == COLUMN_DATETIME)
                            {
                                command.Parameters.Add(new SQLiteParameter("@val", String.Format(DATETIME_FORMAT, value)));
                            }
                            else
                            {
                                command.Parameters.Add(new SQLiteParameter("@val", value));
                            }
                            command.Parameters.Add(new SQLiteParameter("@date", String.Format(DATETIME_FORMAT, DateTime.Now)));
                            command.Parameters.Add(new SQLiteParameter("@user", Settings.CurrentUserDomainName));
                            command.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        using (SQLiteCommand command = this._dbConn.CreateCommand())
                        {
                            // The WHERE clause matches the key only, so every row with this key
                            // receives the new value.
                            command.CommandText = "UPDATE UserSettings SET [" + colName + "] = @val, [modifiedDate] = @date, [modifiedUser] = @user " +
                                                        "WHERE [key] = @key";
                            if (colName == COLUMN_DATETIME)
                            {
                                command.Parameters.Add(new SQLiteParameter("@val", String.Format(DATETIME_FORMAT, value)));
                            }
                            else
                            {
                                command.Parameters.Add(new SQLiteParameter("@val", value));
                            }
                            command.Parameters.Add(new SQLiteParameter("@date", String.Format(DATETIME_FORMAT, DateTime.Now)));
                            command.Parameters.Add(new SQLiteParameter("@user", Settings.CurrentUserDomainName));
                            command.Parameters.Add(new SQLiteParameter("@key", key));
                            command.ExecuteNonQuery();
                        }
                    }
                    // True only after the insert or update executed without throwing.
                    retVal = true;
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.saveSettingsValue(" + key + "," + colName + ")", ex); }
                finally { _dbConn.Close(); }
            }
            return retVal;
        }

        /// <summary>
        /// Recreate user's log file using Vacuum command.
        /// </summary>
        internal bool VacuumDatabase()
        {
            bool ret = true;
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (SQLiteCommand command = this._dbConn.CreateCommand())
                    {
                        // VACUUM rebuilds the database file and cannot run inside a transaction;
                        // none is open on this connection here.
                        command.CommandText = "VACUUM;";
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex) { 
                    DebugClass.debugError("DBConnection.VacuumDatabase", ex);
                    ret = false;
                }
                finally { _dbConn.Close(); }
            }
            return ret;
        }

        /// <summary>
        /// Gets the last license inserted into the DB.
        /// </summary>
        internal LicenseItem GetLastLicenseItemFromDB()
        {
            LicenseItem retVal = null;
            lock (lockObject)
            {
                try
                {
                    DataSet loginDs = new DataSet("LAST_VALID_LICENSE");
                    String loginTblName = "TABLE_LAST_VALID_LICENSE";

                    this._dbConn.Open();
                    using (System.Data.SQLite.SQLiteDataAdapter adapter =
                        new System.Data.SQLite.SQLiteDataAdapter("SELECT [rid], [licDate], [serial], [license], [licType], [licMode], [users], [company],[modifiedUser] FROM Licenses ORDER BY [rid] DESC LIMIT 1", this._dbConn))
                    {
                        // ORDER BY rid DESC LIMIT 1 returns at most one row, the license inserted
                        // last.
                        adapter.Fill(loginDs, loginTblName);
                    }

                    // The loop runs at most once, and no rows leaves the result null.
                    foreach (DataRow dr1 in loginDs.Tables[0].Rows)
                    {
                        retVal = new LicenseItem();
                        retVal.Company = dr1["company"].ToString();
                        retVal.SerialNumber = dr1["serial"].ToString();
                        retVal.ModifiedUser = dr1[COLUMN_MODIFIED_USER].ToString();
                        // licDate was stored as DATETIME_FORMAT text and is parsed back with
                        // Convert.ToDateTime.
                        retVal.LicDate = Convert.ToDateTime(dr1["licDate"].ToString());
                        retVal.LicenseValue = dr1["license"].ToString();
                        // An enum name the type does not define, or a users value that is not a
                        // number, throws here, and the catch turns the result into null.
                        retVal.LicType = new LicenseType(Procedures.ParseEnum<ExPrintLicenseType>(dr1["licType"].ToString()),
                            Procedures.ParseEnum<ExPrintLicenseTypeMachine>(dr1["licMode"].ToString()),
                            Convert.ToInt32(dr1["users"].ToString()), retVal.SerialNumber);
                        break;
                    }
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.GetLicenseItemFromDB", ex);
                    // Any failure yields null, even if some fields of the item were already set.
                    retVal = null;
                }
                finally { _dbConn.Close(); }
            }
            return retVal;
        }

        /// <summary>
        /// /// Removes UserSettings values for given key.
        /// </summary>
        /// <param name="key">String key value from user settings.</param>
        internal void RemoveSettingsValues(string key)
        {
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (SQLiteCommand command = this._dbConn.CreateCommand())
                    {
                        // Deletes every row with this key, including extra rows added by saves
                        // made without the uniqueness test.
                        command.CommandText = "DELETE FROM [UserSettings] WHERE [key] = @key;";
                        command.Parameters.Add(new SQLiteParameter("@key", key));
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex) { DebugClass.debugError("DBConnection.ClearDatabase", ex); }
                finally { _dbConn.Close(); }
            }
        }

        /// <summary>
        /// Gets the last heartbeat record from DB
        /// </summary>
        internal DateTime GetLastHeartbeat()
        {
            // DateTime.MinValue means that no heartbeat is recorded or the read failed.
            DateTime retVal = DateTime.MinValue;
            lock (lockObject)
            {
                try
                {
                    DataSet ds = new DataSet("LAST_HEART_BEAT");
                    String tblName = "TABLE_LAST_HEART_BEAT";

                    this._dbConn.Open();
                    // hbDate is fixed-width, zero-padded DATETIME_FORMAT text, so text ordering
                    // matches time ordering; for example 10:05:00.000 sorts after 09:59:59.999 on
                    // the same day, and DESC puts the newest first.
                    using (System.Data.SQLite.SQLiteDataAdapter adapter =
                        new System.Data.SQLite.SQLiteDataAdapter("SELECT [hbDate] FROM HeartBeats " +
                            "ORDER BY [hbDate] DESC LIMIT 1", this._dbConn))
                    {
                        adapter.Fill(ds, tblName);
                    }

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Only the first and newest row is parsed before the loop exits.
                        retVal = Convert.ToDateTime(row["hbDate"].ToString());
                        break;
                    }
                }
                catch (Exception ex)
                {
                    DebugClass.debugError("DBConnection.GetLastHeartbeat", ex);
                    retVal = DateTime.MinValue;
                }
                finally { _dbConn.Close(); }
            }
            return retVal;
        }

        /// <summary>
        /// Inserts new heartbeat response to the HB table
        /// </summary>
        /// <param name="msg">heartbeat message</param>
        /// <param name="response">response from API server</param>
        /// <param name="lastException">last exception occured while sending message</param>
        internal void InsertHeartBeatResponse(ExPrintServerMessage msg, ExPrintServerResponse response, Exception lastException)
        {
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (SQLiteCommand command = this._dbConn.CreateCommand())
                    {
                        command.CommandText = "INSERT INTO HeartBeats " +
                            "([hbDate], [requestMsg], [code], [message],[details],[modifiedUser],[modifiedDate]) " +
                            @"VALUES 
                            (@hbDate,@requestMsg,@code,@message,@details,@modUser,@modDate); ";
                        // The heartbeat time is the moment this row is recorded.
                        command.Parameters.Add(new SQLiteParameter("@hbDate", String.Format(DATETIME_FORMAT, DateTime.Now)));
                        // msg is read whatever else is given, so a null msg throws; the catch only
                        // logs it, and no row is written.
                        command.Parameters.Add(new SQLiteParameter("@requestMsg", msg.MessageType.ToString()));
                        // A server response takes precedence even when an exception is also
                        // passed; otherwise the exception message and stack trace are stored, and
                        // with neither a fixed failure text is stored.
                        if (response != null)
                        {
                            command.Parameters.Add(new SQLiteParameter("@code", response.Code));
                            command.Parameters.Add(new SQLiteParameter("@message", response.Message));
                            command.Parameters.Add(new SQLiteParameter("@details", response.DetailsString));
                        }
                        else if (lastException != null)
                        {
                            // -1 marks an attempt that produced no server response.
                            command.Parameters.Add(new SQLiteParameter("@code", "-1"));
                            command.Parameters.Add(new SQLiteParameter("@message", lastException.Message));
                            command.Parameters.Add(new SQLiteParameter("@details", lastException.StackTrace));
                        }
                        else
                        {
                            command.Parameters.Add(new SQLiteParameter("@code", "-1"));
                            command.Parameters.Add(new SQLiteParameter("@message", "HB_FAILED"));
                            command.Parameters.Add(new SQLiteParameter("@details", "No exception"));
                        }
                        command.Parameters.Add(new SQLiteParameter("@modUser", Settings.CurrentUserDomainName));
                        command.Parameters.Add(new SQLiteParameter("@modDate", String.Format(DATETIME_FORMAT, DateTime.Now)));
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    DebugClass.debugError("DBConnection.InsertHeartBeatResponse", ex);
                }
                finally { _dbConn.Close(); }
            }
        }

        /// <param name="key">New key value to save for.</param>
        /// <param name="value">Value of the type to save.</param>
        internal bool SetSettingsValue(string key, int value, bool testUnique = true)
        {
            // The overload is chosen by the static type of value and decides the column.
            // SetSettingsValue(key, 30) writes intval, while SetSettingsValue(key, "30") writes
            // strval, so a value must be read back with the getter for the same column.
            return this.saveSettingsValue(key, COLUMN_INT, value, testUnique);
        }
        internal bool SetSettingsValue(string key, bool value, bool testUnique = true)
        {
            // Booleans go to boolval and are read back with GetSettingsValueBool.
            return this.saveSettingsValue(key, COLUMN_BOOL, value, testUnique);
        }
        internal bool SetSettingsValue(string key, decimal value, bool testUnique = true)
        {
            // Decimals go to decval, a column that none of the typed getters read.
            return this.saveSettingsValue(key, COLUMN_DECIMAL, value, testUnique);
        }
        internal bool SetSettingsValue(string key, DateTime value, bool testUnique = true)
        {
            // DateTime values are stored as DATETIME_FORMAT text in dateval.
            return this.saveSettingsValue(key, COLUMN_DATETIME, value, testUnique);
        }
        internal bool SetSettingsValue(string key, string value, bool testUnique = true)
        {
            // Strings go to strval and are read back with GetSettingsValueString.
            return this.saveSettingsValue(key, COLUMN_STRING, value, testUnique);
        }

        /// <summary>
        /// Goes through Instance, so it also creates the shared connection if needed. With the
        /// default uniqueness test each existing key is updated, so calling it again overwrites
        /// values the user changed.
        /// </summary>
        internal static void InitDefaultSystemValuesInDB(string language = "sk")
        {
            Instance.SetSettingsValue(SETTINGS_ATTACHMENT_PDF, true);
            Instance.SetSettingsValue(SETTINGS_DB_USER_ID, Constants.USER_ID_NOT_SET);
            Instance.SetSettingsValue(SETTINGS_DEFAULT_PRINTER_NAME_PREVIEW, "");
            Instance.SetSettingsValue(SETTINGS_DEFAULT_PRINTER_NAME_PRINT, "");
            Instance.SetSettingsValue(SETTINGS_EXPORT_IGNORE_ERRORS, false);
            // The number 30 picks the int overload, so it lands in intval and is read with
            // GetSettingsValueInt.
            Instance.SetSettingsValue(SETTINGS_EXPRINT_SERVER_HEARTBEAT_CHECK, 30);
            Instance.SetSettingsValue(SETTINGS_EXPRINT_SERVER_URL, DEFAULT_EXPRINT_WAPI_SERVER_URL);
            Instance.SetSettingsValue(SETTINGS_FOCUS_COLOR, "Cyan");
            Instance.SetSettingsValue(SETTINGS_EXPORT_HTML_AUTO_OPEN, false);
            Instance.SetSettingsValue(SETTINGS_EXPORT_PDF_AUTO_OPEN, false);
            // The language argument defaults to sk when the caller passes none.
            Instance.SetSettingsValue(SETTINGS_LANGUAGE, language);
            Instance.SetSettingsValue(SETTINGS_BORDER_OBJECT_COLOR, "Red");
            Instance.SetSettingsValue(SETTINGS_BORDER_WIDTH, 1);
            // testUnique is false here, so this call always attempts an INSERT for this key
            // without counting existing rows first.
            Instance.SetSettingsValue(SETTINGS_BORDER_OBJECT, "BarcodeText", false);
            Instance.SetSettingsValue(SETTINGS_EXPORT_PDF_AUTO_ENCRYPT, false);
            Instance.SetSettingsValue(SETTINGS_PRINT_REPLACE_DIACRITICS, false);
            Instance.SetSettingsValue(SETTINGS_EDITOR_WORD_WRAP, false);
            Instance.SetSettingsValue(SETTINGS_DEFAULT_ENCODING, "windows-1250");
            return;
        }

        internal static void ClearSettings()
        {

        }

        /// <summary>
        /// Executes an SQL command and returns result message.
        /// </summary>
        /// <param name="sqlCommand">SQLite command to run.</param>
        internal string ExecuteSQL(string sqlCommand)
        {
            // Holds the number of changed rows as text; for example an UPDATE that changes 3 rows
            // returns "3".
            string message = String.Empty;
            int rowsAffected = -1;

            // The caught exception is kept and rethrown after the lock is released and the
            // connection is closed, so the caller sees the failure.
            Exception capturedEx = null;
            lock (lockObject)
            {
                try
                {
                    this._dbConn.Open();
                    using (SQLiteCommand command = this._dbConn.CreateCommand())
                    {
                        // The text runs exactly as given, without parameters, and may contain
                        // several statements.
                        command.CommandText = sqlCommand;
                        rowsAffected = command.ExecuteNonQuery();

                        message = rowsAffected.ToString();
                    }
                }
                catch (Exception ex) { 
                    DebugClass.debugError("DBConnection.ExecuteSQL", ex);
                    capturedEx = ex;
                }
                finally { _dbConn.Close(); }
            }
            if (capturedEx != null)
            {
                throw capturedEx;
            }
            return message;
        }

    }
}
