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

       // The return URL where it stays on this site, else the home page
       public string LocalUrl(string url)
       {
          if (System.Uri.IsWellFormedUriString(url, System.UriKind.Relative) && !url.StartsWith("//")) return url;
          return "/book/index.aspx";
       }
    }
}
