/*
 * Administrator page for the book catalogue, usable only while Session["booksuper"] is true. Four
 * panels share the page, and each panel-switching handler makes exactly one of them visible. The
 * panels cover adding a product with an optional gif/jpg image, listing and deleting the products
 * of the category chosen in ddlcataselect, editing the Categories table in a DataGrid, and setting
 * the featured product code that the Special control reads from Application["hotbook"].
 * BindddlCate refills both category dropdowns and the category grid from one query after every
 * category change.
 */
namespace book
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	
	public class bookadd : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton lbCategory;
		protected System.Web.UI.WebControls.LinkButton lbLogOut;
		protected System.Web.UI.HtmlControls.HtmlGenericControl booksadd;
		protected System.Web.UI.HtmlControls.HtmlGenericControl cataAdmin;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		protected System.Web.UI.WebControls.TextBox txtCataAdd;
		protected System.Web.UI.WebControls.Button btnCataAdd;
		protected System.Web.UI.WebControls.TextBox txtProductCode;
		protected System.Web.UI.WebControls.DropDownList ddlCata;
		protected System.Web.UI.WebControls.TextBox txtProductIntroductionDate;
		protected System.Web.UI.WebControls.TextBox txtProductName;
		protected System.Web.UI.WebControls.TextBox txtProductDescription;
		protected System.Web.UI.WebControls.TextBox txtProductSize;
		protected System.Web.UI.WebControls.TextBox txtUnitPrice;
		protected System.Web.UI.WebControls.DropDownList ddlOnSale;
		protected System.Web.UI.WebControls.Button btnBookAdd;
		protected System.Web.UI.HtmlControls.HtmlTable Table1;

		//全局变量，标识当前正在编辑的表
		private bool isEditing = false;
		protected System.Web.UI.WebControls.DataGrid Datagrid_oldbookAdmin;
		protected System.Web.UI.HtmlControls.HtmlGenericControl oldbookAdmin;
		protected System.Web.UI.WebControls.DropDownList ddlcataselect;
		protected System.Web.UI.WebControls.LinkButton lboldbook;
		protected System.Web.UI.WebControls.DataGrid DetaGrid_bookcate;
		protected System.Web.UI.HtmlControls.HtmlInputFile newsimage;
		protected System.Web.UI.HtmlControls.HtmlGenericControl wc;
		protected System.Web.UI.HtmlControls.HtmlGenericControl toolbar;
		protected System.Web.UI.HtmlControls.HtmlTextArea txtDetail;
		protected System.Web.UI.WebControls.LinkButton lbHotbook;
		protected System.Web.UI.WebControls.TextBox txtAmount_Old;
		protected System.Web.UI.WebControls.TextBox txtAmount_Now;
		protected System.Web.UI.WebControls.Button AmountOk;
		protected System.Web.UI.WebControls.Button AmountNo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl hotbook;
		protected System.Web.UI.HtmlControls.HtmlGenericControl amountmess;

		/// <summary>
		/// Load runs before the button and grid events, so this redirect with endResponse true also
		/// keeps every handler below from running for a session without the flag.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断是否为超级管理员
			if (Session["booksuper"] == null || !(bool) Session["booksuper"] ) 
				Response.Redirect("bookadminlogin.aspx",true);

			//如果是初次加载
			if (!this.Page.IsPostBack)
			{
				// This must come before BindDatagrid_oldbookAdmin, whose query uses
				// ddlcataselect's selected value; on first load that value is the first category.
				BindddlCate();
				BindDatagrid_oldbookAdmin();

				//默认显示的页面
				booksadd.Visible=true;
				oldbookAdmin.Visible=false;
				cataAdmin.Visible=false;
				hotbook.Visible=false;
			}
		}
		/// <summary>
		/// Both dropdowns use ProductType as value as well as text, so a product records its
		/// category by name, not by id.
		/// </summary>
		private void BindddlCate()
		{
			string strsql="select ProductType,id from Categories ";
			SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
			SqlDataAdapter mycommand=new SqlDataAdapter(strsql,conn);
			DataSet ds=new DataSet();
			mycommand.Fill(ds,"Categories");
			ddlCata.DataSource = ds;
			ddlCata.DataTextField="ProductType";
			ddlCata.DataValueField="ProductType";
			ddlCata.DataBind();
			ddlcataselect.DataSource=ds;
			ddlcataselect.DataTextField="ProductType";
			ddlcataselect.DataValueField="ProductType";
			ddlcataselect.DataBind();
			DetaGrid_bookcate.DataSource=ds;
			DetaGrid_bookcate.DataBind();
		}
		private void BindDatagrid_oldbookAdmin()
		{
			string strsql="select * from Products where ProductType=@ProductType order by ProductIntroductionDate desc";
			SqlConnection conn=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
			SqlDataAdapter mycommand=new SqlDataAdapter(strsql,conn);
			mycommand.SelectCommand.Parameters.Add(new SqlParameter("@ProductType", ddlcataselect.SelectedValue));
			DataSet ds=new DataSet();
			mycommand.Fill(ds);
			Datagrid_oldbookAdmin.DataSource=ds;
			Datagrid_oldbookAdmin.DataBind();
		}

		/// <summary>
		/// Encodes first, so the &lt;br&gt; tags added next stay markup, then turns each carriage
		/// return into &lt;br&gt; and each remaining straight single quote into a typographic one.
		/// Example: "x&lt;y\r\nz" becomes "x&amp;lt;y&lt;br&gt;\nz", and the line feed stays.
		/// </summary>
		private string htmlencode(string str)
		{
			string str2=Server.HtmlEncode(str);
			str2=str2.Replace(	Convert.ToChar(13).ToString() , "<br>");
			return str2.Replace("'","’");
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
			this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
			this.lboldbook.Click += new System.EventHandler(this.lboldbook_Click);
			this.lbCategory.Click += new System.EventHandler(this.lbCategory_Click);
			this.lbHotbook.Click += new System.EventHandler(this.lbHotbook_Click);
			this.lbLogOut.Click += new System.EventHandler(this.lbLogOut_Click);
			this.btnBookAdd.Click += new System.EventHandler(this.btnBookAdd_Click);
			this.btnCataAdd.Click += new System.EventHandler(this.btnCataAdd_Click);
			this.ddlcataselect.SelectedIndexChanged += new System.EventHandler(this.ddlcataselect_SelectedIndexChanged);
			this.AmountOk.Click += new System.EventHandler(this.AmountOk_Click);
			this.AmountNo.Click += new System.EventHandler(this.AmountNo_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
			booksadd.Visible=true;
			oldbookAdmin.Visible=false;
			cataAdmin.Visible=false;
			hotbook.Visible=false;
		}

		private void lboldbook_Click(object sender, System.EventArgs e)
		{
			booksadd.Visible=false;
			oldbookAdmin.Visible=true;
			cataAdmin.Visible=false;
			hotbook.Visible=false;
		}

		private void lbCategory_Click(object sender, System.EventArgs e)
		{
			booksadd.Visible=false;
			oldbookAdmin.Visible=false;
			cataAdmin.Visible=true;
			hotbook.Visible=false;
		}

		private void lbLogOut_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("bookadmin.aspx",true);
		}

		/// <summary>
		/// Inserts a product only when both code and name are filled in. The image is optional:
		/// flag becomes 1, and the row gets an empty ProductImageURL, when no file was posted, the
		/// name is under 3 characters, the extension is not gif or jpg, or the size is 0 or above
		/// 600000 bytes.
		/// </summary>
		private void btnBookAdd_Click(object sender, System.EventArgs e)
		{
			//如果 ProductCode 和 ProduceName 不为空且长度大于0
			if (txtProductCode.Text!=null && txtProductCode.Text.Length>0 && 
				txtProductName.Text!=null && txtProductName.Text.Length>0) 
			{
				//标识是否上传文件成功，0为成功，1为失败
				int flag=0;
				//文件名
				string filename=" ";
				//显示在图片位置的图片名
				string filename1="";

				//判断图片文件
				if (newsimage.PostedFile == null)
					flag=1;
				else if (newsimage.PostedFile.FileName.Length<3)
					flag=1;
				else
				{
					// Only the last three characters are compared, case-insensitively, so
					// "cover.JPG" passes but "x.jpeg" does not.
					if (newsimage.PostedFile.FileName.Substring(newsimage.PostedFile.FileName.Length-3).ToLower() != "gif" 
						&& newsimage.PostedFile.FileName.Substring(newsimage.PostedFile.FileName.Length-3).ToLower() != "jpg") flag=1;
					if (newsimage.PostedFile.ContentLength == 0) flag=1;
					if (newsimage.PostedFile.ContentLength > 600000) flag=1;
				}

				if(flag==0)
				{
					//当前绝对路径
					string serverpath = Server.MapPath("images");
					//文件的本地名
					filename=System.DateTime.Now.ToString();
					// Colons, hyphens, spaces and slashes are stripped from the current time text,
					// and a random 0–999 is appended to separate uploads in the same second. The
					// original extension follows with its case kept; with random 42 and
					// "cover.JPG" the name ends in "42.JPG".
					filename=filename.Replace(":","");
					filename=filename.Replace("-","");
					filename=filename.Replace(" ","");
					filename=filename.Replace("/","");
					System.Random rd=new Random();
					filename=filename+rd.Next(1000);
					filename=filename+"."+newsimage.PostedFile.FileName.Substring(newsimage.PostedFile.FileName.Length-3);
				
					// filename1 is the bare name stored in ProductImageURL, which Special prefixes
					// with the application's /images/ path; filename becomes the full path for
					// SaveAs.
					filename1=filename;
					filename=serverpath+"/"+filename;
				
					//保存在服务器中
					try
					{
						newsimage.PostedFile.SaveAs(filename);
					}
					catch (Exception x)
					{
						// Response.Redirect ends the response, so a failed save stops the click
						// before any row is inserted.
						Response.Redirect("Error.aspx?error="+x.Message);
					}
				}

				//向 Product 列表中加入数据
				SqlConnection con;
				string sql;
	
				try
				{
					// A bad date, price or sale value makes its Parse call throw, and the catch
					// below sends the message to Error.aspx.
					con = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
					//避免下面发生错误
					if (ddlCata.SelectedIndex==-1) ddlCata.SelectedIndex=0;

					DateTime now=System.DateTime.Now;
					// An empty date box stores the current time; otherwise DateTime.Parse reads
					// the text in the server's culture.
					if (txtProductIntroductionDate.Text!=null && txtProductIntroductionDate.Text.Length>0)
						now=System.DateTime.Parse(txtProductIntroductionDate.Text);
					
					string colProductCode=txtProductCode.Text;
					string colProductType=ddlCata.SelectedItem.Value;
					DateTime colProductIntroductionDate=now;
					string colProductName=txtProductName.Text;
					string colProductDescription="";
					if (txtProductDescription.Text!=null)
						colProductDescription = txtProductDescription.Text;
					string colProductDetail="";
					// Only the detail area passes through htmlencode; description and size are
					// stored as typed, and an empty price stores 0.
					if(txtDetail.InnerHtml!=null)
					{
						colProductDetail = htmlencode(txtDetail.InnerHtml);
					}
					string colProductSize="";
					if (txtProductSize.Text!=null)
						colProductSize=txtProductSize.Text;
					string colProductImageURL=filename1;
					double colUnitPrice=0;
					if (txtUnitPrice.Text!=null && txtUnitPrice.Text.Length>0)
						colUnitPrice=double.Parse(txtUnitPrice.Text);
					// The sale choice must parse as an integer; Special hides its sale image when
					// the stored value is 0.
					int colOnSale=int.Parse(ddlOnSale.SelectedItem.Value);

					sql= "insert into Products " + 
						" ( ProductCode,ProductType,ProductIntroductionDate,ProductName,ProductDescription,ProductDetail,ProductSize,ProductImageURL,UnitPrice,OnSale ) " + 
						" values ( @ProductCode,@ProductType,@ProductIntroductionDate,@ProductName,@ProductDescription,@ProductDetail,@ProductSize,@ProductImageURL,@UnitPrice,@OnSale )";

					SqlCommand insertCmd = new SqlCommand(	sql, con	);
					insertCmd.Parameters.Add(new SqlParameter("@ProductCode", colProductCode));
					insertCmd.Parameters.Add(new SqlParameter("@ProductType", colProductType));
					insertCmd.Parameters.Add(new SqlParameter("@ProductIntroductionDate", colProductIntroductionDate));
					insertCmd.Parameters.Add(new SqlParameter("@ProductName", colProductName));
					insertCmd.Parameters.Add(new SqlParameter("@ProductDescription", colProductDescription));
					insertCmd.Parameters.Add(new SqlParameter("@ProductDetail", colProductDetail));
					insertCmd.Parameters.Add(new SqlParameter("@ProductSize", colProductSize));
					insertCmd.Parameters.Add(new SqlParameter("@ProductImageURL", colProductImageURL));
					insertCmd.Parameters.Add(new SqlParameter("@UnitPrice", colUnitPrice));
					insertCmd.Parameters.Add(new SqlParameter("@OnSale", colOnSale));

					// The finally closes the connection even when the insert throws; the exception
					// still reaches the outer catch.
					con.Open();
					try { insertCmd.ExecuteNonQuery(); }
					finally { con.Close(); }

					// Only the text boxes are cleared; the category, the sale choice and the
					// detail area keep their values.
					wc.InnerHtml="<b>添加成功！</b>";
					txtProductCode.Text="";
					txtProductDescription.Text="";
					txtProductIntroductionDate.Text="";
					txtProductName.Text="";
					txtProductSize.Text="";
					txtUnitPrice.Text="";
				}
				catch (Exception x)
				{
					Response.Redirect("Error.aspx?error="+x.Message);
				} 
			}
		}

		/// <summary>
		/// An empty box does nothing. Otherwise the category is inserted, and the rebind makes it
		/// appear at once in both dropdowns and the grid.
		/// </summary>
		private void btnCataAdd_Click(object sender, System.EventArgs e)
		{
			if (txtCataAdd.Text!=null && txtCataAdd.Text.Length>0)
			{	
				//向 Categories 列表中加入数据
				string sql = "insert into categories (ProductType) values (@ProductType)";

				SqlConnection insertConn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
				SqlCommand insertCmd = new SqlCommand(	sql, insertConn);
				insertCmd.Parameters.Add(new SqlParameter("@ProductType", txtCataAdd.Text));

				insertConn.Open();
				try { insertCmd.ExecuteNonQuery(); }
				finally { insertConn.Close(); }
				txtCataAdd.Text="";
		
				//重新绑定ddlCata，以便增加的项立即生效
				BindddlCate();
			}
		}

		/// <summary>
		/// Edit mode is left before the page changes, so the edit row index cannot point at a row
		/// on the new page.
		/// </summary>
		public void DetaGrid_bookcate_Page(object sender, DataGridPageChangedEventArgs e)
		{
			DetaGrid_bookcate.EditItemIndex = -1;
			//CurrentPageIndex值为新翻页在DataGrid中的序号
			DetaGrid_bookcate.CurrentPageIndex = e.NewPageIndex;
			//重绑数据
			BindddlCate();
		}

		public void DetaGrid_bookcate_ItemCommand(object sender, DataGridCommandEventArgs e)
		{
			//commandName指的是Datagrid的按钮列的执行命令
			DetailCheckIsEditing(e.CommandName);
		}

		/// <summary>
		/// isEditing starts false on every request because each request builds a new page object.
		/// When a row is already in edit mode and the command is neither Cancel nor Update, the
		/// flag turns on and the Edit and Delete handlers do nothing for that click. For example,
		/// while row 2 is being edited, Delete on row 5 is ignored until row 2 is updated or
		/// cancelled.
		/// </summary>
		public void DetailCheckIsEditing(string commandName)
		{
			//对正在编辑的表中的数据执行查找，修改，取消，更新操作时，解除isEditing的限制
			if ((DetaGrid_bookcate.EditItemIndex != -1) && (commandName != "Cancel") && (commandName != "Update"))
				isEditing = true;
		}

		public void DetaGrid_bookcate_Edit(object sender, DataGridCommandEventArgs e)
		{
			//对没有进行编辑的表才激活它的修改属性
			if (!isEditing)
			{
				//DataGrid的EditItemIndex指的是：正在编辑的DataGridItem的位置
				//e.Item.ItemIndex指的是被选择修改的DataGridItem的位置
				DetaGrid_bookcate.EditItemIndex = e.Item.ItemIndex;
				BindddlCate();
			}
		}

		/// <summary>
		/// Cell 2 holds the id, and cell 3 holds the TextBox the grid shows in edit mode. Only the
		/// Categories row is renamed; products keep the type name they were saved with.
		/// </summary>
		public void DetaGrid_bookcate_Update(object sender, DataGridCommandEventArgs e)
		{
			string colID = e.Item.Cells[2].Text;
			//此处e.Item为表的某一行
			//表的各单元：e.Item.cells[0],.cells[1],...
			string colProductType = ((TextBox)e.Item.Cells[3].Controls[0]).Text;

			try
			{
				SqlConnection myConnection = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;

				myCommand.CommandText = "UPDATE Categories SET ProductType = @ProductType WHERE id=@id";
				// Int32.Parse throws on a non-numeric id cell, and the catch below handles that
				// like a database error.
				myCommand.Parameters.Add("@id", SqlDbType.Int, 4).Value=Int32.Parse(colID);
				myCommand.Parameters.Add("@ProductType", SqlDbType.NVarChar, 50).Value=colProductType;

				myConnection.Open();
				try { myCommand.ExecuteNonQuery(); }
				finally { myConnection.Close(); }
			}
			catch (Exception x)
			{
				// With endResponse true nothing below runs, so the edit-mode reset happens only
				// after a successful update.
				Response.Redirect("Error.aspx?error="+x.Message,true);
			}

			DetaGrid_bookcate.EditItemIndex = -1;
			BindddlCate();
		}

		public void DetaGrid_bookcate_Cancel(object sender, DataGridCommandEventArgs e)
		{
			DetaGrid_bookcate.EditItemIndex = -1;
			//重新显示表所有数据
			BindddlCate();
		}

		public void DetaGrid_bookcate_Delete(object sender, DataGridCommandEventArgs e)
		{
			//对没有进行编辑的表才激活它的删除属性
			if (!isEditing)
			{
				//此处e.Item为表的某一行
				//表的各单元：e.Item.cells[0],.cells[1],...
				string colID = e.Item.Cells[2].Text;
				//此处设置对第几个键进行删除
				SqlConnection myConnection = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
				// Convert.ToInt32 turns the id cell into a number before it is joined into the
				// statement; non-numeric text throws before the database is reached.
				SqlCommand myCommand = new SqlCommand("DELETE from Categories where id=" + Convert.ToInt32(colID), myConnection);

				myConnection.Open();
				try { myCommand.ExecuteNonQuery(); }
				finally { myConnection.Close(); }

				DetaGrid_bookcate.EditItemIndex = -1;
				BindddlCate();
			}
		}

		/// <summary>
		/// A newly chosen category can have fewer pages, so the selection and page index return to
		/// 0 before the rebind.
		/// </summary>
		private void ddlcataselect_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Datagrid_oldbookAdmin.SelectedIndex=0;
			Datagrid_oldbookAdmin.CurrentPageIndex=0;
			this.BindDatagrid_oldbookAdmin();
		}

		/// <summary>
		/// Cell 1 holds ProductID here, unlike cell 2 in the category grid, and this delete has no
		/// isEditing check.
		/// </summary>
		public void Datagrid_oldbookAdmin_Delete(object sender, DataGridCommandEventArgs e)
		{
			//此处e.Item为表的某一行
			//表的各单元：e.Item.cells[0],.cells[1],...
			string colID = e.Item.Cells[1].Text;
			//此处设置对第几个键进行删除
			SqlConnection myConnection = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["connectionString"]);
			SqlCommand myCommand = new SqlCommand("DELETE from Products where ProductID=" + Convert.ToInt32(colID), myConnection);

			myConnection.Open();
			try { myCommand.ExecuteNonQuery(); }
			finally { myConnection.Close(); }

			Datagrid_oldbookAdmin.EditItemIndex = -1;
			this.BindDatagrid_oldbookAdmin();
		}

		public void Datagrid_oldbookAdmin_Page(object sender, DataGridPageChangedEventArgs e)
		{
			Datagrid_oldbookAdmin.EditItemIndex = -1;
			//CurrentPageIndex值为新翻页在DataGrid中的序号
			Datagrid_oldbookAdmin.CurrentPageIndex = e.NewPageIndex;
			//重绑数据
			this.BindDatagrid_oldbookAdmin();
		}


		/// <summary>
		/// The code goes into application state, which every session shares, so Special shows that
		/// product on its next load; it is not checked against Products here. An empty box leaves
		/// the current code unchanged.
		/// </summary>
		private void AmountOk_Click(object sender, System.EventArgs e)
		{
			if (txtAmount_Now.Text!=null && txtAmount_Now.Text.Length>0)
			{
				//应用程序的状态中保存有 productcode
				Application["hotbook"]=txtAmount_Now.Text;
			
				amountmess.InnerHtml="修改成功！";
				txtAmount_Old.Text=txtAmount_Now.Text;
				txtAmount_Now.Text="";
				
			}
			else
				amountmess.InnerHtml="您没有修改当前的图书代码";
		}

		private void AmountNo_Click(object sender, System.EventArgs e)
		{
			booksadd.Visible=true;
			oldbookAdmin.Visible=false;
			cataAdmin.Visible=false;
			hotbook.Visible=false;

			txtAmount_Now.Text="";
		}

		/// <summary>
		/// Fills in the current featured code when one has been set; otherwise the old-code box is
		/// left as it is.
		/// </summary>
		private void lbHotbook_Click(object sender, System.EventArgs e)
		{
			booksadd.Visible=false;
			oldbookAdmin.Visible=false;
			cataAdmin.Visible=false;
			hotbook.Visible=true;

			if (Application["hotbook"]!=null)
				txtAmount_Old.Text=Application["hotbook"].ToString();
		}

	}
}
