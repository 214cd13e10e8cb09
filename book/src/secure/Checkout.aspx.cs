namespace book
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class Checkout : PageBase
    {
        protected System.Web.UI.WebControls.Label status;
        protected System.Web.UI.WebControls.Repeater MyList;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Button btnConfirm;
        public double fTotal = 0;
        protected System.Web.UI.WebControls.TextBox txtAddress;
        protected System.Web.UI.WebControls.TextBox txtPostalcode;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtPhone;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator3;

    private void Page_Load(object sender, System.EventArgs e)
    {
        cartdb cart = new cartdb(getConnStr());
        // Add items to the shopping cart 
        if (Request.Params["ProductCode"] != null)
            cart.AddShoppingCartItem(GetCustomerID(),
                  Request.Params["ProductCode"]);

        // Refresh cart if required
        if(!Page.IsPostBack)
          PopulateShoppingCartList();
        else
          fTotal = cart.GetOrderValueForCart(GetCustomerID());
        // Update status label
        status.Text = "请确认您所要购买的以下商品：";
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
    // Modify database so that it matches the quantities in the
    // shopping cart.
    public void UpdateShoppingCartDatabase()
    {
        // Process each item in shopping cart
        cartdb cart = new cartdb(getConnStr());
        DataTable customerItems =
            cart.GetShoppingCartItems(GetCustomerID()).Tables[0];
        for(int i=0;i < MyList.Items.Count; i++)
        {
            TextBox quantity = 
              (TextBox)MyList.Items[i].FindControl("Quantity");
            CheckBox remove = 
              (CheckBox)MyList.Items[i].FindControl("Remove");
            HtmlInputHidden shoppingCartIDField =
              (HtmlInputHidden)MyList.Items[i].FindControl("ShoppingCartID");

            // Update quantity or delete record..
            int count = int.Parse(quantity.Text);
            int shoppingCartID = int.Parse(shoppingCartIDField.Value);
            if (!ContainsCartItem(customerItems, shoppingCartID))
                continue;
            if(remove.Checked || count==0)
                cart.DeleteShoppingCartItem(shoppingCartID);
            else
                cart.UpdateShoppingCartItem(shoppingCartID, count);
        }
    }

    // Returns whether the given cart item is among the customer's cart items
    private static bool ContainsCartItem(DataTable items, int shoppingCartID)
    {
        foreach (DataRow row in items.Rows)
        {
            if ((int)row["ShoppingCartID"] == shoppingCartID) return true;
        }
        return false;
    }

    // This function populates the Shopping cart displayed on screen...
    public void PopulateShoppingCartList() {
        cartdb cart = new cartdb(getConnStr());
        DataSet cartDataSet = cart.GetShoppingCartItems(GetCustomerID());
        MyList.DataSource = cartDataSet;
        MyList.DataBind();
        // Compute Order Total via ADO DataSet/DataTable API...
        DataTable table = cartDataSet.Tables[0];
        for (int i=0;i<table.Rows.Count;i++)
        {
            int count;
            double fPrice = (double)table.Rows[i]["UnitPrice"];
            count = (int)table.Rows[i]["Quantity"];
            if (count > 0) this.fTotal += fPrice * count;
        }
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
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
        this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion

    private void btnConfirm_Click(object sender, System.EventArgs e)
    {
        if(this.txtAddress.Text!=null && this.txtAddress.Text.Length>0
            && this.txtPostalcode.Text!=null && this.txtPostalcode.Text.Length>0
            && this.txtPhone.Text!=null && this.txtPhone.Text.Length>0)
        {
        // Create a new order, set balance to total in cart
        cartdb cart = new cartdb(getConnStr());
        double fTotal = cart.GetOrderValueForCart(GetCustomerID());
        ordersdb order = new ordersdb(getConnStr());

        string email;
        if(this.txtEmail.Text!=null && this.txtEmail.Text.Length>0)
            email=this.txtEmail.Text;
        else
            email="";

        string remark;
        if(this.txtRemark.Text!=null && this.txtRemark.Text.Length>0)
            remark = this.txtRemark.Text;
        else
            remark = "";

        Random random = new Random();
        int BillNo = random.Next(100000,999999);
        while (order.BillNoExists(BillNo)) BillNo = random.Next(100000,999999);
        string ordered = System.DateTime.Now.ToString("yyyyMMdd");
        order.AddNewOrder(BillNo, GetCustomerID(), 
                  ordered, fTotal, this.txtAddress.Text, this.txtPostalcode.Text,this.txtPhone.Text,email,remark);
        cart.UpdateCartFromBillNo(BillNo, GetCustomerID());                    
        order.UpdateOrderForCustomer(GetCustomerID());

        string parameter;
        parameter ="BillNo="+BillNo.ToString();
        parameter=parameter+"&Amount="+fTotal.ToString();
        parameter=parameter+"&Date="+ordered;
        parameter=parameter+"&address="+Server.UrlEncode(this.txtAddress.Text);
        parameter=parameter+"&post="+Server.UrlEncode(this.txtPostalcode.Text);
        parameter=parameter+"&phone="+Server.UrlEncode(this.txtPhone.Text);
        parameter=parameter+"&email="+Server.UrlEncode(email);
        parameter=parameter+"&remark="+Server.UrlEncode(remark);

        Response.Redirect("confirmed.aspx?"+parameter);
        }
        else
        {
            Response.Write("<script language=javascript>alert('信息填写不完整！')</script>");
        }

    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
        cartdb cart = new cartdb(getConnStr());
        cart.ResetShoppingCart(GetCustomerID());
        Response.Redirect("/book/index.aspx");
    }
    }
}
