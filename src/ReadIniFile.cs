/*
 * Loads database connection settings into PVDatabase's static fields. Defaults are assigned first,
 * then passwords.ini in the working directory is scanned, where each known key line is followed by
 * its value line. Any exception, such as a missing file or a non-numeric DBMS value, is shown in
 * an alert, and the defaults or the values read so far stay in place.
 */
using System;
using System.IO;

namespace PasswordVault
{
	public class ReadIniFile
	{
		public ReadIniFile()
		{
			
		}

		public void GetIniFileSettings()
		{
			try
			{
				string current_dir = Directory.GetCurrentDirectory();
                //all these values are initialized to these default values
				PVDatabase.DBMS = ConstantVariables.MSACCESS_OLE_DB;
                // Paths are joined with backslashes, so Windows separators are assumed.
                PVDatabase.DatabaseName = current_dir+"\\passwords.mdb";
				PVDatabase.DatabasePassword = "";
				PVDatabase.DatabaseServer = "Local host";
				PVDatabase.DatabaseUserName = "";

				string path = current_dir + "\\passwords.ini";
				using (StreamReader sr = new StreamReader(path))
				{
					String element;

					// Lines that are not known keys are skipped, so a value line is consumed only
					// right after its key.
					while((element = sr.ReadLine()) != null)
					{
						if(element=="DBMS")
						{
							element = sr.ReadLine();
							
							PVDatabase.DBMS = System.Convert.ToInt32(element);
						}
						else if(element=="DatabaseName")
						{
							element = sr.ReadLine();
							// A value of "0" keeps the default; the DBMS key has no such check.
							if(element!="0")
							{
								PVDatabase.DatabaseName = element;
							}
						}
						else if(element=="DatabaseUserName")
						{
							element = sr.ReadLine();
							if(element!="0")
							{
								PVDatabase.DatabaseUserName = element;
							}
						}
						else if(element=="DatabaseServer")
						{
							element = sr.ReadLine();
							if(element!="0")
							{
								PVDatabase.DatabaseServer = element;
							}
						}
					}
                }
				
			}
			catch(Exception exception)
			{
                frmMessage frm = new frmMessage(exception.Message, ConstantVariables.MESSAGE_BUTTONS_OK_ONLY);
                frm.ShowDialog();
			}
		}
	}
}
