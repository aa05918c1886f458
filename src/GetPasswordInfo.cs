/*
 * Loads one password entry, keyed by the ID given to the constructor, and exposes it through
 * read-only properties. GetInfo must be called before the properties hold data. It reads the
 * PVPasswords row and decrypts the user name, password and account number with
 * Security.DecryptTripleDES. It then appends every matching PVURLS and PVNotes row into URL and
 * Notes. It returns true when the entry row exists and false otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

namespace PasswordVault
{
    class GetPasswordInfo
    {
        private Int32 _PasswordID = 0;
        private string _Description;
        private string _UserName;
        private string _Password;
        private string _AccountNumber;
        private Int32 _GroupID;
        private string _URL;
        private Int32 _PasswordExpires;
        private string _Notes;

        public string Description { get { return _Description; } }
        public string UserName { get { return _UserName; } }
        public string Password { get { return _Password; } }
        public string AccountNumber { get { return _AccountNumber; } }
        public Int32 GroupID { get { return _GroupID; } }
        public string URL { get { return _URL; } }
        public Int32 PasswordExpires { get { return _PasswordExpires; } }
        public string Notes { get { return _Notes; } }
        
        public GetPasswordInfo(Int32 passwordID)
        {
            _PasswordID = passwordID;
        }

        public bool GetInfo()
        {
            StringBuilder strPVPasswords = new StringBuilder("Select * from PVPasswords Where PasswordID = ");
            strPVPasswords.Append(_PasswordID);
            DataSet dsPVPasswords = PVDatabase.GetDataSet("password info", strPVPasswords.ToString());

            // A null data set or an empty first table both fall through to the reset below and
            // return false.
            if (dsPVPasswords != null)
            {
                if (dsPVPasswords.Tables[0].Rows.Count > 0)
                {
                    Security security = new Security();

                    _Description = dsPVPasswords.Tables[0].Rows[0]["Description"].ToString();
                    _UserName = security.DecryptTripleDES(dsPVPasswords.Tables[0].Rows[0]["UserName"].ToString());
                    _Password = security.DecryptTripleDES(dsPVPasswords.Tables[0].Rows[0]["UserPWD"].ToString());
                    _AccountNumber = security.DecryptTripleDES(dsPVPasswords.Tables[0].Rows[0]["AccountNumber"].ToString());
                    // These casts expect both columns to come back as int; a DBNull or another
                    // type would throw here.
                    _GroupID = (int)dsPVPasswords.Tables[0].Rows[0]["GroupID"];
                    _PasswordExpires = (int)dsPVPasswords.Tables[0].Rows[0]["PasswordExpires"];

                    // The same builder is emptied and reused for each follow-up query, all keyed
                    // by the same PasswordID.
                    strPVPasswords.Remove(0, strPVPasswords.Length);
                    strPVPasswords.Append("Select * from PVURLS Where PasswordID = ");
                strPVPasswords.Append(_PasswordID);

                        dsPVPasswords = PVDatabase.GetDataSet("url", strPVPasswords.ToString());
                        // A missing or empty URL result is not a failure; the method still goes on
                        // to the notes and returns true.
                        if (dsPVPasswords != null)
                        {
                            if (dsPVPasswords.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < dsPVPasswords.Tables[0].Rows.Count; i++)
                                {
                                    // Rows are joined with no separator, and += onto an unset
                                    // field starts from null, so rows "a" and "b" give "ab";
                                    // calling GetInfo again on this instance appends to the
                                    // earlier text.
                                    _URL += dsPVPasswords.Tables[0].Rows[i]["URL"];
                                }
                            }
                        }

                        strPVPasswords.Remove(0, strPVPasswords.Length);
                    strPVPasswords.Append("Select * from PVNotes Where PasswordID = ");
                strPVPasswords.Append(_PasswordID);
                
				dsPVPasswords = PVDatabase.GetDataSet("notes", strPVPasswords.ToString());

                        if (dsPVPasswords != null)
                        {
                            if (dsPVPasswords.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < dsPVPasswords.Tables[0].Rows.Count; i++)
                                {
                                    // Notes rows are joined the same way as the URLs above.
                                    _Notes += dsPVPasswords.Tables[0].Rows[i]["Notes"];
                                }
                            }
                        }

                        return true;
                    }
                }
           
            // Reached only when the entry row was not found; the text fields become empty strings
            // and the expiry becomes zero.
            _Description = _UserName = _Password = _URL = _Notes = "";
            _PasswordExpires = 0;

            return false;
        }
    }
}
