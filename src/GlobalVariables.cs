/*
 * Static state shared by every class with no locking; UserID must be set before CheckExpirations
 * runs, since it goes straight into its query text.
 */
namespace PasswordVault
{
    public class GlobalVariables
    {
        public static int VersionID;
        public static int UserID;
        public static string RegistrationCode;
        public static bool IsRegistered = false;
        public static int FirstTimeStartup;
        public static string InstallDirectory;
        public static string BackupDir;
        public static int LastBackupDate;
        public static int LastBackupTime;
        public static int BackupInterval;
        public static int IdleTimeout;
        public static bool IsAdmin;
        public static bool DisplayTipOfTheDay = false;
    }
}
