/*
 * Shows one product picked by ProductCode in the query string. It binds productsdb.GetProduct's
 * result to a DataList and puts the product name in the section title. As each item is created,
 * its on-sale marker is hidden when OnSale is 0.
 */
namespace book
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for details.
	/// </summary>
	public class details : PageBase
	{
		protected System.Web.UI.WebControls.DataList MyList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl SectionTitle;

		#region 页面装载处理
		private void Page_Load(object sender, System.EventArgs e)
		{
			DataSet ds;

			productsdb pdb = new productsdb(getConnStr());
			// A missing code is passed as an empty string rather than null.
			ds = pdb.GetProduct(Request.QueryString["ProductCode"] ?? "");

			//用产品信息填充DataList控制器
			MyList.DataSource = ds;
			MyList.DataBind();
			// The title is set only when the first table has a row; an unknown code leaves the
			// list empty and the title as it was.
			if (ds.Tables[0].Rows.Count > 0)
				SectionTitle.InnerHtml = "<font color=#660000 size=3>《" + (string) ds.Tables[0].Rows[0]["ProductName"] + "》</font> ";
		}
		#endregion 

		#region 数据项创建处理
		public void DataList_ItemCreated(Object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			//产品不在出售时，隐藏“ON SALE”标志
			
			//Retrieve the Row
			DataRowView dv = (DataRowView) e.Item.DataItem;
			DataRow row = dv.Row;
			// The cast assumes OnSale is stored as an int; any non-zero value leaves the
			// "saleItem" marker visible.
			if ((int) row["OnSale"] == 0) 
			{
				e.Item.FindControl("saleItem").Visible = false;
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
