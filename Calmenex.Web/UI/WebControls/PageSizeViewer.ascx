<%@ Control Language="C#" Inherits="Calmenex.Web.UI.WebControls.PageSizeViewer" %>
<span class="pageSizeViewer">
    <asp:LinkButton ID="btnFirst" runat="server" CommandName="First" Text="首页" />
    <asp:LinkButton ID="btnPrevious" runat="server" CommandName="Previous" Text="上一页" />
    <asp:LinkButton ID="btnNext" runat="server" CommandName="Next" Text="下一页" />
    <asp:LinkButton ID="btnLast" runat="server" CommandName="Last" Text="尾页" />
    转到 <asp:DropDownList ID="ddlNextPage" runat="server" AutoPostBack="true" /> 页，
    第 <asp:Label ID="lblCurrent" runat="server" /> / <asp:Label ID="lblTotal" runat="server" /> 页，
    每页 <asp:Label ID="lblPageSize" runat="server" /> 条，共 <asp:Label ID="lblRecordCount" runat="server" /> 条
</span>
