<%@ Page Language="C#" %>
<html><body><form runat="server"><asp:ScriptManager ID="sm" runat="server" />
<cx:FolderLine ID="fold" runat="server" IsOpen="False" TargetNodeClientID="list"><标题>Folder title</标题></cx:FolderLine>
<div id="list">folded list</div>
<cx:WindowViewer ID="win" runat="server" Left="40" Top="50">
    <标题行>Window title</标题行>
    <内容>Window content <asp:Button ID="btnOK" runat="server" Text="OK" /><asp:Button ID="btnCancel" runat="server" Text="Cancel" /></内容>
    <状态栏>Window status</状态栏>
</cx:WindowViewer>
<cx:WindowViewer ID="dlg" runat="server" TargetClientID="dialog" IsModal="True"><内容>Dialog content</内容></cx:WindowViewer>
<cx:AutoHeightBlocks ID="layout" runat="server">
    <标题>Zone title</标题><顶部>Zone top</顶部><左边>Zone left</左边><内容>Zone content</内容><右边>Zone right</右边><底部>Zone footer</底部>
    <左边样式 CssClass="wideLeft" Style="width:150px" />
</cx:AutoHeightBlocks>
<cx:AutoHeightBlocks ID="narrow" runat="server" LeftVisible="False" FooterVisible="False" MinHeight="300">
    <左边>Narrow left</左边><内容>Narrow content</内容><底部>Narrow footer</底部>
</cx:AutoHeightBlocks>
<cx:TopTreeLayerNavi ID="navi" runat="server">
    <顶行>T1</顶行><左端>T2</左端><主导航>T3</主导航><右端>T4</右端><工具行>T5</工具行><当前位置>T6</当前位置><同级位置>T7</同级位置><底行>T8<asp:TextBox ID="search" runat="server" /></底行>
</cx:TopTreeLayerNavi>
</form></body></html>
