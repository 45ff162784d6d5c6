<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="Pager" Src="~/PageSizeViewer.ascx" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack) pager.RecordCount = 95;
    }

    void Pager_PageChanged(object sender, EventArgs e)
    {
        changed.Text = "changed to " + pager.CurrentPageIndex;
    }
</script>
<html><body><form runat="server">
<uc:Pager ID="pager" runat="server" OnPageChanged="Pager_PageChanged" />
<asp:Literal ID="changed" runat="server" />
</form></body></html>
