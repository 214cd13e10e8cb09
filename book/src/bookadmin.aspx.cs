/*
 * Admin back office for orders. Every request needs the session flag booksuper, which the admin
 * login sets; without it the page redirects to that login. Five panels hold the full order list,
 * unpaid orders, paid-but-unsent orders, a CoNo setting and one order's detail. Handlers show one
 * panel by toggling Visible. The three lists are read from the orders table by their isPayment and
 * isSend flags. Marking rows paid or sent updates those flags and rebinds all three lists, so an
 * order moves from the unpaid list to the send list and then out of both.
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
	///		bookadmin 的摘要说明。
	/// </summary>
	public class bookadmin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton lbLogOut;
		protected System.Web.UI.WebControls.LinkButton lbOrder;
		protected System.Web.UI.WebControls.LinkButton lbCategory;
		protected System.Web.UI.WebControls.LinkButton lbCoNo;
		protected System.Web.UI.WebControls.LinkButton lbSend;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		/// <summary>
		/// orderinfo, orderAdmin, sendAdmin, CoNoAdmin and orderdetail are the panels the handlers
		/// switch between; orderdetail appears only when a detail command finds an order row.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl orderinfo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl orderAdmin;
		protected System.Web.UI.HtmlControls.HtmlGenericControl sendAdmin;
		protected System.Web.UI.WebControls.TextBox txtBillNo;
		protected System.Web.UI.WebControls.TextBox txtOrdered;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.TextBox txtTotalValue;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtpostalcode;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.HtmlControls.HtmlGenericControl orderdetail;
		protected System.Web.UI.WebControls.DataGrid Datagrid_orderinfo;
		protected System.Web.UI.WebControls.Repeater RepeaterOrder;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Button btnSubmit_OrderAdmin;
		protected System.Web.UI.WebControls.Repeater RepeaterSend;
		protected System.Web.UI.WebControls.Button btnSubmit_SendAdmin;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button btnSubmint_CoNo;
		protected System.Web.UI.WebControls.Button AmountNo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl amountmess;
		protected System.Web.UI.HtmlControls.HtmlGenericControl CoNoAdmin;
		protected System.Web.UI.HtmlControls.HtmlGenericControl toolbar;
		protected System.Web.UI.WebControls.TextBox txtCoNo_Old;
		protected System.Web.UI.WebControls.TextBox txtCoNo_Now;
		protected System.Web.UI.WebControls.DataGrid Datagrid_ShoppingCart;
		/// <summary>
		/// Holds the orders id of the row picked by a detail command; as a plain field it lasts
		/// only for the current request.
		/// </summary>
		private int keyValue;

		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			//页面载入时要求，要求会话中的登录相关信息为on,是否为管理员，不是就
			//返回登录页面
			if(!(Boolean)Session["booksuper"])   Response.Redirect("bookadminlogin.aspx",true);
			// Lists are bound only on first load; handlers that change data rebind them on
			// postback.
			if(!Page.IsPostBack)
			{
				BindDatagrid_orderinfo();
				BindDatagrid_RepeaterOrder();
				BindDatagrid_RepeaterSend();
				
				// Starting view: only the full order list.
				orderinfo.Visible=true;
				orderAdmin.Visible=false;
				sendAdmin.Visible=false;
				CoNoAdmin.Visible=false;
				orderdetail.Visible=false;
			}
		}
		#endregion 
		private void BindDatagrid_orderinfo()
		{
			// Every order, shown in a grid whose paging is handled by Datagrid_orderinfo_page.
			string strs="select * from orders ";
			
			SqlConnection cons=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
			SqlDataAdapter myCommands=new SqlDataAdapter(strs,cons);
			DataSet datasets= new DataSet();
			// Fill opens and closes the connection itself when it is closed, so no explicit Open
			// is needed.
			myCommands.Fill(datasets);
			Datagrid_orderinfo.DataSource=datasets;
			Datagrid_orderinfo.DataBind();
		}
		private void BindDatagrid_RepeaterOrder()
		{
			// isPayment=0 picks unpaid orders, listed with checkboxes in RepeaterOrder.
			string strs="select * from orders where isPayment=0  ";
			
			SqlConnection cons=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
			SqlDataAdapter myCommands=new SqlDataAdapter(strs,cons);
			DataSet datasets= new DataSet();
			myCommands.Fill(datasets);
			RepeaterOrder.DataSource=datasets;
			RepeaterOrder.DataBind();
		}
		private void BindDatagrid_ShoppingCart(int BillNo,string CustomerName)
		{
			// Parameters bind the bill number and customer so only that order's cart lines are
			// shown.
			string strs="select * from ShoppingCarts where BillNo=@BillNo and CustomerName=@CustomerName";
			
			SqlConnection cons=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
			SqlDataAdapter myCommands=new SqlDataAdapter(strs,cons);
			myCommands.SelectCommand.Parameters.Add("@BillNo",SqlDbType.Int).Value=BillNo;
			myCommands.SelectCommand.Parameters.Add("@CustomerName",SqlDbType.NVarChar).Value=CustomerName;
			DataSet datasets= new DataSet();
			myCommands.Fill(datasets);
			Datagrid_ShoppingCart.DataSource=datasets;
			Datagrid_ShoppingCart.DataBind();

		}
		private void BindDatagrid_RepeaterSend()
		{
			// Orders paid (isPayment=1) but not yet sent (isSend=0).
			string strs="select * from orders where isPayment=1 and isSend=0 ";
			
			SqlConnection cons=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
			SqlDataAdapter myCommands=new SqlDataAdapter(strs,cons);
			DataSet datasets= new DataSet();
			myCommands.Fill(datasets);
			RepeaterSend.DataSource=datasets;
			RepeaterSend.DataBind();
		}
		public void Datagrid_orderinfo_page(Object sender,DataGridPageChangedEventArgs e)
		{
			// Leaves edit mode, moves to the requested page and rebinds, since the grid needs its
			// data again to render the new page.
			Datagrid_orderinfo.EditItemIndex=-1;
			Datagrid_orderinfo.CurrentPageIndex=e.NewPageIndex;
			BindDatagrid_orderinfo();
		}
		public void Datagrid_orderinfo_ItemCommand(Object sender,DataGridCommandEventArgs e)
		{
			if(e.CommandName=="detail")
			{
				Datagrid_orderinfo.SelectedIndex=e.Item.ItemIndex;
				if(Datagrid_orderinfo.SelectedIndex!=-1)
				{
					// DataKeys holds each row's key on the current page; the cast assumes the key
					// is an integer id.
					keyValue=(int)Datagrid_orderinfo.DataKeys[Datagrid_orderinfo.SelectedIndex];
					int no=0;
					string customerName="";


					// The column order here fixes the GetValue indexes below: 0 is BillNo, 8 is
					// CustomerName.
					string str_getdetail="select BillNo,Ordered,TotalValue,email,phone,address,postalcode,remark,CustomerName from orders where id="+keyValue;
					
					SqlConnection con=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
					SqlCommand detailCommand=new SqlCommand(str_getdetail,con);
					try
					{
						con.Open();
						SqlDataReader result=detailCommand.ExecuteReader();
						if(result.Read())
						{
							orderdetail.Visible=true;
							txtBillNo.Text=result.GetValue(0).ToString();
							// BillNo is parsed again as an int for the cart query; a non-numeric
							// value throws into the catch below, and the cart grid stays unbound.
							no=int.Parse(result.GetValue(0).ToString());
							txtOrdered.Text=result.GetValue(1).ToString();
							txtTotalValue.Text=result.GetValue(2).ToString();
							txtEmail.Text=result.GetValue(3).ToString();
							txtPhone.Text=result.GetValue(4).ToString();
							txtAddress.Text=result.GetValue(5).ToString();
							txtpostalcode.Text=result.GetValue(6).ToString();
							txtRemark.Text=result.GetValue(7).ToString();

							// GetString throws if CustomerName is null in that row, which also
							// skips the cart binding.
							customerName=result.GetString(8);

						}
						// The connection is closed before BindDatagrid_ShoppingCart runs its own
						// query. If no order row was read, the cart is still bound with bill 0 and
						// an empty name.
						con.Close();
						BindDatagrid_ShoppingCart(no,customerName);
					}
					catch{}
					finally{con.Close();}

				}
				else
					Response.Write("<script language=javascript>alert('请先选择要转为正式学员的编号！')</script>");


			}



		}	 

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
			this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
			this.lbOrder.Click += new System.EventHandler(this.lbOrder_Click);
			this.lbSend.Click += new System.EventHandler(this.lbSend_Click);
			this.lbCategory.Click += new System.EventHandler(this.lbCategory_Click);
			this.lbCoNo.Click += new System.EventHandler(this.lbCoNo_Click);
			this.lbLogOut.Click += new System.EventHandler(this.lbLogOut_Click);
			this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
			this.btnSubmit_OrderAdmin.Click += new System.EventHandler(this.btnSubmit_OrderAdmin_Click);
			this.Button4.Click += new System.EventHandler(this.Button4_Click);
			this.btnSubmit_SendAdmin.Click += new System.EventHandler(this.btnSubmit_SendAdmin_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.btnSubmint_CoNo.Click += new System.EventHandler(this.btnSubmint_CoNo_Click);
			this.AmountNo.Click += new System.EventHandler(this.AmountNo_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Button4, Button2, lbRefresh, btnReturn and AmountNo all return to the starting view,
		/// with only the full order list showing.
		/// </summary>
		private void Button4_Click(object sender, System.EventArgs e)
		{
			orderinfo.Visible=true;
			orderAdmin.Visible=false;
			sendAdmin.Visible=false;
			CoNoAdmin.Visible=false;
			orderdetail.Visible=false;
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			orderinfo.Visible=true;
			orderAdmin.Visible=false;
			sendAdmin.Visible=false;
			CoNoAdmin.Visible=false;
			orderdetail.Visible=false;
		}

		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
			orderinfo.Visible=true;
			orderAdmin.Visible=false;
			sendAdmin.Visible=false;
			CoNoAdmin.Visible=false;
			orderdetail.Visible=false;
		}

		private void lbLogOut_Click(object sender, System.EventArgs e)
		{
			// Clearing the flag makes the next Page_Load redirect to the admin login; the session
			// itself stays open.
			Session["booksuper"]=false;
			Response.Redirect("index.aspx",true);
		}

		private void lbCategory_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("bookadd.aspx");
		}

		private void lbCoNo_Click(object sender, System.EventArgs e)
		{
			orderinfo.Visible=false;
			orderAdmin.Visible=false;
			sendAdmin.Visible=false;
			CoNoAdmin.Visible=true;
			orderdetail.Visible=false;
			// CoNo lives in Application state, so every session sees the same value and it is lost
			// when the application restarts.
			if(Application["CoNo"]!=null)
				txtCoNo_Old.Text = Application["CoNo"].ToString();
		}

		private void lbSend_Click(object sender, System.EventArgs e)
		{
			orderinfo.Visible=false;
			orderAdmin.Visible=false;
			sendAdmin.Visible=true;
			CoNoAdmin.Visible=false;
			orderdetail.Visible=false;

		}

		private void lbOrder_Click(object sender, System.EventArgs e)
		{
			orderinfo.Visible=false;
			orderAdmin.Visible=true;
			sendAdmin.Visible=false;
			CoNoAdmin.Visible=false;
			orderdetail.Visible=false;
		}
		private void btnReturn_Click(object sender, System.EventArgs e)
		{
			orderinfo.Visible=true;
			orderAdmin.Visible=false;
			sendAdmin.Visible=false;
			CoNoAdmin.Visible=false;
			orderdetail.Visible=false;
		}

		private void AmountNo_Click(object sender, System.EventArgs e)
		{
			orderinfo.Visible=true;
			orderAdmin.Visible=false;
			sendAdmin.Visible=false;
			CoNoAdmin.Visible=false;
			orderdetail.Visible=false;
		}

		private void btnSubmint_CoNo_Click(object sender, System.EventArgs e)
		{
			// Only non-empty input replaces the stored value; an empty box leaves
			// Application["CoNo"] as it was.
			if(txtCoNo_Now.Text!=null && txtCoNo_Now.Text.Length>0)
			{
				Application["CoNo"]= txtCoNo_Now.Text;
				txtCoNo_Old.Text = txtCoNo_Now.Text;
				txtCoNo_Now.Text ="";
				amountmess.InnerHtml="修改成功！";
			}
			else
				amountmess.InnerHtml="您没有做任何修改";
		}
		private void btnSubmit_OrderAdmin_Click(object sender, System.EventArgs e)
		{
			// One connection object serves every checked row and is opened and closed around each
			// update.
			SqlConnection connection = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);

			for(int i=0; i<RepeaterOrder.Items.Count; i++)
			{
				// Each repeater row must hold a checkbox "select1" and a hidden input "id" with
				// the order's id, matching the markup.
				CheckBox checkBox = (CheckBox)RepeaterOrder.Items[i].FindControl("select1");
				if(checkBox.Checked)
				{
					//修改数据库
					try
					{
						HtmlInputHidden id = (HtmlInputHidden)RepeaterOrder.Items[i].FindControl("id");
						// If parsing or the update fails for one row, the catch drops only that
						// row and the loop goes on.
						string updateSql = "update orders set isPayment=1 where id="+int.Parse(id.Value);

						SqlCommand myCommand = new SqlCommand(updateSql,connection);			
						connection.Open();
						try { myCommand.ExecuteNonQuery(); }
						finally { connection.Close(); }
					}
					catch{}
				}
			}
			// Rebinding all three lists moves the newly paid orders from RepeaterOrder into
			// RepeaterSend.
			BindDatagrid_orderinfo();
			BindDatagrid_RepeaterOrder();
			BindDatagrid_RepeaterSend();
		}
		private void btnSubmit_SendAdmin_Click(object sender, System.EventArgs e)
		{
			SqlConnection connection = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);

			for(int i=0; i<RepeaterSend.Items.Count; i++)
			{
				// Same pass as the payment one, but it uses "select2" and "Hidden1" and sets
				// isSend=1.
				CheckBox checkBox = (CheckBox)RepeaterSend.Items[i].FindControl("select2");
				if(checkBox.Checked)
				{
					//修改数据库
					try
					{
						HtmlInputHidden id = (HtmlInputHidden)RepeaterSend.Items[i].FindControl("Hidden1");
						string updateSql = "update orders set isSend=1 where id="+int.Parse(id.Value);

						SqlCommand myCommand = new SqlCommand(updateSql,connection);			
						connection.Open();
						try { myCommand.ExecuteNonQuery(); }
						finally { connection.Close(); }
					}
					catch{}
				}
			}
			// Orders just marked sent drop out of RepeaterSend on this rebind.
			BindDatagrid_orderinfo();
			BindDatagrid_RepeaterOrder();
			BindDatagrid_RepeaterSend();
		}
	}
}
