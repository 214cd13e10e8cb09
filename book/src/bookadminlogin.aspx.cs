/*
 * Checks admin credentials against the studyuser table. On a match it sets the session flag
 * booksuper, which bookadmin requires, and redirects there.
 */
namespace book {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	/// <summary>
	///		bookadminlogin 的摘要说明。
	/// </summary>
	public class bookadminlogin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox UserName;
		protected System.Web.UI.WebControls.TextBox Password;
		protected System.Web.UI.WebControls.Button btnLogin;
		protected System.Web.UI.HtmlControls.HtmlGenericControl loginerr;

		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			string connectionString=System.Configuration.ConfigurationSettings.AppSettings["connectionString"];
			SqlConnection connection = new SqlConnection(connectionString);
			// The trimmed user name and password go in as parameters and are matched against
			// username and userpwd.
			string selectSql="select rank from studyuser where username=@username and userpwd=@userpwd";
			SqlCommand myCommand = new SqlCommand(selectSql,connection);
			myCommand.Parameters.Add("@username",SqlDbType.NVarChar).Value=UserName.Text.Trim();
			myCommand.Parameters.Add("@userpwd",SqlDbType.NVarChar).Value=Password.Text.Trim();
			
			try
			{
				
				connection.Open();
				
				SqlDataReader read=myCommand.ExecuteReader();
				if(read.Read())
				{
					// GetInt32 expects rank to be an int column. Rank 0 or 2 sets booksuper to
					// true and rank 1 sets it to false. Any other rank leaves the session value
					// unchanged but still redirects.
					int super=read.GetInt32(0);
					if(super ==0 )
						Session["booksuper"]=true;
					else if(super ==1)
						Session["booksuper"]=false;
					else if(super==2)
						Session["booksuper"]=true;
					// Closed before the redirect; the later Close in finally does nothing on a
					// closed connection.
					connection.Close();
					Response.Redirect("bookadmin.aspx",true);
				}
				else
					loginerr.InnerHtml="<font color='#660000' size=2>登录失败，请重试</font>";				
			}
			catch{loginerr.InnerHtml="<font color='#660000' size=2>登录失败，请重试</font>";}
			finally{connection.Close();}

		}
	}
}
