/*
 * Reads and changes rows of the ShoppingCarts table for one customer name. Each call opens a new
 * SqlConnection from the stored connection string and closes it afterwards. Most queries look only
 * at rows whose BillNo is 123456789. UpdateCartFromBillNo moves a customer's rows to another bill
 * number, after which GetShoppingCartItem, GetShoppingCartItems, GetOrderValueForCart and
 * ResetShoppingCart no longer see them. Adding an item first checks GetShoppingCartItem and, for a
 * product not yet in the cart, reads it through productsdb.GetProduct before inserting.
 */
namespace book
{
    using System;
    using System.Web.Security;
    using System.Security.Principal;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Data;
    using System.Data.SqlClient;

    // This library contains the data acess classes for the
    // catalog site.

    public class cartdb {
        /// <summary>
        /// Connection string given to every SqlConnection this class creates, and also handed to
        /// productsdb when product details are needed.
        /// </summary>
        string m_ConnectionString;
        public cartdb(string dsn) {
            m_ConnectionString = dsn; 
        }

    /// <summary>
    /// If the customer already has an open row for the product, its Quantity goes up by one through
    /// UpdateShoppingCartItem: a stored 2 becomes 3. Otherwise a new row is inserted with Quantity
    /// 1, copying name, description and unit price from the Products table.
    /// </summary>
    public void AddShoppingCartItem(
                    string customerName, string productCode) {

        // Check to see if the shopping cart already has this item
        // and if so, increment the count

        DataSet myDataSet = GetShoppingCartItem(customerName, 
                                productCode);
        // If several open rows match, only the first one returned is incremented.
        if (myDataSet.Tables[0].Rows.Count>0) 
            UpdateShoppingCartItem(
                (int)myDataSet.Tables[0].Rows[0]["ShoppingCartID"],
                (int)myDataSet.Tables[0].Rows[0]["Quantity"]+1
            ); 
        else {
            // Get product descriptions, name, etc.
            productsdb product = new productsdb(m_ConnectionString);
            // The product code must match at least one Products row, because the next lines read
            // Rows[0] without checking the count.
            DataSet productDataSet = product.GetProduct(productCode);
            string description = 
                productDataSet.Tables[0].Rows[0]["ProductDescription"].ToString();
            string productName = 
                productDataSet.Tables[0].Rows[0]["ProductName"].ToString();
            // Unboxing with (double) needs the UnitPrice column to come back as a double, such as
            // a SQL float.
            double unitPrice = 
                (double)productDataSet.Tables[0].Rows[0]["UnitPrice"];
 
            // Insert new item into database
            string strSQL = "INSERT INTO ShoppingCarts (" +
                "ProductCode, ProductName, Description, UnitPrice, " +
                "CustomerName, Quantity) values (@productCode" + 
                 ", @productName, @description, " + 
                 unitPrice + ", @customerName , 1)";
            SqlConnection dbConnection = 
                 new SqlConnection(m_ConnectionString);
            SqlCommand dbCommand = 
                 new SqlCommand(strSQL, dbConnection);
            dbCommand.Parameters.Add(
                      new SqlParameter("@ProductName", SqlDbType.NVarChar, 50));
            dbCommand.Parameters["@ProductName"].Value = 
                  productName;
            dbCommand.Parameters.Add(
                      new SqlParameter("@description", SqlDbType.NVarChar, 255));
            dbCommand.Parameters["@description"].Value = 
                  description;
            // A null code or name is sent as an empty string rather than as a missing parameter
            // value.
            dbCommand.Parameters.AddWithValue("@productCode", productCode ?? "");
            dbCommand.Parameters.AddWithValue("@customerName", customerName ?? "");
            // The try/finally closes the connection even when ExecuteNonQuery throws.
            dbCommand.Connection.Open();
            try { dbCommand.ExecuteNonQuery(); }
            finally { dbCommand.Connection.Close(); }
        }
    }

    // Update an individual item in the shopping cart
    public void UpdateShoppingCartItem(
                    int shoppingCartID, int quantity) {
        // Sets the absolute quantity rather than adding to it, and matches on the row id alone,
        // whatever its BillNo.
        string strSQL = "Update ShoppingCarts Set Quantity=" +
            quantity + " where shoppingcartID=" + shoppingCartID;
        SqlConnection dbConnection = 
            new SqlConnection(m_ConnectionString);
        SqlCommand dbCommand = 
             new SqlCommand(strSQL, dbConnection);
        dbCommand.Connection.Open();
        try { dbCommand.ExecuteNonQuery(); }
        finally { dbCommand.Connection.Close(); }
    }

    /// <summary>
    /// Renames every cart row of one customer name to another, without filtering on BillNo, so both
    /// open and billed rows move.
    /// </summary>
    public void MigrateShoppingCartItems(
                    string currentShopperName,
                    string migrateShopperName) {
        string strSQL = "Update ShoppingCarts Set CustomerName=" +
            "@migrateShopperName where CustomerName=" +
            "@currentShopperName";

        SqlConnection dbConnection = 
            new SqlConnection(m_ConnectionString);
        SqlCommand dbCommand = 
             new SqlCommand(strSQL, dbConnection);
        dbCommand.Parameters.AddWithValue("@migrateShopperName", migrateShopperName ?? "");
        dbCommand.Parameters.AddWithValue("@currentShopperName", currentShopperName ?? "");
        dbCommand.Connection.Open();
        try { dbCommand.ExecuteNonQuery(); }
        finally { dbCommand.Connection.Close(); }
    }

