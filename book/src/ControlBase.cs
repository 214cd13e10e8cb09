namespace book
{
    using System.Web;
    using System.Web.UI;

    // This STANDARD USER CONTROL is used as a base class for user 
    // controls in the site.
    public class ControlBase : UserControl
    {
       public string getConnStr()
       {
          string connectionString = System.Configuration.ConfigurationSettings.AppSettings["connectionString"];
          return connectionString;
       }
    }
}
