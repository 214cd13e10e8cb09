namespace book {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Data.SqlClient;

    public abstract class Categories : ControlBase
    {
      protected System.Web.UI.WebControls.DataList CategoryList;
    private void Page_Load(object sender, System.EventArgs e)
    {
        // Populate the Categories list
        productsdb product = new productsdb(getConnStr());
        CategoryList.DataSource = product.GetProductCategories();
        CategoryList.DataBind();
    }

    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        InitializeComponent();
        base.OnInit(e);
    }
    
    /// <summary>
    ///		Required method for Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {    
        this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
    }
}
