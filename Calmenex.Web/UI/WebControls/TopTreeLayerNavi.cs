/*
 * Navigation bar control that lays out eight template regions in a fixed tree of div and table
 * elements. The constructor builds the empty tree and assigns class names that stylesheets can
 * target, while the page parser fills the template properties from inner markup elements. OnInit
 * then wraps each template in a ContentTemplate with a label string, places it in its zone, and
 * attaches the zones under the control, whose own tag is a div. The rendered order is the top line
 * and main table inside naviZone, then naviToolZone, naviAppZone and naviBottomZone.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Calmenex.Web.UI.WebControls
{
    /// <summary>
    /// Inner elements are parsed as properties, which is how each template element in markup
    /// reaches its ITemplate property.
    /// </summary>
    [
    ParseChildren(true),
    ]
    public class TopTreeLayerNavi : WebControl, INamingContainer
    {
        /// <summary>
        /// Template fields are set only by the property setters and read in OnInit; a template
        /// missing from markup stays null and is passed to ContentTemplate as null.
        /// </summary>
        protected ITemplate topLine;

        private ITemplate rightZone;

        private ITemplate mainZone;

        private ITemplate leftZone;

        private ITemplate toolboxLine;

        private ITemplate positionZone;

        private ITemplate bottomLine;

        private ITemplate sameLevelZone;

        /// <summary>
        /// These fields hold the fixed element tree built in CreateNaviZones; it is created once
        /// per instance and never replaced.
        /// </summary>
        protected HtmlContainerControl naviZone;

        protected HtmlContainerControl naviZone1;

        protected HtmlContainerControl naviZone2;

        protected HtmlContainerControl naviZone3;

        protected HtmlTable naviTable;

        protected HtmlTableRow naviRow;

        protected HtmlTableCell naviLeftCell;

        protected HtmlTableCell naviItemsCell;

        protected HtmlTableCell naviRightCell;

        protected HtmlContainerControl naviToolZone;

        protected HtmlContainerControl naviAppZone;

        protected HtmlTable naviAppTable;

        protected HtmlTableRow naviAppRow;

        protected HtmlTableCell naviAppLeftCell;

        protected HtmlTableCell naviAppRightCell;

        protected HtmlContainerControl naviBottomZone;

        /// <summary>
        /// TemplateContainer names the type that data-binding expressions in the template see as
        /// their container. A single instance lets page code reach the template's controls
        /// directly, and InnerProperty keeps the template as a child element in markup.
        /// </summary>
        [
        TemplateContainer(typeof(ContentTemplate)),
        TemplateInstance(TemplateInstance.Single),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public ITemplate 顶行
        {
            get
            {
                return topLine;
            }

            set
            {
                this.topLine = value;
            }
        }

        [
        TemplateContainer(typeof(ContentTemplate)),
        TemplateInstance(TemplateInstance.Single),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public ITemplate 左端
        {
            get { return leftZone; }
            set { this.leftZone = value; }
        }

        [
        TemplateContainer(typeof(ContentTemplate)),
        TemplateInstance(TemplateInstance.Single),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public ITemplate 主导航
        {
            get { return mainZone; }
            set { this.mainZone = value; }
        }

        [
        TemplateContainer(typeof(ContentTemplate)),
        TemplateInstance(TemplateInstance.Single),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public ITemplate 右端
        {
            get { return rightZone; }
            set { this.rightZone = value; }
        }

        [
        TemplateContainer(typeof(ContentTemplate)),
        TemplateInstance(TemplateInstance.Single),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public ITemplate 工具行
        {
            get
            {
                return toolboxLine;
            }

            set
            {
                this.toolboxLine = value;
            }
        }

        [
        TemplateContainer(typeof(ContentTemplate)),
        TemplateInstance(TemplateInstance.Single),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public ITemplate 当前位置
        {
            get
            {
                return positionZone;
            }

            set
            {
                this.positionZone = value;
            }
        }

        [
        TemplateContainer(typeof(ContentTemplate)),
        TemplateInstance(TemplateInstance.Single),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public ITemplate 同级位置
        {
            get
            {
                return sameLevelZone;
            }

            set
            {
                this.sameLevelZone = value;
            }
        }

        [
        TemplateContainer(typeof(ContentTemplate)),
        TemplateInstance(TemplateInstance.Single),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public ITemplate 底行
        {
            get
            {
                return bottomLine;
            }

            set
            {
                this.bottomLine = value;
            }
        }

        /// <summary>
        /// The element tree is built before any property is set so OnInit can fill it; an ID given
        /// in markup is assigned after the constructor and replaces 'navi'.
        /// </summary>
        public TopTreeLayerNavi()
        {
            CreateNaviZones();
            this.ID = "navi";
        }

        private void CreateNaviItems()
        {
        }

        private void CreateNaviZones()
        {
            // naviZone is the only container here that gets no class attribute.
            this.naviZone = new HtmlGenericControl("div");
            this.naviZone1 = new HtmlGenericControl("div");
            this.naviZone2 = new HtmlGenericControl("div");
            this.naviZone3 = new HtmlGenericControl("div");
            this.naviTable = new HtmlTable();
            this.naviRow = new HtmlTableRow();
            this.naviLeftCell = new HtmlTableCell();
            this.naviItemsCell = new HtmlTableCell();
            this.naviRightCell = new HtmlTableCell();
            this.naviToolZone = new HtmlGenericControl("div");
            this.naviAppZone = new HtmlGenericControl("div");
            this.naviAppTable = new HtmlTable();
            this.naviAppRow = new HtmlTableRow();
            this.naviAppLeftCell = new HtmlTableCell();
            this.naviAppRightCell = new HtmlTableCell();
            this.naviBottomZone = new HtmlGenericControl("div");

            // naviZone1 wraps naviZone2, which wraps naviZone3 and then the main table with its
            // left, items and right cells; naviZone1 itself is attached to naviZone in OnInit.
            this.naviZone2.Controls.Add(this.naviZone3);
            this.naviZone1.Controls.Add(this.naviZone2);


            this.naviZone3.Controls.Add(this.naviTable);
            this.naviTable.Rows.Add(this.naviRow);
            this.naviRow.Cells.Add(this.naviLeftCell);
            this.naviRow.Cells.Add(this.naviItemsCell);
            this.naviRow.Cells.Add(this.naviRightCell);

            // The second table has two cells, which OnInit fills with the position and same-level
            // templates.
            this.naviAppZone.Controls.Add(this.naviAppTable);
            this.naviAppTable.Rows.Add(this.naviAppRow);
            this.naviAppRow.Cells.Add(this.naviAppLeftCell);
            this.naviAppRow.Cells.Add(this.naviAppRightCell);

            this.naviZone1.Attributes["class"] = "naviZone1";
            this.naviZone2.Attributes["class"] = "naviZone2";
            this.naviZone3.Attributes["class"] = "naviZone3";
            this.naviTable.Attributes["class"] = "naviTable";
            // Border, padding and spacing are zeroed so any spacing comes only from the CSS
            // classes.
            this.naviTable.Border = 0;
            this.naviTable.CellPadding = 0;
            this.naviTable.CellSpacing = 0;
            this.naviRow.Attributes["class"] = "naviRow";
            this.naviLeftCell.Attributes["class"] = "naviLeftCell";
            this.naviItemsCell.Attributes["class"] = "naviItemsCell";
            this.naviRightCell.Attributes["class"] = "naviRightCell";
            this.naviToolZone.Attributes["class"] = "naviToolZone";
            this.naviAppZone.Attributes["class"] = "naviAppZone";
            this.naviAppTable.Attributes["class"] = "naviAppTable";
            this.naviAppTable.Border = 0;
            this.naviAppTable.CellPadding = 0;
            this.naviAppTable.CellSpacing = 0;
            this.naviAppRow.Attributes["class"] = "naviAppRow";
            this.naviAppLeftCell.Attributes["class"] = "naviAppLeftCell";
            this.naviAppRightCell.Attributes["class"] = "naviAppRightCell";
            this.naviBottomZone.Attributes["class"] = "naviBottomZone";

        }

        protected override void OnInit(EventArgs e)
        {
            // The order of adding sets the render order: naviZone receives the top line before
            // naviZone1, and the tool, app and bottom zones follow as siblings.
            this.Controls.Add(naviZone);
            // The templates are already assigned here because the parser sets inner properties
            // before Init runs.
            ContentTemplate topline = new ContentTemplate(topLine, "=顶行=");
            this.naviZone.Controls.Add(topline);
            // The top-line wrapper gets its own class so it can be styled apart from the other
            // regions.
            topline.CssClass = "naviTopLine";
            this.naviLeftCell.Controls.Add(new ContentTemplate(leftZone, "=左="));
            this.naviItemsCell.Controls.Add(new ContentTemplate(mainZone, "=主导航="));
            this.naviRightCell.Controls.Add(new ContentTemplate(rightZone, "=右="));
            this.naviToolZone.Controls.Add(new ContentTemplate(toolboxLine, "=工具箱="));
            this.naviAppLeftCell.Controls.Add(new ContentTemplate(positionZone, "=当前位置="));
            this.naviAppRightCell.Controls.Add(new ContentTemplate(sameLevelZone, "=同级位置="));
            this.naviBottomZone.Controls.Add(new ContentTemplate(bottomLine, "底"));
            this.naviZone.Controls.Add(naviZone1);
            this.Controls.Add(this.naviToolZone);
            this.Controls.Add(this.naviAppZone);
            this.Controls.Add(this.naviBottomZone);

            // Base initialization runs only after the tree is complete.
            base.OnInit(e);
        }

        /// <summary>
        /// WebControl uses this tag for the outer element, so the whole layout renders inside one
        /// div that carries the control's ID and attributes.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }
    }
}
