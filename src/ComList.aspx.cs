/*
 * Lists the type 3 comments attached to the item whose id arrives in the pid query value, and lets
 * a user delete a comment, show all comments or save an edited comment. Every query filters on the
 * same GeneralID and type. BindRep, AllComment and LinkMore_Click differ only in how many rows
 * they bind and whether the more link stays visible. The repeater template calls getUserInfo and
 * getUserface for each row to turn a user id into a name and an avatar tag. Saving an edit can
 * also rewrite the related M_MisInfo record's IsWarn value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.BLL;
using ZoomLa.Common;
using System.Data.SqlClient;
using ZoomLa.Model;

public partial class MIS_Memo_ComList : System.Web.UI.Page
{
    B_Comment bll = new B_Comment();
    M_Comment Mcom = new M_Comment();
    M_MisInfo model = new M_MisInfo();
    B_MisInfo misBll = new B_MisInfo();
    protected void Page_Load(object sender, EventArgs e)
    {
        // There is no postback check, so the short list is rebound on every request with a numeric
        // pid, before any click handler runs.
        if (function.IsNumeric(Request["pid"]))
        {
            BindRep();
        }
    }
    private void BindRep()
    {
        // The first query feeds the repeater, and the second fetches every matching row only to
        // count them for the more link.
        DataTable dt = bll.Sels("GeneralID=" + DataConverter.CLng(Request.QueryString["pid"]) + " And type=3", "CommentTime", 2);
        DataTable dt1 = bll.Sel("GeneralID=" + DataConverter.CLng(Request.QueryString["pid"]) + " And type=3", "");
        Repeater1.DataSource = dt;
        Repeater1.DataBind();
        if (dt1.Rows.Count > 2)
        {
            LinkMore.Visible = true;
            // The label assumes two comments are already shown, so with 5 comments it reads 3.
            LinkMore.Text = "查看更多评论(" + (dt1.Rows.Count - 2) + ")";
        }
        else
        {
            LinkMore.Visible = false;
        }
    }
    protected void Repeater1_ItemCommand(object sender, RepeaterCommandEventArgs e)
    {
        int ComID = Convert.ToInt32(e.CommandArgument);
        if (e.CommandName == "Edit")
        {
            bll.Update("", "CommentID=" + ComID, null);
        }
        if (e.CommandName == "Del")
        {
            if (bll.Delete(ComID))
            {
                // Rebinding after a delete refreshes both the short list and the remaining count.
                BindRep();
            }
        }
    }
    protected string getUserInfo(string uid)
    {
        B_User bus = new B_User();
        DataTable dt = bus.Sel("UserID=" + DataConverter.CLng(uid), "");
        string str = "";
        if (dt != null && dt.Rows.Count > 0)
        {
            str = dt.Rows[0]["UserName"].ToString();
        }
        return str;
    }
    protected string getUserface(string uid)
    {
        B_User bus = new B_User();
        DataTable dt = bus.SelectUserByIds(uid);
        string str = "";
        if (dt != null && dt.Rows.Count > 0)
        {
            // The stored face path is HTML-encoded before it goes into the src attribute, and a
            // user with no row gets the default head image.
            str = "<img src='" + Server.HtmlEncode(dt.Rows[0]["Userface"].ToString()) + "' class='uface' />";
        }
        else
        {
            str = "<img src='/Images/InitHead.gif' class='uface' />";
        }
        return str;
    }
    /// <summary>
    /// 查看所有评论
    /// </summary>
    protected void AllComment()
    {
        DataTable dt = bll.Sel("GeneralID=" + DataConverter.CLng(Request.QueryString["pid"]) + " And type=3", "");
        Repeater1.DataSource = dt;
        Repeater1.DataBind();
        LinkMore.Visible = false;
    }

    protected void LinkMore_Click(object sender, EventArgs e)
    {
        DataTable dt = bll.Sel("GeneralID=" + DataConverter.CLng(Request.QueryString["pid"]) + " And type=3", "");
        Repeater1.DataSource = dt;
        Repeater1.DataBind();
        // Once every row is bound, the link has nothing more to reveal, so it is hidden.
        LinkMore.Visible = false;
    }
    protected void BtnSub_Click(object sender, EventArgs e)
    {
        int Com_ID = Convert.ToInt32(HidID.Value);
        int Meid = Convert.ToInt32(Request["pid"]);
        Mcom = bll.SelReturnModel(Com_ID);
        model = misBll.SelReturnModel(Meid);
        SqlParameter[] param = new SqlParameter[]
        {
            new SqlParameter("Contents",Txtcos.Text),
            new SqlParameter("CommentID",Com_ID)
        };
        // The text and the id are passed as SqlParameters named in the set and where clauses.
        if (bll.Update("Contents=@Contents", "CommentID=@CommentID", param))
        {
            if (Chk.Checked)
            {
                // Keeps everything up to and including the last "|" and replaces the rest, so
                // "a|b" becomes "a|" and then "a|本人,所有人". A value with no "|" gives LastIndexOf -1
                // and is replaced whole.
                model.IsWarn = model.IsWarn.Substring(0, model.IsWarn.LastIndexOf("|") + 1);
                model.IsWarn = model.IsWarn + "本人,所有人";
                misBll.UpdateByModel(model);
            }
            // Both outcomes send the browser back to the memo's detail page, passing pid as MID.
            Response.Write("<script>alert('修改成功');location.href='MemoDetail.aspx?MID=" + Meid + "'</script>");
        }
        else
        {
            Response.Write("<script>alert('修改失败');location.href='MemoDetail.aspx?MID=" + Meid + "'</script>");
        }

    }
}
