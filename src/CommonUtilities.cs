/*
 * Static helpers: they select a combo box entry by its text, pack dates into YYYYMMDD and times
 * into HHMMSS integers and unpack the date form, turn those digit layouts into display text, and
 * test a code against the one expected for GlobalVariables.VersionID.
 */
using System;
using System.Windows.Forms;

namespace PasswordVault
{
    public class CommonUtilities
    {
        /// <summary>
        /// Selects the first item whose ToString() equals text under a case-sensitive,
        /// culture-sensitive comparison; with no match index 0 is selected, and an empty list or
        /// null or empty text leaves the selection as it was.
        /// </summary>
        public static void SetComboBox(string text, ComboBox comboBox) 
        {

            if(comboBox.Items.Count <= 0 )
            {
                return;
            }
            if (text == null || text.Length <= 0) { return; }

            int ndx = 0;
            for (int i = 0; i < comboBox.Items.Count; i++) 
            {
                if (string.Compare(text, comboBox.Items[i].ToString()) == 0) 
                {
                    ndx = i;
                    break;
                }
            }
            comboBox.SelectedIndex = ndx;
        }

        /// <summary>
        /// Year 1999, month 7, day 4 gives 19990000 + 700 + 4 = 19990704; the time of day is
        /// dropped.
        /// </summary>
        public static Int32 MakeIntFromDateTime(DateTime inDate){
		
            Int32 intMonth = inDate.Month;
            Int32 intDay = inDate.Day;
            Int32 intYear = inDate.Year;
            intYear *= 10000;
            intMonth *= 100;
            intYear += intMonth + intDay;

            return intYear;
        }

        public static Int32 MakeIntTimeFromDateTime(DateTime inTime)
        {
            Int32 returnValue = 1;
            try
            {
                Int32 intHour = inTime.Hour;
                Int32 intMinute = inTime.Minute;
                Int32 intSecond = inTime.Second;
                // Hour 14, minute 5, second 9 gives 140509; leading zeros vanish, so 00:05:07
                // gives 507.
                returnValue = (intHour * 10000) + intMinute * 100 + intSecond;
            }
            catch 
            {
            }
            return returnValue; 
        }

        public static DateTime MakeDateTimeFromInt(Int32 inDate)
        {
            // Returns the Current DateTime if a date of less than 18000000 is passed in
            if (inDate < 18000000) { return DateTime.Now; }

            Int32 intDate = inDate;
            // Reverses MakeIntFromDateTime: 19990704 splits into year 1999 and remainder 704,
            // which gives month 7 and day 4.
            Int32 mYear = inDate / 10000;
            intDate = inDate % 10000;
            Int32 mMonth = intDate / 100;
            Int32 mDay = intDate % 100;
            try
            {
                return new DateTime(mYear, mMonth, mDay);
            }
            catch (Exception)
            {
                // Reached when the month or day is out of range, as with 19991340.
                return DateTime.Now;
            }

        }

        public static string FormatDate(string InDate) 
        {
            // Input date format is YYYYMMDD
            // Output date format is the short date format of the current culture

            if (InDate.Length != 8) { return "00/00/0000"; }
            string Month = InDate.Substring(4, 2);
            string Day = InDate.Substring(6, 2);
            string Year = InDate.Substring(0, 4);

            // Non-digit text or an impossible date throws here and reaches the caller, since
            // nothing catches it.
            DateTime dtTemp = new DateTime(Convert.ToInt32(Year), Convert.ToInt32(Month), Convert.ToInt32(Day));
            return string.Format("{0:d}", dtTemp );
        }
        public static string FormatTime(string InTime) 
        {
            int Length = InTime.Length;
            // Padding to five characters keeps one hour digit, so 507 becomes 00507 and prints as
            // 0:05:07 AM.
            if (Length < 5) { InTime = InTime.PadLeft(5, '0'); Length = 5; }
            string AMPM;
            string Seconds = InTime.Substring(Length - 2, 2);
            string Minutes = InTime.Substring(Length - 4, 2);
            int Hours = int.Parse(InTime.Substring(0, Length - 4));
            // Hours 13 to 23 drop by 12 and take PM, and 12 itself also takes PM.
            if (Hours > 12)
            {
                Hours -= 12;
                AMPM = "PM";
            }
            else 
            {
                if (Hours == 12)
                {
                    AMPM = "PM";
                }
                else 
                {
                    AMPM = "AM";
                }
            }

            return Hours + ":" + Minutes + ":" + Seconds + " " + AMPM;
        }

        /// <summary>
        /// True only when code matches the value tied to VersionID 102 or 103; DEMO and any other
        /// VersionID give false, and a null code throws on CompareTo.
        /// </summary>
        public static bool IsRegistered(string code)
        {
            if (code.CompareTo(@"DEMO") == 0) { return false; }
            if (GlobalVariables.VersionID == 102)
            {
                if (code.CompareTo(@"REGISTRATION-CODE-102") == 0) { return true; }
                return false;
            }
            else
            { 
                if(GlobalVariables.VersionID == 103)
                {
                    if (code.CompareTo(@"REGISTRATION-CODE-103") == 0) { return true; }
                    return false;
                }
                return false;
            }
        }


    }
}
