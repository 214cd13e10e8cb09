namespace book
{
	using System;
	using System.Web;
	using System.Data.OleDb;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for Register.
	/// </summary>
	public class Register : PageBase
	{
		protected System.Web.UI.WebControls.TextBox emailAddr;
		protected System.Web.UI.WebControls.TextBox Password;
		protected System.Web.UI.WebControls.TextBox ConfirmPassword;
		protected System.Web.UI.WebControls.CheckBox Persist;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label Message;
		protected System.Web.UI.HtmlControls.HtmlInputHidden ReturnUrl;
		
		#region 页面装载处理
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.QueryString["ReturnUrl"] != null)
				ReturnUrl.Value = Request.QueryString["ReturnUrl"];

		}
		#endregion 
		
		#region 按钮事件处理
		public void RegisterBtn_Click(Object sender, System.EventArgs e)
		{
			bool persistValue;
			usersdb mydb = new usersdb(getConnStr());
			cartdb mydb1 = new cartdb(getConnStr());
			if (mydb.UserExists(emailAddr.Text))
			{
				emailAddr.Text = "";
				Message.Text = "此帐户已经存在！！";

			}
			else if (Password.Text != ConfirmPassword.Text)
			{
				// Error due to password mismatch
				Message.Text = "密码不匹配！！";
			}
			else
			{
				// Create new user account
				mydb.AddNewUser(emailAddr.Text, Password.Text);
				
				// Log user in
				persistValue = false;
				if (Persist.Checked == true)
				{
					persistValue = true;
				}
				System.Web.Security.FormsAuthentication.SetAuthCookie(emailAddr.Text, persistValue);
				
				// Migrate any existing shopping cart items to the 
				// newly created account via the ShoppingCart dB class
				if ( Session["AnonUID"] != null )
				{
					mydb1.MigrateShoppingCartItems(Session["AnonUID"].ToString(), emailAddr.Text);
				}

				// Redirect to return url (if any)
				Response.Redirect(LocalUrl(ReturnUrl.Value));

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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
