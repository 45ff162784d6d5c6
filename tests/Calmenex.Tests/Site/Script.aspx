<%@ Page Language="C#" %>
<script runat="server">
    public class CallbackBox : WebControl, ICallbackEventHandler
    {
        public void RaiseCallbackEvent(string eventArgument) { }
        public string GetCallbackResult() { return ""; }
    }

    void Page_Load(object sender, EventArgs e)
    {
        CallbackBox box = new CallbackBox();
        box.ID = "box";
        form1.Controls.Add(box);
        Calmenex.Web.JSFactory js = Calmenex.Web.JSFactory.Instance;
        output.Text = HttpUtility.HtmlEncode(string.Join("\n", new string[] {
            "async:" + js.IsUpdatePanelPostback(this),
            "postback:" + js.GetPostBackEventReference(this, box, "{a:1}"),
            "callback:" + js.GetCallBackEventReference(this, box, "'arg'", "onDone", "ctx", false) }));
    }
</script>
<html><body><form id="form1" runat="server"><pre><asp:Literal ID="output" runat="server" /></pre></form></body></html>
