/*
 * Shows the current customer's shopping cart. On first load it adds any product named by the
 * ProductCode request parameter, binds the cart rows to the repeater and sums their prices. A
 * customer is the signed-in user name, or else a GUID kept in the session. The Recalculate and
 * Checkout handlers first write the repeater's quantity and remove inputs back to the cart store.
 * Recalculate then rebinds the list; Checkout redirects to the checkout page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace book
{
/// <summary>
/// 购物车。
/// </summary>
public class ShoppingCart : PageBase
{
  protected Repeater MyList;
  protected Button Button1;
  protected Button Button2;
  protected Label status;

  /// <summary>
  /// Each request gets a new page instance, so the sum starts at 0. A second
  /// PopulateShoppingCartList call in the same request would add every row again.
  /// </summary>
  public double fTotal = 0;//计算总金额，并创建全局变量.

  private void Page_Load(object sender, EventArgs e)
    {
     ////////////////////////
  //连接购物车的数据库..
  cartdb cart = new cartdb(getConnStr());

  ////////////////////////
  //当第一次加载页面时.
  if (!Page.IsPostBack)
  {
    // This runs only on the first load, not on a postback, so postbacks never add the product a
    // second time.
    if (Request.Params["ProductCode"]!=null)
      cart.AddShoppingCartItem(GetCustomerID(), Request.Params["ProductCode"]);

    //根据Sessionid填充数据
    PopulateShoppingCartList();
    UpdateSelectedItemStatus();
  }
    }

  //////////////////////////
  //动态增加状态.
  //////////////////////////
  public void UpdateSelectedItemStatus()
  {
    // Counts the bound cart rows, not the sum of their quantities: two rows of 3 each give 2.
    if (MyList.Items!=null && MyList.Items.Count>0)
    status.Text = "迄今您共选择了 " + MyList.Items.Count.ToString() + " 件商品： <br>";
    else
    status.Text = "您没有选择商品！";
  }

  //////////////////////////
  //更新当前页面.
  //////////////////////////
  public void Recalculate_Click(Object sender, EventArgs e)
  {
    // The inputs must be saved before rebinding, because DataBind replaces the repeater items and
    // discards the values the user typed.
    UpdateShoppingCartDatabase();
    PopulateShoppingCartList();
    UpdateSelectedItemStatus();
  }

  ///////////////////////////
  //转到结算页面.
  ///////////////////////////
  public void Checkout_Click(Object sender, EventArgs e)
  {
    UpdateShoppingCartDatabase();
    Response.Redirect("secure/Checkout.aspx");
  }

  ///////////////////////////
  /// 根据用户名获取用户ID.
  ///////////////////////////
  public String GetCustomerID()
  {
    // An empty name means the request is anonymous.
    if (User.Identity.Name != "")
      return Context.User.Identity.Name;
    else
    {
      //如果名字为空，则获取session会话.
      if (Session["AnonUID"] == null)
        //将会话的变化的ID赋给Session["AnonUID"]
        Session["AnonUID"] = System.Guid.NewGuid();

      // The GUID is made once per session and then reused, so an anonymous cart lasts only as long
      // as the session.
      return Session["AnonUID"].ToString();
    }
  }

  ///////////////////////////
  //修改购物车上的物品的数量.
  ///////////////////////////
  public void UpdateShoppingCartDatabase()
  {

    //连接购物车库
    cartdb cart = new cartdb(getConnStr());

    //循环产品的数量 
    for (int i=0; i < MyList.Items.Count; i++)
    {
        TextBox Quantity = (TextBox) MyList.Items[i].FindControl("Quantity");
      CheckBox Remove = (CheckBox) MyList.Items[i].FindControl("Remove");
      HtmlInputHidden ShoppingCartID = (HtmlInputHidden) MyList.Items[i].FindControl("ShoppingCartID");

      int newQuantity;
      // A quantity that is not a number, such as "abc", leaves the row unchanged unless Remove is
      // checked. In that case TryParse leaves newQuantity at 0 and the row is deleted.
      if (!Int32.TryParse(Quantity.Text, out newQuantity) && !Remove.Checked) continue;

      //假如购物车里的产品减少.
      if (Remove.Checked || newQuantity == 0)
      {
        cart.DeleteShoppingCartItem(Int32.Parse(ShoppingCartID.Value));
      }
      else
      {
        cart.UpdateShoppingCartItem(Int32.Parse(ShoppingCartID.Value), newQuantity);
      }
    }
  }

  ////////////////////////
  //计算这个页面的总金额.
  ////////////////////////
  public void PopulateShoppingCartList()
  {
    //连接购物车数据库..
    cartdb cart = new cartdb(getConnStr());

    //返回表.
    DataSet dsShoppingCart = cart.GetShoppingCartItems(GetCustomerID());

    //将其作为为源表.
    MyList.DataSource = dsShoppingCart;
    //并绑定当前页面.
    MyList.DataBind();

    //声明表.
    DataTable dtShoppingCart = dsShoppingCart.Tables[0];

    // A row with unit price 12.5 and quantity 2 adds 25 to fTotal. Rows with a quantity of 0 or
    // less add nothing.
    for (int x=0; x < dtShoppingCart.Rows.Count; x++)
    {

      // These unboxing casts need the columns to be exactly double and int; any other type throws
      // InvalidCastException.
      double UnitPrice =(double) dtShoppingCart.Rows[x]["UnitPrice"];
      int quantity = (int) dtShoppingCart.Rows[x]["Quantity"];

      //只计算数量大于0的物品
      if (quantity > 0)
      {
        fTotal += UnitPrice * quantity ;
      }
    }
  }

  protected override void OnInit(EventArgs e)
  {
    // Page_Load is attached here, before the Load event fires.
    InitializeComponent();
    base.OnInit(e);
  }

  private void InitializeComponent()
  {
    this.Load += new System.EventHandler(this.Page_Load);
  }
}
}
