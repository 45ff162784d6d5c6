/*
 * A server control that renders a draggable client-side window: a span holding a title bar, an
 * optional toolbar, a content area, an optional status bar and a hidden field that carries the
 * window state. OnInit builds the child divs from the four templates and appends a script that
 * creates a vs11.UI.Layer stored under window.layers by ClientID. Close and BindSubmitButton
 * append more script to the same buffer, while Show and Hidden rewrite the state field.
 * OnPreRender fills the title-bar HTML and binds the OK and Cancel buttons found in the content
 * template. Render then registers the whole buffer as one startup script wrapped in the
 * page-loader function, so script appended after Render is not emitted. Outside the designer the
 * span starts hidden and absolutely positioned.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Calmenex.Web.UI
{
    [Designer(typeof(WindowViewerDesigner))]
    [ToolboxData(
@"<{0}:WindowViewer runat=""server"" IsModal=""False"" CssClass=""clientWindow"">
        <标题行></标题行><内容><div></div><div class=""btnLine"">
                <asp:Button ID=""btnOK"" runat=""server"" Text=""提交"" ValidationGroup="""" />
                <asp:Button ID=""btnCancel"" runat=""server"" Text=""取消"" /></div></内容></{0}:WindowViewer>")]
    [PersistChildren(false)]
    [ParseChildren(true)]
    public class WindowViewer : WebControl, INamingContainer
    {
        /// <summary>
        /// Formatted with ClientID in OnPreRender. The close-button id built here from {0} is the
        /// element the init script binds as CloseNode.
        /// </summary>
        private const string TopLineTemplate01 = @"
<table border='0' cellpadding='0' cellspacing='0' class='ClientWindow_TopLineTable'>
<tr class='ClientWindow_TopLineTableTR'>
    <td class='ClientWindow_LeftTopTD'></td><td class='ClientWindow_LeftTopIcoTD'><div class=""ClientWindow_LeftTopIco"">&nbsp;</div></td>
    <td class='ClientWindow_TopCenterTD' id='{0}_Title'>";
        private const string TopLineTemplate02 =
@"&nbsp;</td>
    <td class='ClientWindow_TopBtnZone'><span id='{0}_CloseBtn' class='ClientWindow_CloseBtn' 
        onmouseover='this.style.backgroundPositionX = ""-15px""' onmouseout='this.style.backgroundPositionX = ""0px""'
        >&nbsp;</span>
    </td>
    <td class='ClientWindow_RightTopTD'></td>
</tr></table>";

        private JSFactory jsResource;
        #region 设计表面模板
        protected ITemplate topLine;
        protected Calmenex.Web.UI.WebControls.ContentTemplate topControl;

        private ITemplate toolboxLine;
        protected Calmenex.Web.UI.WebControls.ContentTemplate toolboxControl;

        private ITemplate contentLine;
        protected Calmenex.Web.UI.WebControls.ContentTemplate contentControl;

        private ITemplate statusLine;
        protected Calmenex.Web.UI.WebControls.ContentTemplate statusControl;

        [TemplateInstance(TemplateInstance.Single)]
        [TemplateContainer(typeof(Calmenex.Web.UI.WebControls.ContentTemplate))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate 标题行
        {
            get { return topLine; }
            set { topLine = value; }
        }

        [TemplateInstance(TemplateInstance.Single)]
        [TemplateContainer(typeof(Calmenex.Web.UI.WebControls.ContentTemplate))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate 工具栏
        {
            get { return toolboxLine; }
            set { toolboxLine = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(Calmenex.Web.UI.WebControls.ContentTemplate))]
        [TemplateInstance(TemplateInstance.Single)]
        public ITemplate 内容
        {
            get { return contentLine; }
            set { contentLine = value; }
        }

         
        [TemplateContainer(typeof(Calmenex.Web.UI.WebControls.ContentTemplate))]
        [TemplateInstance(TemplateInstance.Single)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate 状态栏
        {
            get { return statusLine; }
            set { statusLine = value; }
        }
        #endregion
        /// <summary>
        /// These divs and the hidden field are created in the constructor, so Left and Top can
        /// style topDiv before OnInit.
        /// </summary>
        protected HtmlGenericControl topDiv = null;
        protected HtmlGenericControl toolboxDiv = null;
        protected HtmlGenericControl contentDiv = null;
        protected HtmlGenericControl statusDiv = null;
        protected HiddenField windowStateKeeper = null;
        LiteralControl topLine01, topLine02;
         

        /// <summary>
        /// ---------------ClientWindow的支持
        /// </summary>
        public WindowViewer()
        {
            jsResource = JSFactory.Instance;
            topDiv = new HtmlGenericControl("div");
            topDiv.Attributes["class"] = "ClientWindow_TopDiv";
            // The fixed ID gives the title bar a ClientID that the init script passes as MoveNode
            // for dragging.
            topDiv.ID = "TopDiv";
            toolboxDiv = new HtmlGenericControl("div");
            toolboxDiv.Attributes["class"] = "ClientWindow_ToolBoxDiv";
            contentDiv = new HtmlGenericControl("div");
            contentDiv.Attributes["class"] = "ClientWindow_ContentDiv";
            statusDiv = new HtmlGenericControl("div");
            statusDiv.Attributes["class"] = "ClientWindow_StatusDiv";
            windowStateKeeper = new HiddenField();
            windowStateKeeper.ID = "ViewState";
        }

        protected string targetClientID = String.Empty;
        /// <summary>
        /// When TargetClientID is set, it replaces the generated id wherever this control uses
        /// ClientID, including the window.layers key and the title-bar ids. It must be set before
        /// OnInit, because the init script is formatted there.
        /// </summary>
        public override string ClientID
        {
            get
            {
                return String.IsNullOrEmpty(targetClientID) ? base.ClientID : targetClientID;
            }
        }

        public string TargetClientID
        {
            get { return targetClientID; }
            set { targetClientID = value; }
        }

        private Boolean isModal = false;

        public Boolean IsModal
        {
            get
            {
                return isModal;
            }
            set
            {
                isModal = value;
            }
        }

        /// <summary>
        /// -9999 is only an initial value; whether the window is centred is decided by
        /// isLeftCenter.
        /// </summary>
        int left = -9999;
        Boolean isLeftCenter = true;
        public int Left
        {
            get
            {
                return left;
            }
            set
            {
                // Example: Left = 120 writes left:120px on the title-bar div and turns off
                // horizontal centring, so ResetPropertys will not add the leftcenter entry.
                left = value;
                this.topDiv.Style[HtmlTextWriterStyle.Left] = left + "px";
                isLeftCenter = false;
            }
        }

        int top = -9999;
        Boolean isTopCenter = true;
        public int Top
        {
            get
            {
                return top;
            }
            set
            {
                top = value;
                this.topDiv.Style[HtmlTextWriterStyle.Top] = top + "px";
                isTopCenter = false;
            }
        }

        //创建客户端动画窗口(init-js)
        StringBuilder scriptList = new StringBuilder();
        /// <summary>
        /// Written with "/?" and "?/" in place of braces so that string.Format can fill the
        /// placeholders; GetJsObject turns the markers back into braces afterwards. The
        /// window.layers.{1} assignment requires ClientID to be a valid JavaScript identifier.
        /// </summary>
        string initScriptT =
@"
var layer;
var args = /?IsModal:{2},TopNode:$get('{1}'),FromHear:false,MoveNode:$get('{3}')
,CloseNode:$get('{1}_CloseBtn'),ViewStateHidden:$get('{4}')?/
if(args.TopNode)/?
    if(window.layers==null)window.layers = /??/;
    layer = window.layers.{1} = new vs11.UI.Layer(args);
    layer.BindMoveHandler(args.MoveNode);
    layer.BindCloseButton(args.CloseNode);
    layer.BindViewState(args.ViewStateHidden);
    layer.LoadViewState();
?/";
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Templates are instantiated before the divs are added, so the Controls.Count checks
            // below see the template content.
            InitContentAndTemplate();

            this.Controls.Add(topDiv);
            // The toolbar and status divs are added only when their template produced controls, so
            // empty bars are not rendered.
            if (toolboxDiv.Controls.Count > 0)
                this.Controls.Add(toolboxDiv);
            this.Controls.Add(contentDiv);
            if (statusDiv.Controls.Count > 0)
                this.Controls.Add(statusDiv);
            this.Controls.Add(windowStateKeeper);

            ResetPropertys();

            // Fills in the current ClientID, the modal flag as a JavaScript boolean literal and
            // the client ids of the title bar and state field, then converts the brace markers.
            scriptList.AppendLine(jsResource.GetJsObject(string.Format(
initScriptT, base.ClientID, this.ClientID, IsModal ? "true" : "false", this.topDiv.ClientID, this.windowStateKeeper.ClientID)));
        }

        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Span;
            }
        }
      
        protected virtual void ResetPropertys()
        {
            // Written as style entries only when Left or Top was never assigned.
            if (isLeftCenter)
                this.Style["leftcenter"] = "true";
            if (isTopCenter)
                this.Style["topcenter"] = "true";
            // "8" is the same value Show writes into the first segment of this field. On a
            // postback, the posted value of the hidden field is loaded after Init and replaces it.
            windowStateKeeper.Value = "8";

            //2.重置DIV属性
            if (!this.DesignMode)
            {
                this.Style[HtmlTextWriterStyle.Visibility] = "hidden";
                this.Style[HtmlTextWriterStyle.Position] = "absolute";
            }
        }

        protected void InitContentAndTemplate()
        {
            // Empty literals bracket the title template; OnPreRender fills them once ClientID is
            // final.
            topLine01 = new LiteralControl("");
            topLine02 = new LiteralControl("");
            topDiv.Controls.Add(topLine01);
            if (topLine != null)
            {
                topControl = new Calmenex.Web.UI.WebControls.ContentTemplate(topLine, "");
                // In design mode the region numbers 0 to 3 mark the title, toolbar, content and
                // status divs for the designer.
                if (this.DesignMode)
                    topDiv.Attributes["_designerRegion"] = "0";
                topDiv.Controls.Add(topControl);
            }
            topDiv.Controls.Add(topLine02);

            if (toolboxLine != null)
            {
                toolboxControl = new Calmenex.Web.UI.WebControls.ContentTemplate(toolboxLine, "");
                if (this.DesignMode)
                    toolboxDiv.Attributes["_designerRegion"] = "1";
                toolboxDiv.Controls.Add(toolboxControl);
            }

            if (contentLine != null)
            {
                contentControl = new Calmenex.Web.UI.WebControls.ContentTemplate(contentLine, "");
                if (this.DesignMode)
                    contentDiv.Attributes["_designerRegion"] = "2";
                contentDiv.Controls.Add(contentControl);
            }

            if (statusLine != null)
            {
                statusControl = new Calmenex.Web.UI.WebControls.ContentTemplate(statusLine, "");
                if (this.DesignMode)
                    statusDiv.Attributes["_designerRegion"] = "3";
                statusDiv.Controls.Add(statusControl);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            topLine01.Text = string.Format(TopLineTemplate01, this.ClientID);
            topLine02.Text = string.Format(TopLineTemplate02, this.ClientID);

            //绑定回车与取消键
            //按钮在内容模板的命名容器中
            Control ok = contentControl == null ? null : contentControl.FindControl("btnOK");
            Control cancel = contentControl == null ? null : contentControl.FindControl("btnCancel");
            // A missing Cancel button passes an empty id, which the generated script checks with
            // $get before clicking.
            if (ok != null) this.BindSubmitButton(ok.ClientID, cancel != null ? cancel.ClientID : "");
            jsResource.LoadJavascriptResoure(this.Page, JSFactory.UniqueType, JSFactory.VS11Script);

            base.OnPreRender(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // On UpdatePanel async postbacks nothing is registered, so the init and binding
            // scripts run only on full page loads.
            if (!jsResource.IsUpdatePanelPostback(this.Page))
            {
                jsResource.RegisterStartupScript(this.Page,
jsResource.GetNewVS11PagerLoadScript(scriptList.ToString().Replace("\r\n", "\r\n  ")));
            }
            base.Render(writer);
        }

        /// <summary>
        /// 显示对话框
        /// </summary>
        public virtual void Show()
        {
            //由于生成器会自动识别服务端的Visible属性自动生成脚本
            this.Visible = true;
            // Only the first '|'-separated segment is replaced; for example "0|10|20" becomes
            // "8|10|20", and the other segments are kept.
            string[] states = this.windowStateKeeper.Value.Split('|');
            states[0] = "8";
            this.windowStateKeeper.Value = string.Join("|", states);
        }
        /// <summary>
        /// 隐藏对话框
        /// </summary>
        public virtual void Hidden()
        {
            string[] states = this.windowStateKeeper.Value.Split('|');
            // Works like Show but writes "0" into the first segment and leaves Visible unchanged.
            states[0] = "0";
            this.windowStateKeeper.Value = string.Join("|", states);
        }

        public virtual void Close()
        {
            //由于生成器会自动识别服务端的Visible属性自动生成脚本
            this.Visible = false;
            // The markers become braces through GetJsObject. The close runs after a 100 ms delay
            // and only if the layer exists.
            string script = "window.setTimeout(function()/?" +
                            "if(window.layers.{0})window.layers.{0}.Close();?/,100);";
            script = string.Format(script, this.ClientID);
            scriptList.AppendLine(jsResource.GetJsObject(script));
        }

        public virtual string GetClientCloseScript()
        {
            // Unlike Hidden, this overwrites the whole state value with "0", dropping any further
            // segments.
            this.windowStateKeeper.Value = "0";
            string script = "if(window.layers.{0})window.layers.{0}.Close();";
            return string.Format(script, this.ClientID);
        }

        public virtual string GetClientShowScript()
        {
            string script = "if(window.layers.{0})window.layers.{0}.Show();";
            return string.Format(script, this.ClientID);
        }

        /// <summary>
        /// ShowAt receives left and top as plain numbers.
        /// </summary>
        public virtual string GetClientShowAtScript(int left, int top)
        {
            string script = "if(window.layers.{0})window.layers.{0}.ShowAt({1},{2});";
            return string.Format(script, this.ClientID, left, top);
        }

        public virtual void BindSubmitButton(string okButtonID, string cancelButtonID)
        {
            // The key handler clicks the OK button on Enter (keyCode 10 or 13) and Cancel on
            // Escape (27). A timer then retries focusing OK every 100 ms. It clears itself on the
            // first attempt that does not throw, or once the failure counter passes 30, roughly
            // three seconds.
            string script = "if(window.layers.{0})$.addHandler(window.layers.{0}.Nodes.TopNode,$.dom.Events.onkeypress,function(e)/?var ev = e || window.event; if(ev.keyCode == 10 || ev.keyCode == 13)/?if($get('{1}'))$get('{1}').click();" +
                "\r\n    ?/else if(ev.keyCode == 27)/? if($get('{2}'))$get('{2}').click();?/ ?/)\r\n" +
                "    if(window.layers.{0})/?\r\n" +
                "        window.layers.{0}.Bind.FocusTimes = 0;\r\n" +
                "        window.layers.{0}.Bind.FocusTimer = window.setInterval(function()/? \r\n" +
                "            try/?if($get('{1}'))$get('{1}').focus(); window.clearInterval(window.layers.{0}.Bind.FocusTimer);?/catch(e)/? if(window.layers.{0}.Bind.FocusTimes++ > 30)window.clearInterval(window.layers.{0}.Bind.FocusTimer); ?/ \r\n" +
                "        ?/,100);\r\n" +
                 "    ?/\r\n";
            // string.Format runs first and GetJsObject runs afterwards, so the JavaScript braces
            // never reach string.Format.
            script = string.Format(script, this.ClientID, okButtonID, cancelButtonID);
            scriptList.AppendLine(jsResource.GetJsObject(script));
        }
    }
}
