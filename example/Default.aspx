<%@ Page Language="C#" Inherits="Calmenex.Web.UI.PageControler" %>
<%@ Register TagPrefix="uc" TagName="Pager" Src="~/PageSizeViewer.ascx" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="Calmenex.Web.UI.WebControls" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        lblUser.Text = Server.HtmlEncode(LoginUser.UserName);
        if (!IsPostBack) pager.RecordCount = 95;

        //两层的行和列
        List<XYTable.IXYTableRow> rows = new List<XYTable.IXYTableRow>();
        rows.Add(new XYTable.XYTableRow("华北", new string[] { "北京", "天津" }));
        rows.Add(new XYTable.XYTableRow("华东", new string[] { "上海", "杭州" }));
        List<XYTable.IXYTableColumn> columns = new List<XYTable.IXYTableColumn>();
        columns.Add(new XYTable.XYTableColumn("上半年", new string[] { "一季度", "二季度" }));
        columns.Add(new XYTable.XYTableColumn("下半年", new string[] { "三季度", "四季度" }));
        Dictionary<XYTable.XYTableCellKey, XYTable.IXYTableCell> cells = new Dictionary<XYTable.XYTableCellKey, XYTable.IXYTableCell>();
        cells[new XYTable.XYTableCellKey("北京", "一季度")] = new XYTable.XYTableCell("120", "#c6efce", "#006100", "Good", "北京一季度：120");
        cells[new XYTable.XYTableCellKey("北京", "二季度")] = new XYTable.XYTableCell("130", "#c6efce", "#006100", "Good", "北京二季度：130");
        cells[new XYTable.XYTableCellKey("上海", "三季度")] = new XYTable.XYTableCell("80", "#ffc7ce", "#9c0006", "Bad", "上海三季度：80");
        cells[new XYTable.XYTableCellKey("杭州", "四季度")] = new XYTable.XYTableCell("100", "#ffeb9c", "#9c6500");
        XYTable.XYTableCell.FillTable(table, rows, columns, cells);
    }

    void pager_PageChanged(object sender, EventArgs e)
    {
        lblPage.Text = "当前第 " + pager.CurrentPageIndex + " 页";
    }

    void btnShow_Click(object sender, EventArgs e) { win.Show(); }
    void btnClose_Click(object sender, EventArgs e) { win.Close(); }
    void btnOK_Click(object sender, EventArgs e) { lblMessage.Text = "已提交"; win.Close(); }
    void btnAlert_Click(object sender, EventArgs e) { AlertToClient("你好，" + LoginUser.UserName + "！"); }
    void btnOpen_Click(object sender, EventArgs e) { OpenNewClientWindow("Default.aspx"); }
    void btnError_Click(object sender, EventArgs e) { ErrorTransfer("E100", "示例错误：<ErrorTransfer>"); }
</script>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Calmenex 示例</title>
    <style>
        body { font-family: sans-serif; margin: 8px; }
        .frame { height: 420px; border: 1px solid #999; }
        .frame th, .frame td { border: 1px solid #ccc; padding: 2px 6px; }
        .ClientWindow_TopDiv { background: #36c; color: #fff; cursor: move; }
        .ClientWindow_CloseBtn { cursor: pointer; }
        .ClientWindow_CloseBtn:before { content: "×"; }
        .clientWindow { background: #fff; border: 1px solid #36c; min-width: 260px; }
        .aspNetDisabled { color: #999; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="sm" runat="server" />
    <p>当前用户：<strong id="userName"><asp:Literal ID="lblUser" runat="server" /></strong></p>
    <div class="frame">
        <cx:AutoHeightBlocks ID="layout" runat="server">
            <顶部>
                <cx:TopTreeLayerNavi ID="navi" runat="server">
                    <顶行>Calmenex 示例站点</顶行><左端>首页</左端><主导航>报表 | 设置</主导航><右端>帮助</右端>
                    <工具行>工具</工具行><当前位置>首页 &gt; 报表</当前位置><同级位置>报表 | 设置</同级位置><底行></底行>
                </cx:TopTreeLayerNavi>
            </顶部>
            <左边>
                <cx:FolderLine ID="fold" runat="server" TargetNodeClientID="menuList"><标题>菜单</标题></cx:FolderLine>
                <ul id="menuList"><li>报表</li><li>设置</li><li>帮助</li></ul>
            </左边>
            <左边样式 Style="width:140px" />
            <内容>
                <cx:XYTable ID="table" runat="server" />
            </内容>
            <底部>
                <uc:Pager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
                <asp:Label ID="lblPage" runat="server" />
            </底部>
        </cx:AutoHeightBlocks>
    </div>
    <p>
        <asp:Button ID="btnShow" runat="server" Text="打开窗口" OnClick="btnShow_Click" />
        <asp:Button ID="btnClose" runat="server" Text="关闭窗口" OnClick="btnClose_Click" />
        <asp:Button ID="btnAlert" runat="server" Text="提示" OnClick="btnAlert_Click" />
        <asp:Button ID="btnOpen" runat="server" Text="新窗口" OnClick="btnOpen_Click" />
        <asp:Button ID="btnError" runat="server" Text="错误页" OnClick="btnError_Click" />
        <asp:Label ID="lblMessage" runat="server" />
    </p>
    <cx:WindowViewer ID="win" runat="server" IsModal="True" CssClass="clientWindow" Visible="false">
        <标题行>示例窗口</标题行>
        <内容>
            <p>按回车提交，按 Esc 取消。</p>
            <asp:Button ID="btnOK" runat="server" Text="提交" OnClick="btnOK_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnClose_Click" />
        </内容>
    </cx:WindowViewer>
</form>
</body>
</html>
