// Plain stand-in for MqDBTools404's CMqSQLServer: SQL Server cannot run on this machine and no
// served package runs T-SQL. It keeps in memory the databases made through it for each server
// name and the tables made in each, answers how many of the databases have a name, refuses a
// table that its database already has, and writes each batch it is given, with its database,
// through MqEventLog.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MqUtilsNET;

namespace MqDBTools404
{
    public class CMqSQLServer
    {
        private static Dictionary<string, HashSet<string>> s_oDatabases = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        private static HashSet<string> s_oTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private string m_sServer;
        private string m_sDatabase = "master";

        private HashSet<string> Databases
        {
            get
            {
                if (!s_oDatabases.ContainsKey(m_sServer))
                    s_oDatabases[m_sServer] = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                return s_oDatabases[m_sServer];
            }
        }

        public bool LogInSA(ref string sPassword, ref string sServer, ref bool bConnected)
        {
            m_sServer = sServer;
            m_sDatabase = "master";
            return true;
        }

        public bool LogIn(ref string sLogin, ref string sPassword, ref string sDatabase, ref string sServer)
        {
            m_sServer = sServer;
            if (!Databases.Contains(sDatabase))
                return false;

            m_sDatabase = sDatabase;
            return true;
        }

        public object RunStoredProcedureOneResult(ref string sSQL, ref string sDatabase)
        {
            MqEventLog.LogInformation("CMqSQLServer " + m_sServer + "/" + m_sDatabase + ": " + sSQL.Trim());
            Match oMatch = Regex.Match(sSQL, @"^SELECT COUNT\(\*\) FROM sys\.databases WHERE Name='((?:[^']|'')*)'$", RegexOptions.IgnoreCase);
            if (!oMatch.Success)
                throw new NotSupportedException("CMqSQLServer stand-in: " + sSQL);

            return Databases.Contains(oMatch.Groups[1].Value.Replace("''", "'")) ? 1 : 0;
        }

        public bool RunStoredProcedureNoResults(ref string sSQL, ref bool bConnected, ref int iKPID, ref int iRideID)
        {
            MqEventLog.LogInformation("CMqSQLServer " + m_sServer + "/" + m_sDatabase + ": " + sSQL.Trim());
            Match oMatch = Regex.Match(sSQL, @"^CREATE DATABASE \[((?:[^\]]|\]\])*)\]$", RegexOptions.IgnoreCase);
            if (oMatch.Success)
                Databases.Add(oMatch.Groups[1].Value.Replace("]]", "]"));

            oMatch = Regex.Match(sSQL.Trim(), @"^CREATE TABLE (\S+)", RegexOptions.IgnoreCase);
            if (oMatch.Success && !s_oTables.Add(m_sServer + "/" + m_sDatabase + "/" + oMatch.Groups[1].Value))
                return false;

            return true;
        }
    }
}
