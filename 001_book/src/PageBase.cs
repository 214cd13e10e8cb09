namespace book
{
    using System.Web;
    using System.Web.UI;

    // This STANDARD PAGE is used as a base class for pages in the site.
    public class PageBase : Page
    {
       public string getConnStr()
       {
          string connectionString = System.Configuration.ConfigurationSettings.AppSettings["connectionString"];
          return connectionString;
       }
    }
}
