<%@ Page Language="C#" %>
<%@ Import Namespace="Calmenex.SSOServiceLayoutsAdapter" %>
<script runat="server">
    void btnLogin_Click(object sender, EventArgs e)
    {
        if (txtUserName.Text == "" || txtPassword.Text == "")
        {
            lblMessage.Text = "请输入用户名和密码";
            return;
        }
        SSOServiceAdapter adapter = new SSOServiceAdapter();
        string ticket = adapter.GetTicket(Request.Url.ToString(), "calmenex", txtUserName.Text, txtPassword.Text);
        ResultEntity result = adapter.CheckTicket(Request.Url.ToString(), ticket);
        if (result != null && result.Result)
            FormsAuthentication.RedirectFromLoginPage(result.UserName, false);
        else
            lblMessage.Text = "用户名或密码错误";
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>登录</title></head>
<body>
    <form runat="server">
        <h1>登录</h1>
        <p>用户名 <asp:TextBox ID="txtUserName" runat="server" /></p>
        <p>密码 <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></p>
        <p><asp:Label ID="lblMessage" runat="server" ForeColor="Red" /></p>
    </form>
</body>
</html>
