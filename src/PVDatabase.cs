using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Windows.Forms;


namespace PasswordVault
{
    /// <summary>
    /// This is an all static class for database access methods.
    /// </summary>
    public class PVDatabase
    {
        #region Variables
        //Types of database connections
        private static SqlConnection _SQLConnection = null;
        private static SqlDataAdapter _SQLDataAdapter = null;
        private static SqlCommand _SQLCommand = null;

        private static OleDbConnection _OleDbConnection = null;
        private static OleDbDataAdapter _OleDbDataAdapter = null;
        private static OleDbCommand _OleDbCommand = null;

        private static OdbcConnection _ODBCConnection = null;
        private static OdbcDataAdapter _ODBCAdapt;
        private static OdbcCommand _ODBCCommand;

        private static string _DatabaseUserName;
        private static string _DatabasePassword;
        private static string _DatabaseName;
        private static string _DatabaseServer;
        private static int _DBMS;
        
        #endregion

        #region Properties

        public static string DatabaseUserName
        {
            set { _DatabaseUserName = value; }
        }

        public static string DatabasePassword
        {
            set { _DatabasePassword = value; }
        }

        public static string DatabaseName
        {
            get { return _DatabaseName; }
            set { _DatabaseName = value; }
        }

        public static string DatabaseServer
        {
            set { _DatabaseServer = value; }
        }
        
        //Based on list in ConstantVariables.cs.  Types of database servers supported
        public static int DBMS
        {
            set { _DBMS = value; }
        }
        #endregion

