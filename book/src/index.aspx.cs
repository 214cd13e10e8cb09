/*
 * Start page. When called with Abandon=1 it clears the visitor's cart, abandons the session and
 * signs out; otherwise its code does nothing.
 */
namespace book
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
using System.Data.OleDb;
	/// <summary>
	/// Summary description for _Default.
	/// </summary>
	public class index : System.Web.UI.Page
	{
		#region 页面装载处理
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Request.Params["Abandon"] == "1") 
			{
				cartdb mydb = new cartdb(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
				// GetCustomerID runs before Session.Abandon because an anonymous cart is keyed by
				// the session's AnonUID, which the abandon discards.
				mydb.ResetShoppingCart(GetCustomerID());
				Session.Abandon();
				System.Web.Security.FormsAuthentication.SignOut();
			}
		}
	

		private string GetCustomerID() 
		{
			//如果客户经过身份验证，就以登录名的方式返回customer ID
			if (this.Context.User.Identity.Name != "") 
			{
				return this.Context.User.Identity.Name;
			}
			else {
				//对非注册客户返回一个Guid值
				if (Session["AnonUID"] == null) 
				{
					//如果Session中没有存储Guid值，则创建一个
					Session["AnonUID"] = System.Guid.NewGuid();
                }
				return Session["AnonUID"].ToString();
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
