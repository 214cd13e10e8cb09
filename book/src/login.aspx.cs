/*
 * Signs in customers. On success it moves any anonymous cart into the account, sets the forms
 * authentication cookie and redirects to the return URL; otherwise it shows a failure message.
 * Page_Load keeps a ReturnUrl from the query string and passes it on to the registration link.
 */
namespace book
{
	using System;
	using System.Web;
	using System.Data.OleDb;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for login.
	/// </summary>
	public class login : PageBase
	{
		protected System.Web.UI.WebControls.TextBox UserName;
		protected System.Web.UI.WebControls.TextBox Password;
		protected System.Web.UI.WebControls.CheckBox Persist;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.HyperLink RegisterUser;
		protected System.Web.UI.HtmlControls.HtmlInputHidden ReturnUrl;
		protected System.Web.UI.WebControls.Label Message;

		#region 页面装载处理
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.QueryString["ReturnUrl"] != null)
			{
				ReturnUrl.Value = Request.QueryString["ReturnUrl"];
				// Passes the same ReturnUrl to Register.aspx, so registering from here can return
				// to the same page.
				RegisterUser.NavigateUrl = "Register.aspx?ReturnUrl=" + ReturnUrl.Value;
			}

        }
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 按钮的事件处理
		private void Button1_Click(object sender, System.EventArgs e)
		{
			
			usersdb mudb = new usersdb(getConnStr());
			cartdb cardb = new cartdb(getConnStr());
			if (mudb.ValidateLogin(UserName.Text, Password.Text)) 
			{
				// Cart lines stored under the anonymous Guid are moved to the user name, so the
				// cart survives signing in.
				if (Session["AnonUID"] != null)
					cardb.MigrateShoppingCartItems(Session["AnonUID"].ToString(), UserName.Text);
				Session.Timeout=30;
				System.Web.Security.FormsAuthentication.SetAuthCookie(UserName.Text, Persist.Checked);
				// GetRedirectUrl gives the request's ReturnUrl or the configured default page; the
				// result goes through PageBase's LocalUrl before the redirect.
				Response.Redirect(LocalUrl(System.Web.Security.FormsAuthentication.GetRedirectUrl(UserName.Text, Persist.Checked)));
			}
			else
			{
				//登录失败
				Message.Text = "登录失败，请重试！";
			} 
		}
	#endregion
	}
}
