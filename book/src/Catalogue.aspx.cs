/*
 * Lists the products of one type. On first load it reads the ProductType request parameter, shows
 * a matching header image and binds the rows from productsdb.GetProducts to the DataList. As each
 * row binds, DataList_ItemBound puts that product's code on the row's order button.
 * OrderButton_Command later reads the code back and redirects to the shopping cart with it in the
 * query string.
 */
namespace book
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for Catalogue.
	/// </summary>
	public class Catalogue : PageBase
	{
		protected System.Web.UI.WebControls.DataList MyList;
		protected System.Web.UI.HtmlControls.HtmlImage CatalogueSectionImage;

		#region 页面装载处理
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request; a postback, such as a click on an order
			// button, skips this block.
			if (!IsPostBack)
			{
				//从查询字符集的productType参数中获得产品种类
				string prdtType = Request.Params["ProductType"] ?? "";
							
				//把CatalogueSectionImage置换为相应的pdtype图片
				//Images subdirectory
				CatalogueSectionImage.Src = "images/hd_" + prdtType + ".gif";
				
				productsdb pdb = new productsdb(getConnStr());
				
				//用产品信息填充DataList控制器
				MyList.DataSource = pdb.GetProducts(prdtType);
				MyList.DataBind();
			}

		}
		#endregion

		#region
		public void DataList_ItemBound(Object sender, System.Web.UI.WebControls.DataListItemEventArgs e) 
		{
			//每行数据绑定到DataRow
			DataRowView rowView = (DataRowView) e.Item.DataItem;
			DataRow row = rowView.Row;
			
			//把图像按钮中的CommandArgument属性设置为产品码
			//当图像按钮被按下时，这段代码能让shoppingcart.aspx页判断哪个产品被按下，
			//从Request.Params中获得图像按钮的率命令变量
			ImageButton orderBtn = (ImageButton) e.Item.FindControl("OrderButton");
			// OrderButton_Command receives this value as e.CommandArgument, so each button knows
			// which product it orders.
			orderBtn.CommandArgument = row["ProductCode"].ToString();
			orderBtn.AlternateText = "点击购买r " + row["ProductName"];
		} 
		#endregion

		#region 按购物车按钮的事件处理
		public void OrderButton_Command(Object sender, System.Web.UI.WebControls.CommandEventArgs e) 
		{
			// Only commands named "Order" redirect; any other command name is ignored.
			if (e.CommandName == "Order") 
			{				
				//从ProductCode属性中获得产品码
				//从产品目录列表得到项目信息
				string selected = e.CommandArgument.ToString();
				
				//产品目录页重定向到shoppingcart.aspx，定位查询字符串中的产品码
				//shoppingcart.aspx页需要知道已选中了哪个产品

				Response.Redirect("ShoppingCart.aspx?ProductCode="+ selected);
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
