<%@ Control Language="C#" Inherits="Calmenex.Web.UI.UCViewer" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        ucUser.Text = Loginer.UserName;
        if (Request["who"] != "uc" && Request["who"] != "all") return;
        switch (Request["do"])
        {
            case "alert": AlertToClient(Request["message"]); break;
            case "error": ErrorTransfer("from user control"); break;
            case "log": LogWriter.Write("uc log"); break;
        }
    }
</script>
uc:[<asp:Literal ID="ucUser" runat="server" />]
