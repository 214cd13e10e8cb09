/*
 * Reads and writes the Orders table by customer name, opening and closing its own SqlConnection
 * for each call. A customer's order row counts as current while isActive is 1. AddNewOrder updates
 * the current row if there is one and otherwise inserts a new row. UpdateOrderForCustomer clears
 * isActive, so the next AddNewOrder inserts again. BillNoExists checks both Orders and
 * ShoppingCarts so that a new bill number can be tested before use.
 */
namespace book
{
    using System.Security.Principal;
    using System.Web;
    using System.Data;
    using System.Data.SqlClient;

    // This library contains the data acess classes for the
    // catalog site.

    public class ordersdb {      
        /// <summary>
        /// Connection string used for every SqlConnection this class opens.
        /// </summary>
        string m_ConnectionString;
        public ordersdb(string dsn) {
            m_ConnectionString = dsn; 
        }        

        /// <summary>
        /// Returns all of the customer's orders, active or not, as a single table. An unknown
        /// customer gives zero rows.
        /// </summary>
        public DataSet GetOrdersForCustomer(string customerName) {
            // Get the customer's orders
            SqlConnection myConnection = 
              new SqlConnection(m_ConnectionString);
            SqlDataAdapter myCommand = new SqlDataAdapter(
                "SELECT * FROM Orders WHERE CustomerName=@customerName", 
                myConnection);
            myCommand.SelectCommand.Parameters.AddWithValue("@customerName", customerName ?? "");

            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet, "products");   
            return myDataSet;
        }


        /// <summary>
        /// When an active order exists, only its TotalValue is replaced with orderValue, and the
        /// bill number, date and contact arguments are ignored. Otherwise all the arguments go into
        /// a new row.
        /// </summary>
        public void AddNewOrder(int BillNo, string customerName, 
           string ordered, double orderValue,string address,string postalcode,string phone,string email,string remark) {

            // Update an exisiting order if there is one

            SqlConnection myConnection = 
                 new SqlConnection(m_ConnectionString);

            string sqlselect = 
               "select * from Orders where isActive=1 and CustomerName="+
                 "@customerName";

            SqlCommand myCommand = 
               new SqlCommand(sqlselect, myConnection);
            myCommand.Parameters.AddWithValue("@customerName", customerName ?? "");
            myCommand.Connection.Open();

            // Only whether at least one row exists matters; no column of the reader is read.
            SqlDataReader reader = myCommand.ExecuteReader();

            if(reader.Read())
            {
                // Closing the connection also ends the open reader, so the same command and
                // connection can run the update afterwards.
                myCommand.Connection.Close();
                string sqlupdate = 
                  "update Orders set TotalValue=" + 
                    orderValue + 
                 " where isActive=1 and CustomerName=@customerName";
                myCommand.CommandText = sqlupdate;
                myCommand.Connection = myConnection;
                myCommand.Connection.Open();
                try { myCommand.ExecuteNonQuery(); }
                finally { myCommand.Connection.Close(); }
            }
            else
            {
                // The insert uses a separate connection and command, so the reader's command is
                // only closed here.
                myCommand.Connection.Close();
                // Create new order record
                string strSQL = 
                   "INSERT INTO Orders(BillNo,CustomerName, Ordered, TotalValue,address,postalcode,phone,email,remark) values (" + 
                   BillNo + ",@customerName, @ordered" + 
                   " , '"+orderValue+"',@address," +
                 "@postalcode,@phone,@email,@remark)";

                SqlConnection dbConnection = 
                    new SqlConnection(m_ConnectionString);
                SqlCommand dbCommand = 
                    new SqlCommand(strSQL, dbConnection);
                dbCommand.Parameters.AddWithValue("@customerName", customerName ?? "");
                dbCommand.Parameters.AddWithValue("@ordered", ordered ?? "");
                dbCommand.Parameters.AddWithValue("@address", address ?? "");
                dbCommand.Parameters.AddWithValue("@postalcode", postalcode ?? "");
                dbCommand.Parameters.AddWithValue("@phone", phone ?? "");
                dbCommand.Parameters.AddWithValue("@email", email ?? "");
                dbCommand.Parameters.AddWithValue("@remark", remark ?? "");

                dbCommand.Connection.Open();
                try { dbCommand.ExecuteNonQuery(); }
                finally { dbCommand.Connection.Close(); }
            }
        }

        // Whether an order or a billed cart already has the given bill number
        public bool BillNoExists(int BillNo) {
            SqlConnection myConnection = 
              new SqlConnection(m_ConnectionString);
            SqlDataAdapter myCommand = new SqlDataAdapter(
                "SELECT BillNo FROM Orders WHERE BillNo=@BillNo" +
                " UNION SELECT BillNo FROM ShoppingCarts WHERE BillNo=@BillNo", 
                myConnection);
            // The single parameter is used in both halves of the UNION.
            myCommand.SelectCommand.Parameters.AddWithValue("@BillNo", BillNo);

            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet, "orders");   
            // UNION removes duplicates, so a number found in both tables still gives one row, and
            // any row at all means the number is taken.
            return myDataSet.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Removes every order row of the customer, active or not.
        /// </summary>
        public void DeleteOrdersForCustomer(string customerName) {
            string strSQL = "Delete from Orders where CustomerName =" + 
                     "@customerName";
            SqlConnection dbConnection = 
                     new SqlConnection(m_ConnectionString);
            SqlCommand dbCommand = 
                     new SqlCommand(strSQL, dbConnection);
            dbCommand.Parameters.AddWithValue("@customerName", customerName ?? "");
            dbCommand.Connection.Open();
            try { dbCommand.ExecuteNonQuery(); }
            finally { dbCommand.Connection.Close(); }
        }

        public void UpdateOrderForCustomer(string customerName) {
            // Marks the active order inactive, so a later AddNewOrder for this customer inserts a
            // new row instead of updating this one.
            string strSQL = "update Orders set isActive=0 where " + 
                 "customerName =@customerName and isActive=1";
            SqlConnection dbConnection = 
                 new SqlConnection(m_ConnectionString);
            SqlCommand dbCommand = 
                 new SqlCommand(strSQL, dbConnection);
            dbCommand.Parameters.AddWithValue("@customerName", customerName ?? "");
            dbCommand.Connection.Open();
            try { dbCommand.ExecuteNonQuery(); }
            finally { dbCommand.Connection.Close(); }
        }

    }
}
