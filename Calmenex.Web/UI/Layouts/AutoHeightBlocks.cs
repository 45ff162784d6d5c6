/*
 * Renders a templated web control as an outer div holding a title, a top fieldset and a row of
 * left, right and center zones, and writes a footer div right after that div. Client script then
 * sizes the center row so the whole layout fits its container. Templates set from markup become
 * ContentTemplate children, in OnInit or, in design mode, in Render, and RenderContents writes
 * each present child inside its own styled wrapper. The visibility flags, MinHeight and
 * AutoExpandHeight only change which markup and script hooks are written. Off-screen marquee
 * elements start the script, which recomputes heights every 200 ms.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.ComponentModel;
using Calmenex.Web.UI.WebControls;
using System.Drawing.Design;

namespace Calmenex.Web.UI.Layouts
{
    /// <summary>
    /// <para>{@zh 按指定的设置来实现上中(标题、顶部)下(底部)以及左中右(左边、内容、右边)的布局。}</para> 
    /// <para>{@en Implements the upper middle(the title is a title , upper part), the lower(underside),
    /// Left Center and Right(left,content,right) layout according to the specified settings.}</para>
    /// <para>{@so [{字符串:AutoHeight_T003}/Calmenex_Web_UI_Layouts_AutoHeightBlocks/showimage.htm]}</para>
    /// </summary>
    [ParseChildren(true)]
    [ToolboxData("<{0}:AutoHeightBlocks runat=\"server\" AutoExpandHeight=\"False\" MinHeight=\"-1\">\r\n        " + 
        "<标题></标题><内容></内容></{0}:AutoHeightBlocks>")]
    [Designer(typeof(AutoHeightBlocksDesigner))]
    [PersistChildren(false)]
    public class AutoHeightBlocks : WebControl,INamingContainer
    {
        /// <summary>
        /// <para>{@zh 创建一个 Calmenex_Web_UI_Layouts_AutoHeightBlocks 对象实例。}</para> 
        /// <para>{@en Creates a new Calmenex_Web_UI_Layouts_AutoHeightBlocks instance.}</para>
        /// </summary>
        public AutoHeightBlocks()
        {
            // Height 100% lets the outer div take its parent's height; the client script caps the
            // layout at that parent height when it sizes the center row.
            this.Attributes["style"] = "height:100%;";
            if (this.DesignMode)
            {
                // In design mode the left and right styles are rebuilt with only a float rule.
                // This replaces the defaults set by the field initializers, which run before this
                // constructor body.
                leftStyle = new StyleCss("左边", "float:left;");
                rightStyle = new StyleCss("右边", "float:right;");
            }
        }
        #region Template indexed properties

        #region 属性
        /// <summary>
        /// <para>{@zh 布局标题区。}</para> 
        /// <para>{@en Layout title.}</para>
        /// <para>{@so 标题;ControlType}</para>
        /// </summary>
        [Browsable(false)]
        [TemplateInstance(TemplateInstance.Single)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ContentTemplate))]
        public ITemplate 标题
        {
            // The template is only stored here. LoadTemplate turns a non-null template into a
            // ContentTemplate child, and a null one leaves that zone with no template content.
            get { return this.titleZone; }
            set { this.titleZone = value; }
        }

        /// <summary>
        /// <para>{@zh 布局最上占满整个控件宽度的区域。}</para> 
        /// <para>{@en Layout top which occupying the entire width of the control zone.}</para>
        /// <para>{@so 顶部;ControlType}</para>
        /// </summary>
        [Browsable(false)]
        [TemplateInstance(TemplateInstance.Single)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ContentTemplate))]
        public ITemplate 顶部
        {
            get { return this.topZone; }
            set { this.topZone = value; }
        }

        /// <summary>
        /// <para>{@zh 布局最左边的区域。}</para> 
        /// <para>{@en Layout in the leftmost zone.}</para>
        /// <para>{@so 左边;ControlType}</para>
        /// </summary>
        [Browsable(false)]
        [TemplateInstance(TemplateInstance.Single)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ContentTemplate))]
        public ITemplate 左边
        {
            get { return this.leftZone; }
            set { this.leftZone = value; }
        }

        /// <summary>
        /// <para>{@zh 布局中间部分的区域。}</para> 
        /// <para>{@en Layout middle part of a area}</para>
        /// <para>{@so 内容;ControlType}</para>
        /// </summary>
        [Browsable(false)]
        [TemplateInstance(TemplateInstance.Single)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ContentTemplate))]
        public ITemplate 内容
        {
            get { return this.centerZone; }
            set { this.centerZone = value; }
        }

        /// <summary>
        /// <para>{@zh 布局最右边的区域。}</para> 
        /// <para>{@en Layout on the far right of the region.}</para>
        /// <para>{@so 右边;ControlType}</para>
        /// </summary>
        [Browsable(false)]
        [TemplateInstance(TemplateInstance.Single)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ContentTemplate))]
        public ITemplate 右边
        {
            get { return this.rightZone; }
            set { this.rightZone = value; }
        }

        /// <summary>
        /// <para>{@zh 布局最下面占满整个控件宽度的区域。}</para> 
        /// <para>{@en Layout at the bottom which occupying the entire width of a region.}</para>
        /// <para>{@so 底部;ControlType}</para>
        /// </summary>
        [Browsable(false)]
        [TemplateInstance(TemplateInstance.Single)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ContentTemplate))]
        public ITemplate 底部
        {
            get { return this.footerZone; }
            set { this.footerZone = value; }
        }

        #endregion

        #region 样式
        /// <summary>
        /// <para>{@zh 设置布局标题区域的样式。}</para> 
        /// <para>{@en Set the style of layout title area}</para>
        /// <para>{@so 标题样式;PropertyType}</para>
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public StyleCss 标题样式
        {
            get { return titleStyle.IsDefaultToNull(); }
            set
            {
                // Style and CssClass are copied into the existing field rather than replacing it,
                // so the first constructor argument the field was built with is kept. A null value
                // throws here.
                titleStyle.Style = value.Style;
                titleStyle.CssClass = value.CssClass;
            }
        }
        /// <summary>
        /// <para>{@zh 设置布局最上占满整个控件宽度的区域的样式。}</para> 
        /// <para>{@en Set layouts the highest style in the total width of the control zone.}</para>
        /// <para>{@so 顶部样式;PropertyType}</para>
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public StyleCss 顶部样式
        {
            get { return topStyle.IsDefaultToNull(); }
            set
            {
                topStyle.Style = value.Style;
                topStyle.CssClass = value.CssClass;
            }
        }
        /// <summary>
        /// <para>{@zh 设置布局最左边区域的样式。}</para> 
        /// <para>{@en Layout at the leftmost area style.}</para>
        /// <para>{@so 左边样式;PropertyType}</para>
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public StyleCss 左边样式
        {
            get { return leftStyle.IsDefaultToNull(); }
            set
            {
                leftStyle.Style = value.Style;
                leftStyle.CssClass = value.CssClass;
            }
        }
        /// <summary>
        /// <para>{@zh 设置布局中间部分区域的样式。}</para> 
        /// <para>{@en Set layout the middle part of the style area.}</para>
        /// <para>{@so 内容样式;PropertyType}</para>
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public StyleCss 内容样式
        {
            get { return contentStyle.IsDefaultToNull(); }
            set
            {
                contentStyle.Style = value.Style;
                contentStyle.CssClass = value.CssClass;
            }
        }
        /// <summary>
        /// <para>{@zh 设置布局最右边区域的样式。}</para> 
        /// <para>{@en Set the rightmost area style of a layout.}</para>
        /// <para>{@so 右边样式;PropertyType}</para>
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public StyleCss 右边样式
        {
            get { return rightStyle.IsDefaultToNull(); }
            set
            {
                rightStyle.Style = value.Style;
                rightStyle.CssClass = value.CssClass;
            }
        }

        /// <summary>
        /// <para>{@zh 设置布局最下面占满整个控件宽度的区域。}</para> 
        /// <para>{@en Set the layout at the bottom which occupying the entire width of a region.}</para>
        /// <para>{@so 底部样式;PropertyType}</para>
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public StyleCss 底部样式
        {
            get { return footerStyle.IsDefaultToNull(); }
            set
            {
                footerStyle.Style = value.Style;
                footerStyle.CssClass = value.CssClass;
            }
        }
        #endregion
        #endregion

        #region

        #region content zone properties

        /// <summary>
        /// Templates parsed from the inner properties; any of them is null when the markup omits
        /// that zone.
        /// </summary>
        protected ITemplate titleZone;
        protected ITemplate topZone;
        protected ITemplate leftZone;
        protected ITemplate centerZone;
        protected ITemplate rightZone;
        protected ITemplate footerZone;

        /// <summary>
        /// Child containers built by LoadTemplate, one per non-null template; rendering checks each
        /// for null before calling RenderControl.
        /// </summary>
        protected ContentTemplate titleControl;
        protected ContentTemplate topControl;
        protected ContentTemplate leftControl;
        protected ContentTemplate centerControl;
        protected ContentTemplate rightControl;
        protected ContentTemplate footerControl;

        /// <summary>
        /// Per-zone styles that ToString writes into the opening tags. Render and RenderContents
        /// may overwrite Style with display:none, and that change stays on the field.
        /// </summary>
        protected StyleCss titleStyle = new StyleCss("标题", "border:none; margin:0px; padding:0px;");
        protected StyleCss topStyle = new StyleCss("顶部", "border:none; margin:0px; padding:0px;");
        protected StyleCss leftStyle = new StyleCss("左边", "width:100px;", "float:left; height:100%; overflow:hidden;");
        protected StyleCss contentStyle = new StyleCss("内容", "", "height:100%; overflow:auto;");
        protected StyleCss rightStyle = new StyleCss("右边", "width:100px;", "float:right; height:100%; overflow:hidden;");
        protected StyleCss footerStyle = new StyleCss("底部", "");

        protected bool isAutoExpandHeight = false;
        /// <summary>
        /// -1 means no minimum. Render writes any other value as a px minheight attribute on the
        /// outer div, e.g. 300 becomes minheight="300px".
        /// </summary>
        protected int minHeight = -1;
        protected bool isOutputLeft = true;
        protected bool isOutputRight = true;
        protected bool isOutputFooter = true;
        protected Unit leftWidth = new Unit("100px");
        protected Unit rightWidth = new Unit("100px");
        protected string titleHTML = "标题区";
        protected string footerText = "&nbsp;";

        #endregion

        #region 属性
        /// <summary>
        /// <para>{@zh 是否呈现左端为NO,右端为3部分。}</para> 
        /// <para>{@en Presents left terminal to whether it is NO, the right top is third part.}</para>
        /// <para>{@so 左端是否呈现;PropertyType}</para>
        /// </summary>
        [Description("左端是否呈现")]
        public bool LeftVisible
        {
            // When false, RenderContents skips the left wrapper and its template, even if a left
            // template was given.
            get { return isOutputLeft; }
            set { isOutputLeft = value; }
        }

        /// <summary>
        /// <para>{@zh 是否呈现右端为NO,左端为3部分。}</para> 
        /// <para>{@en Presents right top to whether it is NO, the left top is third part.}</para>
        /// <para>{@so 右端是否呈现;PropertyType}</para>
        /// </summary>
        [Description("右端是否呈现")]
        public bool RightVisible
        {
            get { return isOutputRight; }
            set { isOutputRight = value; }
        }

        /// <summary>
        /// <para>{@zh 是否呈现底端为NO,顶端为3部分。}</para> 
        /// <para>{@en Presents bottom to whether it is NO, the top top is third part.}</para>
        /// <para>{@so 底端是否呈现;PropertyType}</para>
        /// </summary>
        [Description("底端是否呈现")]
        public bool FooterVisible
        {
            // When false outside design mode, Render still writes the footer div but with
            // display:none. The script then measures a zero footer height and applies no negative
            // margin.
            get { return isOutputFooter; }
            set { isOutputFooter = value; }
        }

        /// <summary>
        /// <para>{@zh 整体内容的最小高度，-1表示不指定。}</para> 
        /// <para>{@en Integral content of the minimum height is-1 unspecified.}</para>
        /// <para>{@so 最小高度;PropertyType}</para>
        /// </summary>
        [Description("整体内容的最小高度，-1表示不指定，单位：px")]
        public int MinHeight
        {
            get { return minHeight; }
            set { minHeight = value; }
        }

        /// <summary>
        /// <para>{@zh 项目值，是否展开整体内容的完整高度。}</para> 
        /// <para>{@en Project value, whether to expand the integral content of complete level.}</para>
        /// <para>{@so 展开内容;PropertyType}</para>
        /// </summary>
        [Description("是否展开整体内容的完整高度")]
        public bool AutoExpandHeight
        {
            // Chooses which script hook is written. True puts a marquee inside the center span
            // that grows the container to fit the content. False puts one after the center zone
            // that only fits the center row into the available height.
            get { return isAutoExpandHeight; }
            set { isAutoExpandHeight = value; }
        }

        #endregion

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Outside design mode the templates are instantiated here, so their children are in
            // the control tree before later page stages. Design mode defers this to Render.
            if (!DesignMode) LoadTemplate();
            // The fixed key and page type register the script once per page, even when the page
            // holds several of these controls.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "Calmenex_Web_UI_Layouts_AutoHeightBlocks", JSResource, true);
        }

        private void LoadTemplate()
        {
            // Children are added in a fixed order, but Render and RenderContents write each one
            // through its own field, so the Controls order does not decide the output order.
            if (titleZone != null)
            {
                titleControl = new ContentTemplate(titleZone,"");
                this.Controls.Add(titleControl);
            }
            if (topZone != null)
            {
                topControl = new ContentTemplate(topZone,"");
                this.Controls.Add(topControl);
            }
            if (leftZone != null)
            {
                leftControl = new ContentTemplate(leftZone,"");
                this.Controls.Add(leftControl);
            }
            if (centerZone != null)
            {
                centerControl = new ContentTemplate(centerZone,"");
                this.Controls.Add(centerControl);
            }
            if (rightZone != null)
            {
                rightControl = new ContentTemplate(rightZone,"");
                this.Controls.Add(rightControl);
            }
            if (footerZone != null)
            {
                footerControl = new ContentTemplate(footerZone,"");
                this.Controls.Add(footerControl);
            }
        }

        #region render
        private const string title01 = @"<div{0}";
        /// <summary>
        /// Clicking the title calls TitleCake, which walks three parents up from this div. If that
        /// ancestor's class contains the left or right zone name, it toggles the ancestor's width.
        /// A 100px zone has offsetWidth 100, which is not under 30, so it shrinks to 16px; the next
        /// click restores the stored 100px.
        /// </summary>
        private const string title02 = " onclick=\"Calmenex_Web_UI_Layouts_AutoHeightBlocks.TitleCake(this);\"><div class=\"ewTitle\" _designerRegion=\"0\">";
        private const string title03 = @"</div>
            </div>";
        /// <summary>
        /// The first, empty fieldset is the spacer the script reads as fields[0] and resizes to the
        /// footer height. The second is the top zone, fields[1], whose height is subtracted from
        /// the center row. top02 closes the top zone and opens the center row div that tLast02
        /// closes.
        /// </summary>
        private const string top01 = @"<fieldset style=""border:none; height:0px; margin:0px; padding:0px; display:none; overflow:hidden;""></fieldset><fieldset{0} _designerRegion=""1"">";
        private const string top02 = @"</fieldset><div>";
        private const string tLeft01 = @"
            <div{0} _designerRegion=""2"">";
        private const string tLeft02 = @"</div>";
        private const string tRight01 = @"
            <div{0} _designerRegion=""3"">";
        private const string tRight02 = @"</div>";
        private const string tContent01 = @"
            <div{0}><span _designerRegion=""4"">";
        private const string tContent02 = @"</span></div>";
        /// <summary>
        /// The off-screen marquee's onstart handler stops it and passes its parent, the center
        /// span, to StartAutoExpandContentHeight. That function sizes the row like StartAutoHeight.
        /// After its first tick, whenever the center div's scrollHeight differs from its
        /// offsetHeight, it sets the container height to its height plus span height minus center
        /// div height, e.g. 600 + 900 - 500 = 1000px, raised to minheight when below it.
        /// </summary>
        private const string tAutoExpandContentHeight = @"
            <marquee style=""position:absolute; top:-200px; left:-200px; height:20px; width:100px;"" onstart=""this.stop(); Calmenex_Web_UI_Layouts_AutoHeightBlocks.StartAutoExpandContentHeight(this.parentNode);"" loop=""1""></marquee>";
        /// <summary>
        /// The same hook for normal mode: this marquee sits after the center zone inside the center
        /// row, so StartAutoHeight receives the marquee and takes its parent as that row.
        /// </summary>
        private const string tLast01 = @"<marquee style=""position:absolute; top:-200px; left:-200px; height:20px; width:100px;"" onstart=""this.stop(); Calmenex_Web_UI_Layouts_AutoHeightBlocks.StartAutoHeight(this)"" loop=""1"">===</marquee>

";
        private const string tLast02 =
@"<div style=""clear:both;""></div>
        </div>";

        /// <summary>
        /// The footer is written after the outer div closes, so the script finds it as the outer
        /// div's nextSibling.
        /// </summary>
        private const string tFooter01 = @"<div{0} _designerRegion=""5"">
        ";
        private const string tFooter02 = "</div>\r\n";

        protected override void Render(HtmlTextWriter writer)
        {
            // Design mode skips LoadTemplate in OnInit, so the children are built here instead.
            if (DesignMode) LoadTemplate();
            if (minHeight != -1)
            {
                Attributes["minheight"] = minHeight.ToString() + "px";
            }
            writer.Write(string.Format("<!--***********布局开始 {0}*************-->\r\n",this.ID) );
            // Writes the outer div with its attributes, including style and minheight, and calls
            // RenderContents for the inner zones.
            base.Render(writer);
            if (!(DesignMode || isOutputFooter))
                footerStyle.Style = "display:none;";
            writer.Write(string.Format(tFooter01, footerStyle.ToString()));
            if (footerControl != null) footerControl.RenderControl(writer);
            writer.Write(tFooter02);
            writer.Write(string.Format("\r\n<!--***********布局结束 {0}*************-->",this.ID));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            //head
            if (topControl == null) topStyle.Style = "display:none;";
            // Outside design mode the spacer and top fieldset open before the title, which puts
            // the title inside the top zone the script measures; in design mode they open after
            // it. A missing top template hides the top fieldset by overwriting its style.
            if (!DesignMode) writer.Write(string.Format(top01, topStyle.ToString()));
            if (titleControl != null)
            {
                writer.Write(string.Format(title01, titleStyle.ToString()));
                writer.Write(title02);
                titleControl.RenderControl(writer);
                writer.Write(title03);
            }
            if (DesignMode) writer.Write(string.Format(top01, topStyle.ToString()));
            if (topControl != null)topControl.RenderControl(writer);
            writer.Write(top02);
            // The floated side zones are written before the center div, so the center div, written
            // after them, flows beside them.
            if (isOutputLeft && leftControl != null)
            {
                writer.Write(string.Format(tLeft01, leftStyle.ToString()));
                leftControl.RenderControl(writer);
                writer.Write(tLeft02);
            }
            if (isOutputRight && rightControl != null)
            {
                writer.Write(string.Format(tRight01, rightStyle.ToString()));
                rightControl.RenderControl(writer);
                writer.Write(tRight02);
            }
            // The center wrapper is always written, even with no center template, because the
            // expand script navigates from the span inside it.
            writer.Write(string.Format(tContent01,contentStyle.ToString()));
            if (isAutoExpandHeight && !DesignMode) writer.Write(tAutoExpandContentHeight);
            if(centerControl != null) centerControl.RenderControl(writer);
            writer.Write(tContent02);
            // Design mode gets neither marquee, so no sizing script runs in the designer.
            if(!isAutoExpandHeight && !DesignMode) writer.Write(tLast01 );
            // Clears the floats and closes the center row div opened by top02.
            writer.Write(tLast02);
        }

        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }
        #endregion

        #region resource

        /// <summary>
        /// Defines one global object whose functions are called from inline handlers in the markup.
        /// Every 200 ms, StartAutoHeight takes the footer height as moveHeight and pulls the outer
        /// div up by it with a negative margin. The center row gets min(outer, parent height) minus
        /// top height minus moveHeight, floored at 0: e.g. 600 - 50 - 40 = 510px. The spacer is set
        /// to moveHeight, and up to five earlier siblings are reset to 100% height. Each start
        /// first clears the timer kept on the row.
        /// </summary>
        private static string JSResource = @"
Calmenex_Web_UI_Layouts_AutoHeightBlocks = new function(){
    this.TitleCake = function(me){
        me.zz=me.parentNode.parentNode.parentNode;
        me.zzcc=me.zz.className;
        if(me.zzcc.indexOf('左边') != -1 || me.zzcc.indexOf('右边') != -1){ 
            if(me.zz.LoadWidth == null)me.zz.LoadWidth=parseInt(me.zz.style.width);  
            me.zz.style.width = (me.zz.offsetWidth < 30 ? me.zz.LoadWidth : 16) + 'px';
        }
    }
    this.StartAutoExpandContentHeight = function(me){
        var contentBody=me,contentZone=me.parentNode,centerLine = contentZone.parentNode,zone=centerLine.parentNode;
        var zoneUper = zone.parentNode; fields = zone.getElementsByTagName('fieldset');
        var topSplit = fields[0], topZone = fields[1],footer=zone.nextSibling;topSplit.style.display = 'block';
        var minheight = parseInt(zone.minheight,10);
        window.clearInterval(centerLine.Timer);centerLine.Timer=window.setInterval(function(){
            if(centerLine.HeightOK){if(contentZone.scrollHeight == contentZone.offsetHeight)return;
                var targetHeight = zoneUper.offsetHeight + (contentBody.offsetHeight - contentZone.offsetHeight);
                zoneUper.style.height = ((!isNaN(minheight) && targetHeight < minheight) ? minheight : (targetHeight > 0 ? targetHeight : zoneUper.style.height)) + 'px';
            }
            var moveHeight = (footer && footer.offsetHeight > 0 ? footer.offsetHeight : 0);
            zone.style.marginTop = '-' + moveHeight + 'px';
            var targetHeight = zone.offsetHeight > zone.parentNode.offsetHeight ? zone.parentNode.offsetHeight : zone.offsetHeight;
            var height = (targetHeight - topZone.offsetHeight - moveHeight);
            if(moveHeight > 0)topSplit.style.height = (moveHeight - 1) + 'px';
            window.setTimeout(function(){topSplit.style.height = moveHeight + 'px';},0);
            centerLine.style.height = (height > 0 ? height : 0) + 'px'; 
            var next = contentZone,i=0;while(next != null && i++ < 5){if(next.style){next.style.height = 'auto'; next.style.height = '100%';}next = next.previousSibling; }
            centerLine.HeightOK = true;
        },200);
    }
    this.StartAutoHeight = function(me){
        var centerLine = me.parentNode,zone=centerLine.parentNode, fields = zone.getElementsByTagName('fieldset');
        var topSplit = fields[0], topZone = fields[1],footer=zone.nextSibling;topSplit.style.display = 'block';
        window.clearInterval(centerLine.Timer);centerLine.Timer=window.setInterval(function(){
            var moveHeight = (footer && footer.offsetHeight > 0 ? footer.offsetHeight : 0);
            zone.style.marginTop = '-' + moveHeight + 'px';
            var targetHeight = zone.offsetHeight > zone.parentNode.offsetHeight ? zone.parentNode.offsetHeight : zone.offsetHeight;
            var height = (targetHeight - topZone.offsetHeight - moveHeight);
            topSplit.style.height = (moveHeight) + 'px';
            window.setTimeout(function(){topSplit.style.height = (moveHeight+1) + 'px';topSplit.style.height = moveHeight + 'px';},0);
            centerLine.style.height = (height > 0 ? height : 0) + 'px'; 
            var next = me.previousSibling,i=0;while(next != null && i++ < 5){if(next.style){next.style.height = 'auto'; next.style.height = '100%';}next = next.previousSibling; }
        },200);
    }
}
";
        #endregion
        #endregion
    }
}
