/*
 * Stores and checks customer accounts in the Accounts table. AddNewUser saves the text produced by
 * HashPassword for a new random 16-byte salt. ValidateLogin takes that salt back out of the stored
 * value, hashes the given password the same way, and compares the two results.
 */
namespace book
{
    using System;
    using System.Security.Principal;
    using System.Web;
    using System.Data;
    using System.Data.SqlClient;
    using System.Security.Cryptography;

    // This library contains the data acess classes for the
    // catalog site.

    public class usersdb {      
        /// <summary>
        /// Connection string used for every SqlConnection this class opens.
        /// </summary>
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
        // A new random 16-byte salt for each account, so two accounts with the same password store
        // different values.
        byte[] salt = new byte[16];
        new RNGCryptoServiceProvider().GetBytes(salt);
        dbCommand.Parameters.AddWithValue("@password", HashPassword(password ?? "", salt));

        dbCommand.Connection.Open();
        try { dbCommand.ExecuteNonQuery(); }
        finally { dbCommand.Connection.Close(); }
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

        // Only whether at least one row exists matters; more than one matching row still returns
        // true.
        if (myDataSet.Tables[0].Rows.Count < 1) return false;
        else return true;
    }

    /// <summary>
    /// Returns false when no account has this name. Otherwise the first matching row's stored value
    /// is checked.
    /// </summary>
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

        // Trim removes any padding the column adds around the 48-character Base64 text.
        string stored = ((string)myDataSet.Tables[0].Rows[0]["Password"]).Trim();
        byte[] salt = new byte[16];
        // The first 16 decoded bytes are the salt, which HashPassword wrote at the front.
        Array.Copy(Convert.FromBase64String(stored), salt, salt.Length);
        // The rebuilt string contains the same salt, so it equals the stored text only when the
        // derived 20 bytes match too.
        return (string.Compare(HashPassword(password, salt), stored) == 0);
    }

    // The salt, then the PBKDF2 hash of the trimmed password with that salt, in Base64
    static string HashPassword(string password, byte[] salt) {
        // Holds 16 bytes of salt followed by 20 bytes of derived key. This 36-byte layout is what
        // ValidateLogin splits when it reads the salt back.
        byte[] saltAndHash = new byte[36];
        salt.CopyTo(saltAndHash, 0);
        // Derives 20 bytes with 10000 iterations of PBKDF2. Leading and trailing spaces of the
        // password are trimmed, so " abc " and "abc" hash alike.
        new Rfc2898DeriveBytes(password.Trim(), salt, 10000).GetBytes(20).CopyTo(saltAndHash, salt.Length);
        return Convert.ToBase64String(saltAndHash);
    }
    }
}
