/*
 * Renders the header's sign-in/sign-out link. Page_Load sets the link text from the request
 * identity's name, HTML-encoded. A click while signed in resets that customer's shopping cart,
 * signs out of forms authentication and goes to the index page; otherwise the click goes to the
 * login page.
 */
namespace book.usercontrol
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	public abstract class header1 : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.LinkButton signInOutMsg;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 更新链接中显示内容：
			updateSignInOutMessage();
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.signInOutMsg.Click += new System.EventHandler(this.signInOutMsg_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void signInOutMsg_Click(object sender, System.EventArgs e)
		{
			if (this.Context.User.Identity.Name != "") {
				// 注销当前的信用购物车：
				cartdb shoppingCartDB = new cartdb(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
				shoppingCartDB.ResetShoppingCart(this.GetCustomerID());

				// 注销当前的用户：
				System.Web.Security.FormsAuthentication.SignOut();

				// 重定向以避免回发：  
				Response.Redirect("/book/index.aspx");
			}
			else {
				// 重定向以避免回发：  
				Response.Redirect("/book/login.aspx");
			}
		}

		/// <summary>
		/// Returns the signed-in name or, for an anonymous visitor, a GUID created once in
		/// Session["AnonUID"] and reused for the rest of that session.
		/// </summary>
		private string GetCustomerID()
		{
			if (this.Context.User.Identity.Name != "")
				return this.Context.User.Identity.Name;
			else {
				// 检索或设置匿名ID：
				if (Session["AnonUID"] == null) Session["AnonUID"] = Guid.NewGuid(); 
				return Session["AnonUID"].ToString();
			}
		}
	
		private void updateSignInOutMessage() 
		{
			// 如果已签名，将显示“注销(XXXX)”其中 XXXX = customer 名称
			// 如果未签名，将显示“登录/注册”
			if (this.Context.User.Identity.Name != "")
				signInOutMsg.Text = "退出 (" + Server.HtmlEncode(this.Context.User.Identity.Name) + ")";
			else
				signInOutMsg.Text = "登录 / 注册";
		}
	}
}
