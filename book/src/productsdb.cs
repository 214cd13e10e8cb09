/*
 * Reads the Products table. One query finds a single product by code, one lists the products of a
 * type, and one lists the distinct product types. Each query opens its own SqlConnection, fills a
 * DataSet and returns it, with the data in Tables[0].
 */
namespace book
{
    using System.Security.Principal;
    using System.Web;
    using System.Data;
    using System.Data.SqlClient;

    // This library contains the data acess classes for the
    // catalog site.

    public class productsdb {
        /// <summary>
        /// Connection string used for every SqlConnection this class creates.
        /// </summary>
        string m_ConnectionString;
        public productsdb(string dsn) {
            m_ConnectionString = dsn; 
        }     

        // Return an Items DataSet 
        // with the supplied identifier
        public DataSet GetProduct(string productCode) {
            // Get items
            SqlConnection myConnection = 
              new SqlConnection(m_ConnectionString);
            // An unknown code returns a table with zero rows. cartdb.AddShoppingCartItem reads
            // Rows[0] of this result directly.
            SqlDataAdapter myCommand = new SqlDataAdapter(
               "SELECT * FROM Products WHERE ProductCode="+
                 "@productCode", myConnection);
            myCommand.SelectCommand.Parameters.AddWithValue("@productCode", productCode ?? "");

            DataSet myDataSet = new DataSet();
            // Fill opens the closed connection and closes it again when it is done.
            myCommand.Fill(myDataSet, "products");   
            return myDataSet;
        }

        public DataSet GetProducts(string category) {
            // Get items
            SqlConnection myConnection = 
              new SqlConnection(m_ConnectionString);
            // Matches products whose ProductType equals the given category, so the category values
            // come from GetProductCategories.
            SqlDataAdapter myCommand = new SqlDataAdapter(
             "SELECT * FROM Products WHERE ProductType=@category", 
                 myConnection);
            myCommand.SelectCommand.Parameters.AddWithValue("@category", category ?? "");

            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet, "products");   
            return myDataSet;
        }

        public DataSet GetProductCategories() {
            // Get items
            SqlConnection myConnection = new SqlConnection(m_ConnectionString);
            // DISTINCT returns each ProductType once. The category user controls bind this
            // single-column table to their list.
            SqlDataAdapter myCommand = new SqlDataAdapter(
               "SELECT Distinct ProductType FROM Products", 
                 myConnection);

            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet, "products");   
            return myDataSet;
        }
    }


}
