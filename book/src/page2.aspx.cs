namespace book {
    using System;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Security;
    using System.Security.Principal;


    public class YourAccount : PageBase
    {
        protected System.Web.UI.WebControls.Label Status;
        protected System.Web.UI.WebControls.Button ClearButton;
    protected System.Web.UI.WebControls.Repeater MyList;

    private void Page_Load(object sender, System.EventArgs e)
    {
        // Populate the order list.
        PopulateOrderList();
    }

    // This function returns the user name
    public string GetCustomerID()
    {
        // In the following cases the user is treated as an anoymous user...
        // 1. User not authenticated
        // 2. User authenticated with form authentication (predefined users have passwords)
        // 3. User authenticated with form authentication, signed in on earlier days (cookie present), their session cookie may have expired.
        if (User.Identity.Name != "") return this.Context.User.Identity.Name;
        if (Session["AnonUID"] == null) Session["AnonUID"] = Guid.NewGuid();
        return Session["AnonUID"].ToString();
    }

    // Populate the list on screen from the database with all the orders
    // for the current customer.
    public void PopulateOrderList() {
        ordersdb order = new ordersdb(getConnStr());
        System.Data.DataSet OrderDataSet = order.GetOrdersForCustomer(GetCustomerID());
        MyList.DataSource = OrderDataSet;
        MyList.DataBind();
        if(MyList.Items.Count == 0) 
        {
            ClearButton.Visible=false;
            MyList.Visible=false;
            Status.Text="您的购物清单为空！";
        }
    }

    // Delete the entire order (ie. all items) for the current
    // customer
    private void ClearButton_Click(object sender, System.EventArgs e)
    {
        ordersdb order = new ordersdb(getConnStr());
        order.DeleteOrdersForCustomer(GetCustomerID());
        PopulateOrderList();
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
        this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
        this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion

    }
}
