namespace book
{
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Security;
    using System.Security.Principal;
    using System.Configuration;
    

    public class confirmed : System.Web.UI.Page
    {
    #region client area
        public string CoNo;
        public string BillNo;
        public string Amount;
        public string Date;
        protected System.Web.UI.WebControls.Button btnConfirm;
        protected System.Web.UI.HtmlControls.HtmlButton btnOut;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ordermess;
        public string BrachID="0023";
        public string address="";
        public string postalcode="";
        public string email="";
        public string phone="";
        public string remark="";

    private void Page_Load(object sender, System.EventArgs e)
    {
            if(!Page.IsPostBack && Request.Params.Count>0) 
            {
                if (Application["CoNo"]!=null) CoNo = Application["CoNo"].ToString();
                else CoNo="000000";
                BillNo = Request.Params["BillNo"];
                Amount = Request.Params["Amount"]+".00";
                Date = Request.Params["Date"];
                address = Request.Params["address"];
                postalcode = Request.Params["post"];
                phone = Request.Params["phone"];
                email = Request.Params["email"];
                remark = Request.Params["remark"];
            }
    }

    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        InitializeComponent();
        base.OnInit(e);
    }
        
    /// <summary>
    ///		Required method for Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {    
        this.btnOut.ServerClick += new System.EventHandler(this.btnOut_Click);
        this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion

    public void btnOut_Click(object sender, System.EventArgs e)
    {
            if (this.Context.User.Identity.Name!="") 
            {
                ordersdb order = new ordersdb(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
                order.UpdateOrderForCustomer(GetCustomerID());
                FormsAuthentication.SignOut();
                Response.Redirect("/book/index.aspx");
            }
            else
            {
                Response.Redirect("/book/login.aspx");
            }
    }

        // This function returns the user name
        private string GetCustomerID()
        {
            // In the following cases the user is treated as an anoymous user...
            // 1. User not authenticated
            // 2. User authenticated with form authentication (predefined users have passwords)
            // 3. User authenticated with form authentication, signed in on earlier days (cookie present), their session cookie may have expired.
            if (User.Identity.Name != "") return this.Context.User.Identity.Name;
            if (Session["AnonUID"] == null) Session["AnonUID"] = Guid.NewGuid();
            return Session["AnonUID"].ToString();
        }
    #endregion
    }
}
