/*
 * Fixed codes shared across the application: database engine numbers, the button layouts passed to
 * frmMessage, and fixed strings.
 */
namespace PasswordVault
{
    public class ConstantVariables
    {
        public const int VersionNumber = 103;

        /// <summary>
        /// The INI file's DBMS value line must hold one of these numbers, since ReadIniFile parses
        /// it as an integer.
        /// </summary>
        public const int MSACCESS = 1;
        public const int MySQL = 2;
        public const int MSSQL = 3;
        public const int MSSQL_SQL_CONNECTION = 4;
        public const int MSACCESS_OLE_DB = 5;
        public const string NONE_STRING = "NONE";

        public const string SECURITY_KEY = "SECURITY_KEY_PLACEHOLDER";

        public const int MESSAGE_BUTTONS_YES_NO = 1;
        public const int MESSAGE_BUTTONS_CANCEL_OK = 2;
        public const int MESSAGE_BUTTONS_OK_ONLY = 3; //used for alert msgs
        public const string REGISTRATION102 = "REGISTRATION_CODE_102_PLACEHOLDER";
        public const string REGISTRATION103 = "REGISTRATION_CODE_103_PLACEHOLDER";

    }
}
