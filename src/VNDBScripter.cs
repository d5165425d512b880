/*
 * Creates SQL Server databases from a folder tree in which each subfolder describes one database
 * through a DBInfo.ini file, a Schema folder and a Data folder. CreateDBsFromFolder walks the
 * subfolders. For each one, CreateDBFromScripts logs in with LogInSA, skips a database that
 * already exists, creates it and turns off AUTO_CLOSE. It then logs in again with the application
 * login on the new database and runs the schema scripts whole and the data scripts split at each
 * INSERT statement. Every method catches and logs its exceptions and reports failure as false, so
 * a COM caller only ever sees a boolean.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using MqDBTools404;
using MqUtilsNET;

namespace VNDBUtils
{
    /// <summary>
    /// VNDBScripter 
    /// 
    /// In a small number of applications, we need scripts for Tables, Stored Procs and Data.
    /// To keep the db scripting as a requirement, it makes sense to have a utility available that
    /// will allow you to create DBs from folders
    /// 
    /// Note: 
    /// All the DLLs from VNUtils are referenced in the DLL. If you need to use VNDBUtils, you MUST instruct
    /// ClassicASPHandlers to load more DLLs. Please see VNTemplateSite installer for example
    /// 
    /// </summary>
    [ComVisible(true)]
    public class VNDBScripter
    {

        /// <summary>
        /// Returns true only when every subfolder succeeds; a failing subfolder is logged and the
        /// rest are still processed. A folder with no subfolders returns true, and a missing folder
        /// returns false through the catch.
        /// </summary>
        [ComVisible(true)]
        public bool CreateDBsFromFolder(string sFolder, string sSQLServer)
        {
            try
            {
                bool bRes = true;
                foreach (var sDB in Directory.GetDirectories(sFolder))
                {
                    if (!CreateDBFromScripts(sDB, sSQLServer))
                    {
                        MqEventLog.LogWarning("VNDBScripter.CreateDBsFromFolder - failed with folder " + sDB);
                        bRes = false;
                    }
                }

                return bRes;

            }
            catch (Exception ex)
            {
                MqEventLog.LogError(ex);
                return false;
            }
        }


        private bool CreateDBFromScripts(string sDBInfoFolder, string sSQLServer)
        {
            try
            {
                bool bRes = false;
                
                // The ini file must sit directly in the subfolder; without it nothing is created
                // and false is returned.
                string sINIFile = Path.Combine(sDBInfoFolder, "DBInfo.ini");

                if (File.Exists(sINIFile))
                {
                    var oINI = new VNIniMgr(sINIFile);

                    string sDBName = oINI.Read("Name", "DBInfo");
                    string sLogin = "censusapplication";
                    string sPsswd = CEN_PASSWORD();

                    // An empty name, or a failed LogInSA below, returns false with no log entry at
                    // this level.
                    if (sDBName != "")
                    {
                        
                        var oSQLServer = new CMqSQLServer();
                        string sServerName = "";
                        bool bConnected = true;

                        if (oSQLServer.LogInSA(ref sServerName, ref sSQLServer, ref bConnected))
                        {
                            // The name is placed in a literal with single quotes doubled; a count
                            // of zero means no database has that name yet.
                            string sStrProc = "SELECT COUNT(*) FROM sys.databases WHERE Name='" + (sDBName ?? "").Replace("'", "''") + "'";

                            sServerName = null;
                            if ((int)oSQLServer.RunStoredProcedureOneResult(ref sStrProc, ref sServerName) == 0)
                            {
                                MqEventLog.LogInformation("Creating Database " + sDBName);

                                // The name is bracketed with "]" doubled, so "A]B" becomes
                                // "[A]]B]".
                                sStrProc = "CREATE DATABASE [" + (sDBName ?? "").Replace("]", "]]") + "]";

                                bConnected = false;
                                int iKPID = 0;
                                int iRideID = 0;
                                if (oSQLServer.RunStoredProcedureNoResults(ref sStrProc, ref bConnected, ref iKPID, ref iRideID))
                                {
                                    // A failure to set AUTO_CLOSE is only logged; creation and
                                    // scripting carry on.
                                    try
                                    {
                                        sStrProc = "ALTER DATABASE [" + (sDBName ?? "").Replace("]", "]]") + "] SET AUTO_CLOSE OFF";

                                        bConnected = false;
                                        iKPID = 0;
                                        iRideID = 0;
                                        oSQLServer.RunStoredProcedureNoResults(ref sStrProc, ref bConnected, ref iKPID, ref iRideID);
                                    }
                                    catch (Exception)
                                    {
                                        MqEventLog.LogWarning("Unable to set Auto Close to off for " + sDBName);
                                    }


                                    // From here on, scripts run on the connection opened with the
                                    // application login against the new database. Any later
                                    // failure leaves the created database in place, and a later
                                    // run skips it as already existing.
                                    if (oSQLServer.LogIn(ref sLogin, ref sPsswd, ref sDBName, ref sSQLServer))
                                    {
                                        string sSchemaFolder = Path.Combine(sDBInfoFolder, "Schema");
                                        string sDataFolder = Path.Combine(sDBInfoFolder, "Data");

                                        // Both folders are required; if either is missing, the
                                        // database stays empty and false is returned.
                                        if (Directory.Exists(sSchemaFolder) && Directory.Exists(sDataFolder))
                                        {
                                            // Data scripts run only if every schema script
                                            // succeeded, and the result is true only when the data
                                            // scripts also all succeed.
                                            if (ExecuteSQLFiles(sSchemaFolder, oSQLServer, false))
                                            {
                                                bRes = ExecuteSQLFiles(sDataFolder, oSQLServer, true);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                MqEventLog.LogWarning("CreateDBFromScripts - " + sDBName + " not created because it already exists on server " + sSQLServer);
                            }
                        }
                    }
                }
                else
                {
                    MqEventLog.LogWarning("Unable to create DB, " + sINIFile + " doesn't exist");
                }

                return bRes;
            }
            catch (Exception ex)
            {
                MqEventLog.LogError(ex);
                return false;
            }
        }

        // note that we can use the TSQL syntax looking for the GO delimiter instead of ExecuteNonQuery
        // for INSERT statements use CMM - these assume syntax of TEXTCOPY -format.exe
        private bool ExecuteSQLFiles(string sFolder, CMqSQLServer oSQLSvr, bool bRunSingleLine)
        {
            try
            {
                bool bRes = true;
                // Reads only the top-level .sql files, in the order Directory.GetFiles returns
                // them, which is not guaranteed to be sorted.
                string[] sFiles = Directory.GetFiles(sFolder, "*.sql");

                foreach (string sSQLFile in sFiles)
                {
                    string sQry = File.ReadAllText(sSQLFile);

                    // iLastStart is one-based: each chunk is taken from iLastStart - 1, and a
                    // value of -1 from IndexOf ends the loop.
                    int iLastStart = 1;
                    int iNewStart = 0;
                    string sSQL = "";

                    if (sQry != "")
                    {
                        if (bRunSingleLine)
                        {
                            while (iLastStart > 0)
                            {
                                // Splits the text before each "INSERT [dbo]." found after the
                                // current start. Example: with matches at indexes 0 and 30, the
                                // first pass takes indexes 0 to 28. The second pass starts at 29,
                                // finds no further match, takes the rest and sets iLastStart to
                                // -1.
                                iNewStart = sQry.IndexOf("INSERT [dbo].", iLastStart + 1);
                                if ((iNewStart - iLastStart) > 0)
                                {
                                    sSQL = sQry.Substring(iLastStart - 1, iNewStart - iLastStart);
                                }
                                else
                                {
                                    sSQL = sQry.Substring(iLastStart - 1);
                                }

                                // The &= records a failure but keeps running the remaining
                                // statements and files.
                                bRes &= ExecuteSQL(sSQL, oSQLSvr);
                                iLastStart = iNewStart;

                            }
                        }
                        else
                        {
                            // Schema files are sent as one batch per file.
                            bRes &= ExecuteSQL(sQry, oSQLSvr);
                        }
                    }
                }

                return bRes;
            }
            catch (Exception ex)
            {
                MqEventLog.LogError(ex);
                return false;
            }

        }

        private bool ExecuteSQL(string sSQL, CMqSQLServer oSQLSvr)
        {
            try
            {
                bool bRes = true;
                // An empty statement is skipped and counts as success.
                if (sSQL != "")
                {
                    int iKPID = 0;
                    int iRideID = 0;
                    bool bConnected = false;
                    
                    // The inner catch turns an exception from one statement into a false result
                    // and logs the statement text along with the error.
                    try
                    {
                        if (oSQLSvr.RunStoredProcedureNoResults(ref sSQL, ref bConnected, ref iKPID, ref iRideID) == false)
                        {

                            MqEventLog.LogWarning("VNDBScripter.ExecuteSQLFiles - failed with " + sSQL);
                            bRes = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        MqEventLog.LogError(ex);
                        MqEventLog.LogWarning("VNDBScripter.ExecuteSQLFiles - failed with " + sSQL);

                        bRes = false;
                    }
                }

                return bRes;
            }
            catch (Exception ex)
            {
                MqEventLog.LogError(ex);
                return false;
            }
        }


        /// <summary>
        /// Password of the application login
        /// </summary>
        private string CEN_PASSWORD()
        {
            // Supplies the password paired with the application login used in CreateDBFromScripts;
            // the same value is returned whether or not the catch runs.
            string sRes = "<PASSWORD_PLACEHOLDER>";
            try
            {
                return sRes;
            }
            catch (Exception ex)
            {
                MqEventLog.LogError(ex);
                return sRes;
            }
        }


    }
}
