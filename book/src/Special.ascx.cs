/*
 * Shows one featured product. The product code is read from the application-state key "hotbook",
 * which bookadd's AmountOk_Click sets, and looked up through productsdb. When that key is missing
 * or empty, an empty code is looked up instead. The first returned row fills the labels, the image
 * and the order link. If no row comes back, the whole control is hidden.
 */
namespace book
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	public abstract class Special : ControlBase
	{
		protected System.Web.UI.WebControls.Label ProductName;
		protected System.Web.UI.WebControls.Label ProductDescription;
		protected System.Web.UI.WebControls.Label ProductCode;
		protected System.Web.UI.WebControls.Label UnitPrice;
		protected System.Web.UI.HtmlControls.HtmlImage ProductImageURL;
		protected System.Web.UI.HtmlControls.HtmlImage sale;
		protected System.Web.UI.HtmlControls.HtmlAnchor OrderAnchor;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//productsdb 的实例
			productsdb productsdb = new productsdb(getConnStr());
			string productcode="";
			
			//应用程序的状态中应该保存有 productcode
			if(Application["hotbook"]!=null && Application["hotbook"].ToString().Length>0) productcode=Application["hotbook"].ToString();
			
			DataSet ds = productsdb.GetProduct(productcode);
			// Returning here keeps the row-0 reads below from running on an empty table.
			if (ds.Tables[0].Rows.Count == 0) { Visible = false; return; }
			
			//上传图片的路径
			ProductImageURL.Src=Context.Request.ApplicationPath + "/images/"+ (string)ds.Tables[0].Rows[0]["ProductImageURL"];
			ProductName.Text=Server.HtmlEncode((string)ds.Tables[0].Rows[0]["ProductName"]);
			ProductDescription.Text=Server.HtmlEncode((string)ds.Tables[0].Rows[0]["ProductDescription"]);
			ProductCode.Text=Server.HtmlEncode((string)ds.Tables[0].Rows[0]["ProductCode"]);
			// {0:C} formats the price in the current culture's currency format.
			UnitPrice.Text=string.Format("{0:C}",ds.Tables[0].Rows[0]["UnitPrice"]);
			OrderAnchor.HRef=Request.ApplicationPath + "/ShoppingCart.aspx?ProductCode="+ (string)ds.Tables[0].Rows[0]["ProductCode"];
			
			//如果打折，则显示为“打折”的样式
			if((int)ds.Tables[0].Rows[0]["OnSale"] ==0)
						sale.Visible = false; 
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
