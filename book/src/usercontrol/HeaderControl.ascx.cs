namespace book.usercontrol {
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Security;
    using System.Security.Principal;
    using System.Configuration;

    public abstract class header : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.LinkButton signInOutMsg;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Update the message based on current status
            updateSignInOutMessage();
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
            this.signInOutMsg.Click += new System.EventHandler(this.signInOutMsg_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

        private void signInOutMsg_Click(object sender, System.EventArgs e)
        {
            if (this.Context.User.Identity.Name!="") 
            {
                ordersdb order = new ordersdb(ConfigurationSettings.AppSettings["connectionString"]);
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
            if (this.Context.User.Identity.Name != "") return this.Context.User.Identity.Name;
            if (Session["AnonUID"] == null) Session["AnonUID"] = Guid.NewGuid();
            return Session["AnonUID"].ToString();
        }

        private void updateSignInOutMessage() {
            if (this.Context.User.Identity.Name!="") 
             signInOutMsg.Text = "退出" + " (" + this.Context.User.Identity.Name + ")";
            else signInOutMsg.Text = "登录 / 注册";
        }

    }
}
