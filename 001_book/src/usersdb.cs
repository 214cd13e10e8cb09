namespace book
{
    using System;
    using System.Security.Principal;
    using System.Web;
    using System.Data;
    using System.Data.SqlClient;

    // This library contains the data acess classes for the
    // catalog site.

    public class usersdb {      
        string m_ConnectionString;
        public usersdb(string dsn) {
            m_ConnectionString = dsn; 
        }        

    public void AddNewUser(string customerName, string password) {

        // Create new account record
        string strSQL = "INSERT INTO Accounts (CustomerName, Password) values (" + 
            "@customerName, @password)";

        SqlConnection dbConnection = new SqlConnection(m_ConnectionString);
        SqlCommand dbCommand = new SqlCommand(strSQL, dbConnection);
        dbCommand.Parameters.AddWithValue("@customerName", customerName ?? "");
        dbCommand.Parameters.AddWithValue("@password", password ?? "");

        dbCommand.Connection.Open();
        dbCommand.ExecuteNonQuery();
        dbCommand.Connection.Close();
    }

    public bool UserExists(string customerName) {
        SqlConnection myConnection = 
          new SqlConnection(m_ConnectionString);
        SqlDataAdapter myCommand = new SqlDataAdapter(
            "SELECT CustomerName FROM Accounts WHERE CustomerName=" + 
            "@customerName", myConnection);
        myCommand.SelectCommand.Parameters.AddWithValue("@customerName", customerName ?? "");

        DataSet myDataSet = new DataSet();
        myCommand.Fill(myDataSet, "accountDetails");   

        if (myDataSet.Tables[0].Rows.Count < 1) return false;
        else return true;
    }

    public bool ValidateLogin(string customerName, string password) {
        SqlConnection myConnection = 
          new SqlConnection(m_ConnectionString);
        SqlDataAdapter myCommand = new SqlDataAdapter(
            "SELECT * FROM Accounts WHERE CustomerName=" + 
            "@customerName", myConnection);
        myCommand.SelectCommand.Parameters.AddWithValue("@customerName", customerName ?? "");

        DataSet myDataSet = new DataSet();
        myCommand.Fill(myDataSet, "accountDetails");   

        if (myDataSet.Tables[0].Rows.Count < 1) return false;

        return (string.Compare(password.Trim(), 
                         ((string)myDataSet.Tables[0].Rows[0]["Password"]).Trim()) == 0);
    }
    }
}