        /// <summary>
        /// Makes the appropriate connection for the database that is being used.
        /// </summary>
        private static void MakeConnection()
        {
            // Any failure here, including a failed Open, falls through to the catch, which nulls
            // every connection field. Callers rely on a null connection to detect that connecting
            // failed.
            try
            {
                string ConnectString;
                if (_DBMS == ConstantVariables.MSSQL_SQL_CONNECTION) //Connect via SQL_Client
                {
                    ConnectString="Server="+_DatabaseServer+";Database="+_DatabaseName+
                        ";User ID="+_DatabaseUserName+";Password="+_DatabasePassword;
                    // The field is assigned before Open, so without the reset in the catch a
                    // connection that never opened would look usable to later calls.
                    _SQLConnection = new SqlConnection(ConnectString);
                    _SQLConnection.Open();
                }
                else if (_DBMS == ConstantVariables.MSACCESS) //Connect via Microsoft_ODBC
                {
                    // Code 1 connects through a fixed ODBC data source name. Any code other than
                    // 1, 4 and 5 uses the second data source name in the final branch.
                    ConnectString = "DSN=PreferredPOS;UID=" + _DatabaseUserName + ";PWD=" + _DatabasePassword;
                    _ODBCConnection = new OdbcConnection(ConnectString);
                    _ODBCConnection.Open();
                    // The ODBC adapter is created once and kept across connections until CloseDB
                    // releases it.
                    if (_ODBCAdapt == null)
                    {
                        _ODBCAdapt = new OdbcDataAdapter();
                    }
                }
                else if (_DBMS == ConstantVariables.MSACCESS_OLE_DB)//Connect via MicrosoftAccess
                {
                    // For Access the database name is the file path, and only the password is
                    // sent; the user name is not used.
                    ConnectString = "Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + _DatabaseName +
                        ";Jet OLEDB:Database Password=" +_DatabasePassword + ";";
                    _OleDbConnection = new OleDbConnection(ConnectString);
                    _OleDbConnection.Open();
                }
                else //Connect via SQL_ODBC
                {
                    ConnectString = "DSN=PreferredPOS_SQL;UID=" + _DatabaseUserName + ";PWD=" + _DatabasePassword;
                    _ODBCConnection = new OdbcConnection(ConnectString);
                    _ODBCConnection.Open();
                    if (_ODBCAdapt == null)
                        _ODBCAdapt = new OdbcDataAdapter();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // All three are cleared, whichever branch was running, so a previous connection of
                // another kind is also dropped from the fields.
                _ODBCConnection = null;
                _SQLConnection = null;
                _OleDbConnection = null;
            }

        }


        /// <summary>
        /// Gets a dataset based on the given SQL query.  If DataSetName is passed as null one will be created by the code.
        /// </summary>
        /// <param name="DataSetName"> Name for the dataset</param>
        /// <param name="SQLQuery"> Query to fill the dataset</param>
        /// <param name="Values"> Values for the query's ? markers, in order</param>
        /// <returns></returns>
        public static DataSet GetDataSet(string DataSetName, string SQLQuery, params object[] Values)
        {
            // This local hides the static field of the same name. The finally block disposes only
            // this local command, while IssueNonQuery keeps using the static one.
            OdbcCommand _ODBCCommand = null;
            _SQLCommand = null;
            _OleDbCommand = null;

            // Connections are opened lazily and stay open between calls. Only the command is
            // created fresh each time.
            if (_DBMS == ConstantVariables.MSSQL_SQL_CONNECTION)
            {
                //Needed to establish a connection before executing SQL Commands
                if (_SQLConnection == null)
                {
                    MakeConnection();
                    if (_SQLConnection == null)
                    {
                        MessageBox.Show("A connection to the Database could not be established");
                        return null;
                    }
                }
                _SQLCommand = new SqlCommand();
            }
            else if (_DBMS == ConstantVariables.MSSQL || _DBMS == ConstantVariables.MSACCESS)
            {
                //Needed to establish a connection before executing SQL Commands
                if (_ODBCConnection == null)
                {
                    MakeConnection();
                    if (_ODBCConnection == null)
                    {
                        MessageBox.Show("A connection to the Database could not be established");
                        return null;
                    }
                }
				 _ODBCCommand = new OdbcCommand();
             }
            else if (_DBMS == ConstantVariables.MSACCESS_OLE_DB)
            {
                //Needed to establish a connection before executing SQL Commands
                if (_OleDbConnection == null)
                {
                    MakeConnection();
                    if (_OleDbConnection == null)
                    {
                        MessageBox.Show("A connection to the Database could not be established");
                        return null;
                    }
                }
             _OleDbCommand = new OleDbCommand();
             }

            //Variable for the data to be returned
            DataSet ds = null;
            try
            {
                //If no name is passed for data set get 1 from the CLR
                if (DataSetName == null)
                    ds = new DataSet();
                else
                    ds = new DataSet(DataSetName);

                if (_DBMS == ConstantVariables.MSSQL_SQL_CONNECTION)
                {
                    _SQLCommand.CommandText = NameMarkers(SQLQuery, Values);
                    AddValues(_SQLCommand, Values);
                    _SQLCommand.Connection = _SQLConnection;
                    _SQLDataAdapter = new SqlDataAdapter();
                    _SQLDataAdapter.SelectCommand = _SQLCommand;
                    _SQLDataAdapter.Fill(ds);
                }
				else if (_DBMS == ConstantVariables.MSSQL || _DBMS == ConstantVariables.MSACCESS)
                {
                    _ODBCCommand.CommandText = SQLQuery;
                    AddValues(_ODBCCommand, Values);
                    _ODBCCommand.Connection = _ODBCConnection;
                    // The connection object can still exist after being closed, so it is reopened
                    // rather than rebuilt.
                    if (_ODBCConnection.State == ConnectionState.Closed)
                    {
                        _ODBCCommand.Connection.Open();
                    }
                    // The adapter is shared and only its SelectCommand is replaced, so the last
                    // query stays attached to it after this call.
                    _ODBCAdapt.SelectCommand = _ODBCCommand;
                    _ODBCAdapt.Fill(ds);

                    
                }
                else if (_DBMS == ConstantVariables.MSACCESS_OLE_DB)
                {

                    _OleDbCommand.CommandText = SQLQuery;
                    AddValues(_OleDbCommand, Values);
                    _OleDbCommand.Connection = _OleDbConnection;
                    _OleDbDataAdapter = new OleDbDataAdapter();
                    _OleDbDataAdapter.SelectCommand = _OleDbCommand;
                    _OleDbDataAdapter.Fill(ds);
                }

            }
            catch (Exception ex)
            {
                // A data set named "test" fails silently. A null name still shows the error, with
                // an empty name in the message.
                if (DataSetName == null || DataSetName.CompareTo("test") != 0) //suppress test queries
                {
                    string Message = "Error running query " + DataSetName + "\n" + ex.Message;
                    MessageBox.Show(Message);
                }
                // A null result means the query failed or a connection could not be made. Callers
                // must check for null before using it.
                ds = null;
            }
            finally
            {
                // Commands are disposed here but connections are left open for the next call.
                if (_ODBCCommand != null)
                    _ODBCCommand.Dispose();
                if (_SQLCommand != null)
                    _SQLCommand.Dispose();
                if (_OleDbCommand != null)
                    _OleDbCommand.Dispose();
                //Do not Dispose of _SQLDataAdaptor because you still need it if grid is being updated
            }

            return ds;
        }

        /// <summary>
        /// Issues the given Non-query command, and returns the number of rows affected.
        /// </summary>
        /// <param name="NonQuery">Command to Issue</param>
        /// <param name="Values"> Values for the command's ? markers, in order</param>
        /// <returns></returns>
        public static int IssueNonQuery(string NonQuery, params object[] Values)
        {

            // Returns the driver's row count. It returns -1 when connecting fails, with no
            // message, or when the command throws, after a dialog is shown.
            int RowsAffected = 0;
            try
            {
                if (_DBMS == ConstantVariables.MSSQL_SQL_CONNECTION)
                {
                    //Needed to establish a connection before executing SQL Commands
                    if (_SQLConnection == null)
                    {
                        MakeConnection();
                        if (_SQLConnection == null) //Failed
                        {
                            // Connection failure is reported only through the -1 return, unlike
                            // GetDataSet, which shows a message box.
                            return -1;//May not want a pop up every time it fails to connect
                        }
                    }

                    _SQLCommand = new SqlCommand(NameMarkers(NonQuery, Values));
                    AddValues(_SQLCommand, Values);
                    _SQLCommand.Connection = _SQLConnection;
                    RowsAffected = _SQLCommand.ExecuteNonQuery();
                }
                else if (_DBMS == ConstantVariables.MSSQL || _DBMS == ConstantVariables.MSACCESS) //SQL or Access via ODBC 
                {
                    //Needed to establish a connection before executing SQL Commands
                    if (_ODBCConnection == null)
                    {
                        MakeConnection();
                        if (_ODBCConnection == null) //Failed
                        {
                            return -1;//May not want a pop up every time it fails to connect
                        }

                    }
                    if (_ODBCConnection.State == ConnectionState.Closed)
                    {
                        _ODBCConnection.Open();
                    }
                    // The static ODBC command is created once and reused. Only its CommandText
                    // changes, and it stays bound to the connection it was created from until
                    // CloseDB clears it.
                    if (_ODBCCommand == null)
                        _ODBCCommand = _ODBCConnection.CreateCommand(); //Communcate to the database using the generic ODBCConnection and Command Objects

                    _ODBCCommand.CommandText = NonQuery;
                    _ODBCCommand.Parameters.Clear();
                    AddValues(_ODBCCommand, Values);
                    RowsAffected = _ODBCCommand.ExecuteNonQuery();

                }
                else if (_DBMS == ConstantVariables.MSACCESS_OLE_DB) //Directly communicate with Access via OleDB Objects 
                {
                    //Needed to establish a connection before executing SQL Commands
                    if (_OleDbConnection == null)
                    {
                        MakeConnection();
                        if (_OleDbConnection == null) //Failed
                        {
                            return -1;//May not want a pop up every time it fails to connect
                        }
                    }
                    _OleDbCommand = new OleDbCommand(NonQuery);
                    AddValues(_OleDbCommand, Values);
                    _OleDbCommand.Connection = _OleDbConnection;
                    RowsAffected = _OleDbCommand.ExecuteNonQuery();

                }
            }
            catch (Exception ex)
            {
                // The dialog is modal, so this call blocks until the user dismisses it.
                frmMessage frm = new frmMessage(ex.Message, ConstantVariables.MESSAGE_BUTTONS_CANCEL_OK);
                frm.ShowDialog();
                RowsAffected = -1;
            }

            return RowsAffected;
        }

        /// <summary>
        /// Adds the values for a command's ? markers, in order.
        /// </summary>
        private static void AddValues(System.Data.Common.DbCommand Command, object[] Values)
        {
            for (int i = 0; i < Values.Length; i++)
            {
                System.Data.Common.DbParameter Parameter = Command.CreateParameter();
                Parameter.ParameterName = "@p" + i;
                Parameter.Value = Values[i];
                Command.Parameters.Add(Parameter);
            }
        }

        /// <summary>
        /// SqlClient takes only named parameters: the ? markers become @p0, @p1, ... in order.
        /// </summary>
        private static string NameMarkers(string SQL, object[] Values)
        {
            if (Values.Length == 0)
                return SQL;
            int i = 0;
            return System.Text.RegularExpressions.Regex.Replace(SQL, @"\?", m => "@p" + i++);
        }

        //Close all _DB connections which are open and dispose commands 
        public static void CloseDB()
        {
            if (_ODBCCommand != null)
            {
                _ODBCCommand.Dispose();
                _ODBCCommand = null;
            }
            if (_ODBCAdapt != null)
            {
                _ODBCAdapt.Dispose();
                _ODBCAdapt = null;
            }
            if (_ODBCConnection != null)
            {
                // Close is called before Dispose, and the field is cleared so GetDataSet and
                // IssueNonQuery see no connection.
                _ODBCConnection.Close();
                _ODBCConnection.Dispose();
                _ODBCConnection = null;
            }
            if (_SQLConnection != null)
            {
                _SQLConnection.Close();
                _SQLConnection.Dispose();
                _SQLConnection = null;
            }
            if (_OleDbConnection != null)
            {
                _OleDbConnection.Close();
                _OleDbConnection.Dispose();
                _OleDbConnection = null;
            }
        }

    }
}
