<%@ Page Language="C#" Inherits="Calmenex.Web.UI.PageControler" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>错误</title>
</head>
<body>
    <h1>出错了</h1>
    <p>错误号：<span id="errorCode"><%= HttpUtility.HtmlEncode(Convert.ToString(Context.Items["ErrorCode"])) %></span></p>
    <p>错误信息：<span id="errorMessage"><%= HttpUtility.HtmlEncode(Convert.ToString(Context.Items["ErrorMessage"])) %></span></p>
    <% if (Context.Items["ReturnUrl"] != null) { %><p><a id="returnUrl" href="<%= HttpUtility.HtmlAttributeEncode(Convert.ToString(Context.Items["ReturnUrl"])) %>">重试</a></p><% } %>
</body>
</html>
