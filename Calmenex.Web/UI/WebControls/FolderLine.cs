/*
 * Renders a collapsible section: a toggle button that holds the title template, followed by a
 * content template. The open or closed flag lives in a hidden field, so it travels with each
 * postback outside view state. OnInit reads the posted flag and builds the children in a fixed
 * order: literal HTML, hidden field, title container, closing literal, content container and
 * trailing literal. OnPreRender fills the target expression into the opening HTML, switches the
 * button's class and title when closed, queues a script to hide the target and makes sure the
 * shared script resource is included. FolderLineDesigner exposes the two templates as editable
 * regions on the design surface.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;

namespace Calmenex.Web.UI.WebControls
{
    //目的：全局使用统一的折叠标签，标签显示状态以隐藏值长久记录，对于未知的展开元素(如GridView)以计算客户端ID展开(可能为未指定TargetNodeClientID属性)，对于已知展开元素(如自定义无Data属性的控件)以程序载入
    [ToolboxData(
 @"<{0}:FolderLine runat=""server"" IsOpen=""True"" TargetNodeClientID=""div"" CssClass=""toolbox"">
        <标题></标题></{0}:FolderLine>"
        )]
    [Designer(typeof(FolderLineDesigner))]
    [PersistChildren(false)]
    [ParseChildren(true)]
    public class FolderLine : WebControl, INamingContainer
    {
        //HTML布局
        #region HTML布局
        private const string startHTML = @"
    <div class=""line03"">
        <div class=""folder"">
            <div class=""folderBtn folderJian inline-block"" title=""收缩"" onclick=""folder.chg(this,{0})"" _designerRegion=""0"">
            ";
        /// <summary>
        /// Closes the button div that the opening HTML left open, so the hidden field and the title
        /// sit inside the element marked as designer region 0.
        /// </summary>
        private const string middleHTML = "</div>";
        private const string endHTML = @"
        </div>
    </div>";
        #endregion

        //设计表面模板
        #region 设计表面模板
        protected ITemplate titleLine;
        /// <summary>
        /// The title and content containers use the two-argument constructor, so they render their
        /// children without a wrapping div.
        /// </summary>
        protected ContentTemplate titleControl;
        protected ITemplate contentLine;
        protected ContentTemplate contentControl;

        /// <summary>
        /// With TemplateInstance.Single, controls declared inside the template are reachable
        /// directly from the page.
        /// </summary>
        [TemplateContainer(typeof(ContentTemplate))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateInstance(TemplateInstance.Single)]
        public ITemplate 标题
        {
            get { return titleLine; }
            set { titleLine = value; }
        }

        [TemplateInstance(TemplateInstance.Single)]
        [TemplateContainer(typeof(ContentTemplate))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate 内容
        {
            get { return contentLine; }
            set { contentLine = value; }
        }
        #endregion

        LiteralControl start, middle, end;
        HiddenField hfState;

        //客户端设计器数据支持
        #region 客户端设计器数据支持
        [System.ComponentModel.Description("是否展开")]
        public virtual bool IsOpen
        {
            get
            {
                // Any value other than "1" counts as closed.
                return hfState.Value == "1";
            }
            set
            {
                hfState.Value = value ? "1" : "0";
            }
        }

        [System.ComponentModel.Description("控制的目标元素ID")]
        public virtual string TargetNodeClientID
        {
            // Defaults to "div" from the constructor; it is used only when TargetNodeClientIDJSON
            // has not been set.
            get { return (string)ViewState["TargetNodeClientID"]; }
            set { ViewState["TargetNodeClientID"] = value; }
        }

        [System.ComponentModel.Description("控制的目标元素ID")]
        public virtual string TargetNodeClientIDJSON
        {
            set
            {
                // The value is a JavaScript expression placed verbatim into the button's
                // double-quoted onclick attribute, so double quotes are turned into single quotes.
                // A null value fails here.
                ViewState["TargetNodeClientIDJSON"] = value.Replace('"', '\'');
            }
        }
        #endregion

        //完成布局计算和HTML生成
        #region 布局计算和HTML生成
        public FolderLine()
        {
            // The hidden field exists from construction, so IsOpen can be set from markup before
            // OnInit; it starts in the open state.
            hfState = new HiddenField();
            hfState.ID = "State";
            hfState.Value = "1";
            ViewState["TargetNodeClientID"] = "div"; 
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            
            if(!DesignMode)
            {
                // A posted value overrides the markup setting, and anything other than "1" becomes
                // "0".
                string state = Page.Request[hfState.UniqueID];
                if(!string.IsNullOrEmpty(state) )
                    hfState.Value = state == "1" ? "1" : "0";
            }

            // Children are added in rendering order. The literals carry unbalanced tags, so this
            // sequence must be kept.
            start = new LiteralControl(startHTML);
            this.Controls.Add(start);
            this.Controls.Add(hfState);

            if (titleLine != null)
            {
                titleControl = new ContentTemplate(titleLine, "");
                Controls.Add(titleControl);
            }

            middle = new LiteralControl(middleHTML);
            this.Controls.Add(middle);
            
            if (contentLine != null)
            {
                contentControl = new ContentTemplate(contentLine, "");
                Controls.Add(contentControl);
            }

            end = new LiteralControl(endHTML);
            this.Controls.Add(end);
        }

        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Example: with TargetNodeClientID "div" and no JSON value, the target is
            // document.getElementById('div'), and the button calls
            // folder.chg(this,document.getElementById('div')).
            string target = ViewState["TargetNodeClientIDJSON"] == null ? "document.getElementById('" + TargetNodeClientID + "')" : (string)ViewState["TargetNodeClientIDJSON"];
            string html = string.Format(start.Text, target);
            // The designer region attribute is needed only on the design surface.
            if (!DesignMode) html = html.Replace("_designerRegion=\"0\"", "");

            if (!IsOpen)
            {
                // The closed state uses the other button class and title text. The startup script
                // then hides the target once the page loads.
                html = html.Replace("folderJian", "folderJia");
                html = html.Replace("收缩", "展开");
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), Guid.NewGuid().ToString(),
                    string.Format("folder.hidden({0});\r\n", target), true);
            }

            start.Text = html;
            // Registration is keyed by JSFactory's type and the resource name, so several
            // FolderLines on one page include the script once.
            JSFactory.Instance.LoadJavascriptResoure(this.Page, JSFactory.UniqueType, JSFactory.VS11Script);
            base.OnPreRender(e);
        }
        #endregion
    }
}

namespace Calmenex.Web.UI.WebControls
{
    //设计器
    public class FolderLineDesigner : ControlDesigner
    {
        private FolderLine MyControl
        {
            get
            {
                return (FolderLine)Component;
            }
        }

        public override string GetEditableDesignerRegionContent(EditableDesignerRegion region)
        {
            // Only regions created in GetDesignTimeHtml are BaseDesignerRegion instances; any
            // other region falls back to the base behaviour.
            BaseDesignerRegion templateRegion = region as BaseDesignerRegion;
            if (templateRegion != null)
            {
                ITemplate template = templateRegion.Template;
                if (template != null)
                {
                    IDesignerHost host = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
                    if (host != null)
                    {
                        // Turns the template back into markup text for the designer to edit.
                        return ControlPersister.PersistTemplate(template, host);
                    }
                }
            }
            return base.GetEditableDesignerRegionContent(region);
        }

        public override void SetEditableDesignerRegionContent(EditableDesignerRegion region, string content)
        {
            BaseDesignerRegion templateRegion = region as BaseDesignerRegion;
            if (templateRegion != null)
            {
                IDesignerHost host = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
                // Parses the edited markup into a template and stores it on the control through
                // the property descriptor. It then updates the region's cached copy so later reads
                // see the new content.
                ITemplate t = ControlParser.ParseTemplate(host, content);
                templateRegion.PropertyDescriptor.SetValue(templateRegion.Object, t);
                templateRegion.Template = t;
            }
        }

        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            if (regions == null)
            {
                // Without a region collection, the base designer HTML is returned and no regions
                // are added.
                return base.GetDesignTimeHtml(regions);
            }

            // Regions are indexed in the order they are added, so the title is region 0, matching
            // the _designerRegion="0" attribute in the opening HTML.
            regions.Add(new BaseDesignerRegion(this.MyControl, this.MyControl.标题, TypeDescriptor.GetProperties(this.MyControl)["标题"], new TemplateDefinition(this, "0", Component, "标题")));
            regions.Add(new BaseDesignerRegion(this.MyControl, this.MyControl.内容, TypeDescriptor.GetProperties(this.MyControl)["内容"], new TemplateDefinition(this, "0", Component, "内容")));
            return base.GetDesignTimeHtml();
        }
    }
}
