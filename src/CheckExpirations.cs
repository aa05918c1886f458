/*
 * Builds a query for passwords with a non-zero expiry that belong to the current user or to any
 * group the user is in, then runs it. For each row expiring within five whole days it shows a
 * modal OK-only alert, one dialog at a time. It reads GlobalVariables.UserID, so that must be set
 * before the call.
 */
using System;
using System.Text;

using System.Data;

namespace PasswordVault
{
    class CheckExpirations
    {
        public void CheckForExpiringPasswords()
        {
            int j;
            var qry = new System.Text.StringBuilder("Select * from PVPasswords Where (UserID = ");
            qry.Append(GlobalVariables.UserID);
            qry.Append(" AND PasswordExpires <> 0) ");

            var str = new System.Text.StringBuilder("Select * from UserGroupIDS Where UserID = ");
            str.Append(GlobalVariables.UserID);
            // If this lookup returns null or no rows, the query keeps only the user's own
            // passwords.
            DataSet ds = PVDatabase.GetDataSet("user groups", str.ToString());
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // With groups 3 and 7 this appends " OR (GroupID IN (3,7) AND PasswordExpires
                    // <> 0) ".
                    qry.Append(" OR (GroupID IN (");
                    for (j = 0; j < ds.Tables[0].Rows.Count; j++)
                    {
                        qry.Append(ds.Tables[0].Rows[j]["GroupID"].ToString());

                        //add a comma if not the last entry
                        if (j + 1 < ds.Tables[0].Rows.Count)
                        {
                            qry.Append(",");
                        }
                    }
                    qry.Append(")");
                    // The expiry test is repeated inside the OR branch, so group rows also need a
                    // non-zero expiry.
                    qry.Append(" AND PasswordExpires <> 0) ");
                }
            }

            DataSet ds1 = PVDatabase.GetDataSet("expiring", qry.ToString());
            if (ds1 != null)
            {
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    TimeSpan diff;
                    DateTime expireDate;
                    string msg = "";

                    for (j = 0; j < ds1.Tables[0].Rows.Count; j++)
                    {
                        // PasswordExpires is stored as an integer and turned into a DateTime
                        // before it is compared with the current time.
                        expireDate = CommonUtilities.MakeDateTimeFromInt((Int32)(ds1.Tables[0].Rows[j]["PasswordExpires"]));
                        diff = expireDate - DateTime.Now;

                        // TimeSpan.Days truncates, so 5 days 23 hours still counts as 5;
                        // already-expired passwords give zero or negative days and are shown as expired.
                        if (diff.Days <= 5)
                        {
                            msg = "Password ";
                            msg += ds1.Tables[0].Rows[j]["Description"].ToString();

                            int days = diff.Days;
                            // 2 days 10 hours left gives Days 2 and shows 3; expired by 1 day 2
                            // hours gives Days -1, then 0, and shows "has expired".
                            days++; //remainder should be added as a day
                            msg += days > 0 ? " is expiring in " + days + " day(s)" : " has expired";
                            // Each dialog blocks until dismissed before the next row is checked.
                            frmMessage frm = new frmMessage(msg, ConstantVariables.MESSAGE_BUTTONS_OK_ONLY);
                            frm.ShowDialog();
                        }
                    }
                }
            }
        }
    }
}
