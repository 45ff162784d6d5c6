<%@ Page Language="C#" MasterPageFile="~/Base.master" Inherits="Calmenex.Web.UI.PageControler" %>
<%@ Register TagPrefix="uc" TagName="Viewer" Src="~/Viewer.ascx" %>
<script runat="server">
    protected override void OnPreInit(EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request["user"]))
            Context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(Request["user"]), new string[0]);
        base.OnPreInit(e);
    }

    void Page_Load(object sender, EventArgs e)
    {
        pageUser.Text = LoginUser.UserName;
        if (Request["who"] != "page" && Request["who"] != "all") return;
        switch (Request["do"])
        {
            case "alert": AlertToClient(Request["message"]); OpenNewClientWindow(Request["url"]); break;
            case "error": ErrorTransfer("E42", "bad <thing>"); break;
            case "error1": ErrorTransfer("only a message"); break;
            case "guard":
                ((Calmenex.Web.UI.PageControler)System.Web.Compilation.BuildManager.CreateInstanceFromVirtualPath("~/Error.aspx", typeof(Page))).ErrorTransfer("E1", "on the error page");
                Response.Write("not transferred");
                break;
            case "log": LogWriter.Write("page log"); break;
        }
    }
</script>
<asp:Content ContentPlaceHolderID="main" runat="server">page:[<asp:Literal ID="pageUser" runat="server" />] <uc:Viewer ID="viewer" runat="server" /></asp:Content>
