/*
 * Upgrades the schema in place according to GlobalVariables.VersionID: each step probes for a
 * column or table with a select and, when the probe returns null, adds it and seeds a value. A 102
 * database runs both version blocks, a 103 database only the second. It then rewrites the
 * registration value for registered 103 installs and writes VersionID back; settings must already
 * be loaded, and an exception ends the remaining steps and is discarded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;


namespace PasswordVault
{
    public class UpdateDatabase
    {
        /// <summary>
        /// Reused for each statement; it is cleared with Remove before appending.
        /// </summary>
        StringBuilder _Query = new StringBuilder();
        /// <summary>
        /// Holds only the latest probe result.
        /// </summary>
        DataSet _UpdateDS;

        public void CheckForUpdates()
        {
            try
            {
                if (GlobalVariables.VersionID <= 102)
                {
                    // Need to make adjustments for Idle Time (Ver 103)
                    _UpdateDS = PVDatabase.GetDataSet(@"test", "Select IdleTimeout From PVSettings");
                    // A null DataSet is taken to mean the column is missing; every existing row
                    // then gets IdleTimeout 1.
                    if (_UpdateDS == null)
                    {
                        PVDatabase.IssueNonQuery("Alter Table PVSettings ADD IdleTimeout Long");
                        PVDatabase.IssueNonQuery("Update PVSettings Set IdleTimeout = 1");
                    }
                }
                if (GlobalVariables.VersionID <= 103)
                {
                    // Update to Version 1.0.3 Database Structure
                    _UpdateDS = PVDatabase.GetDataSet(@"test", "Select DisplayTipOfTheDay From PVSettings");
                    if (_UpdateDS == null)
                    {
                        PVDatabase.IssueNonQuery("Alter Table PVSettings ADD DisplayTipOfTheDay Long");
                        PVDatabase.IssueNonQuery("Update PVSettings Set DisplayTipOfTheDay = 1");
                    }

                    _UpdateDS = PVDatabase.GetDataSet(@"test", "Select * from PVGroups");
                    if (_UpdateDS == null)
                    {
                        PVDatabase.IssueNonQuery("Create Table PVGroups (GroupID Counter,GroupName Text(254))");
                    }

                    // AccountNumber is the probe for both new PVPasswords columns, so GroupID is
                    // added only together with it, and existing passwords get GroupID 0.
                    _UpdateDS = PVDatabase.GetDataSet(@"test", "Select AccountNumber from PVPasswords");
                    if (_UpdateDS == null)
                    {
                        PVDatabase.IssueNonQuery("Alter Table PVPasswords Add AccountNumber Text(128)");
                        PVDatabase.IssueNonQuery("Alter Table PVPasswords Add GroupID Long");
                        PVDatabase.IssueNonQuery("Update PVPasswords Set GroupID = 0");

                    }

                    _UpdateDS = PVDatabase.GetDataSet(@"test", "Select IsAdmin From PVUsers");
                    if (_UpdateDS == null)
                    {
                        PVDatabase.IssueNonQuery("Alter Table PVUsers Add IsAdmin Long");
                        // Every existing user becomes an admin.
                        PVDatabase.IssueNonQuery("Update PVUsers Set IsAdmin = 1");
                    }

                    _UpdateDS = PVDatabase.GetDataSet(@"test", "Select * from TipOfTheDay");
                    if (_UpdateDS == null)
                    {
                        PVDatabase.IssueNonQuery("Create Table TipOfTheDay (TipOfTheDayID Counter,TipMessage Text(254),DateLastDisplayed Long,DoNotDisplay Long)");
                    }

                    _UpdateDS = PVDatabase.GetDataSet(@"test", "Select * from UserGroupIDs");
                    if (_UpdateDS == null)
                    {
                        PVDatabase.IssueNonQuery("Create Table UserGroupIDs (UserID Counter,GroupID Long)");
                    }

                }
                // Depends on GlobalVariables.IsRegistered already being set, as
                // SettingsData.GetSettingsData does.
                if (GlobalVariables.IsRegistered && GlobalVariables.VersionID == 103)
                {
                    _Query.Remove(0, _Query.Length);
                    _Query.Append(@"Update PVSettings Set Registration = '");
                    _Query.Append("REGISTRATION-CODE-103");
                    _Query.Append(@"'");
                    PVDatabase.IssueNonQuery(_Query.ToString());
                }

                // Update Version Number
                _Query.Remove(0, _Query.Length);
                // Stores VersionID as it stands when this method runs; nothing in this method
                // changes it.
                _Query.Append("Update PVSettings Set VersionID = ");
                _Query.Append(GlobalVariables.VersionID);
                PVDatabase.IssueNonQuery(_Query.ToString());
            }
            catch (Exception)
            {
            }

        }
    }
}