    /// <summary>
    /// Removes one row by its id, whatever customer or BillNo it has.
    /// </summary>
    public void DeleteShoppingCartItem(int shoppingCartID) {
        string strSQL = 
           "Delete ShoppingCarts where shoppingcartID=" + 
        shoppingCartID;

        SqlConnection dbConnection = 
           new SqlConnection(m_ConnectionString);
        SqlCommand dbCommand = 
             new SqlCommand(strSQL, dbConnection);
        dbCommand.Connection.Open();
        try { dbCommand.ExecuteNonQuery(); }
        finally { dbCommand.Connection.Close(); }
    }

    /// <summary>
    /// Deletes only the customer's rows still at BillNo 123456789, so rows already moved by
    /// UpdateCartFromBillNo are kept.
    /// </summary>
    public void ResetShoppingCart(string currentShopperName) {
        string strSQL = "Delete ShoppingCarts where CustomerName=@customerName and BillNo=123456789";
        SqlConnection dbConnection = new SqlConnection(m_ConnectionString);
        SqlCommand dbCommand = new SqlCommand(strSQL, dbConnection);
        dbCommand.Parameters.AddWithValue("@customerName", currentShopperName ?? "");
        dbCommand.Connection.Open();
        try { dbCommand.ExecuteNonQuery(); }
        finally { dbCommand.Connection.Close(); }
    }

    // Return the database item indicated by productCode
    public DataSet GetShoppingCartItem(
              string customerName, string productCode) {

        SqlConnection myConnection = 
          new SqlConnection(m_ConnectionString);
        // AddShoppingCartItem calls this and uses the returned row count to choose between
        // incrementing an existing row and inserting a new one.
        SqlDataAdapter myCommand = new SqlDataAdapter(
            "SELECT * FROM ShoppingCarts" + 
              " WHERE CustomerName=@customerName"+
              " AND ProductCode=@productCode and BillNo=123456789", 
          myConnection);
        myCommand.SelectCommand.Parameters.AddWithValue("@customerName", customerName ?? "");
        myCommand.SelectCommand.Parameters.AddWithValue("@productCode", productCode ?? "");

        DataSet myDataSet = new DataSet();
        // Fill opens and closes the connection itself. The table is named "shoppingcart", but
        // callers reach it as Tables[0].
        myCommand.Fill(myDataSet, "shoppingcart");   
        return myDataSet;
    }

    // Return the open shopping cart items of the given customer
    public DataSet GetShoppingCartItems(string customerName) {

        SqlConnection myConnection = 
          new SqlConnection(m_ConnectionString);
        // Returns every column of the customer's open rows. An unknown customer gives a table with
        // zero rows, not null.
        SqlDataAdapter myCommand = new SqlDataAdapter(
            "SELECT * FROM ShoppingCarts" + 
            " WHERE CustomerName=@customerName and BillNo=123456789", 
          myConnection);
        myCommand.SelectCommand.Parameters.AddWithValue("@customerName", customerName ?? "");

        DataSet myDataSet = new DataSet();
        myCommand.Fill(myDataSet, "shoppingcart");   
        return myDataSet;
    }

        /// <summary>
        /// Returns the sum of UnitPrice times Quantity over the customer's open rows. For example,
        /// rows of 2 × 10.5 and 1 × 4 give 25.0.
        /// </summary>
        public double GetOrderValueForCart(string customerName) {
            SqlConnection myConnection = new SqlConnection(m_ConnectionString);
            SqlDataAdapter myCommand = new SqlDataAdapter(
                "select sum(unitprice*quantity) as totalvalue from shoppingcarts" +
                " where CustomerName=@customerName and BillNo=123456789",
                myConnection);
            myCommand.SelectCommand.Parameters.AddWithValue("@customerName", customerName ?? "");

            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet, "shoppingcart");
            // SUM always returns one row. With no matching rows its value is NULL, which arrives
            // as DBNull and becomes 0.
            object totalValue = myDataSet.Tables[0].Rows[0]["totalvalue"];
            if (totalValue == DBNull.Value) return 0;
            return (double)totalValue;
        }

    /// <summary>
    /// After this runs, the customer's open rows carry the new bill number. The cart then looks
    /// empty to the other queries in this class, which filter on 123456789.
    /// </summary>
    public void UpdateCartFromBillNo(int BillNo, string CustomerName) {
            string strSQL = "update shoppingcarts set BillNo=" + BillNo + " where CustomerName=@customerName and BillNo=123456789";
            SqlConnection dbConnection = new SqlConnection(m_ConnectionString);
            SqlCommand dbCommand = new SqlCommand(strSQL, dbConnection);
            dbCommand.Parameters.AddWithValue("@customerName", CustomerName ?? "");
            dbCommand.Connection.Open();
            try { dbCommand.ExecuteNonQuery(); }
            finally { dbCommand.Connection.Close(); }
        }
    }
}
