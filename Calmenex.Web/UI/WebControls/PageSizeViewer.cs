/*
 * Pager user control whose markup must supply LinkButtons btnFirst, btnPrevious, btnNext and
 * btnLast, a DropDownList ddlNextPage, and four labels with the IDs used below. OnLoad attaches
 * the move handlers, which postback events then call; each handler changes CurrentPageIndex and
 * raises PageChanged so the host can reload its data. PageSize, RecordCount and CurrentPageIndex
 * live in ViewState and survive postbacks, and the index is clamped to 1..PageCount whenever it is
 * read or written. OnPreRender runs after those handlers and fills the labels, sets button state
 * and rebuilds the page list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calmenex.Security;
using System.Web.UI.HtmlControls;

namespace Calmenex.Web.UI.WebControls
{
    public class PageSizeViewer : UserControl
    {
        #region 当前登录用户
        private ILoginUser loginUser;
        /// <summary>
        /// 当前登录用户——非ViewState
        /// </summary>
        public virtual ILoginUser LoginUser
        {
            get
            {
                if (loginUser == null)
                {
                    // Read on first access and kept for this control instance.
                    loginUser = CurrentLoginUserReader.Instance;
                }
                return loginUser;
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 切页处理
        /// </summary>
        public event EventHandler PageChanged
        {
            // Handlers are stored in the control's Events list under the static EventPageChanged
            // key rather than in a delegate field.
            add { Events.AddHandler(EventPageChanged, value); }
            remove { Events.RemoveHandler(EventPageChanged, value); }
        }
        protected virtual void RaisePageChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[EventPageChanged];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region 控件实例

        /// <summary>
        /// Each accessor searches by ID on every call and returns null if the markup has no control
        /// of that ID and type, which makes OnLoad throw.
        /// </summary>
        protected LinkButton btnFirst
        {
            get { return this.FindControl("btnFirst") as LinkButton; }
        }

        /// <summary>
        /// 跳转到上一页
        /// </summary>
        protected LinkButton btnPrevious
        {
            get { return this.FindControl("btnPrevious") as LinkButton; }
        }

        /// <summary>
        /// 跳转到下一页
        /// </summary>
        protected LinkButton btnNext
        {
            get { return this.FindControl("btnNext") as LinkButton; }
        }

        /// <summary>
        /// 跳转到尾页
        /// </summary>
        protected LinkButton btnLast
        {
            get { return this.FindControl("btnLast") as LinkButton; }
        }

        /// <summary>
        /// 跳转到某一页
        /// </summary>
        protected DropDownList ddlNextPage
        {
            get { return this.FindControl("ddlNextPage") as DropDownList; }
        }

        /// <summary>
        /// 当前页面大小
        /// </summary>
        protected Label lblPageSize
        {
            get { return this.FindControl("lblPageSize") as Label; }
        }

        /// <summary>
        /// 记录总数
        /// </summary>
        protected Label lblRecordCount
        {
            get { return this.FindControl("lblRecordCount") as Label; }
        }

        /// <summary>
        /// 当前页序号
        /// </summary>
        protected Label lblCurrent
        {
            get { return this.FindControl("lblCurrent") as Label; }
        }

        /// <summary>
        /// 总页码
        /// </summary>
        protected Label lblTotal
        {
            get { return this.FindControl("lblTotal") as Label; }
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // Wired on every request because the control tree is rebuilt each time; it must happen
            // in Load, since postback Command and SelectedIndexChanged events are raised after
            // Load.
            btnFirst.Command += new CommandEventHandler(btnMove_Command);
            btnPrevious.Command += new CommandEventHandler(btnMove_Command);
            btnNext.Command += new CommandEventHandler(btnMove_Command);
            btnLast.Command += new CommandEventHandler(btnMove_Command);
            ddlNextPage.SelectedIndexChanged += new EventHandler(ddlNextPage_SelectedIndexChanged);
            base.OnLoad(e);
        }


        /// <summary>
        /// Runs after postback handlers, so the labels and list show the index those handlers set.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            //显示导航信息
            SetView();

            //设置跳转框
            ddlNextPage.Items.Clear();
            // The list is rebuilt as 1..PageCount each time, and with no records PageCount is 0,
            // so the list stays empty. The entry equal to the clamped current index is selected.
            for (int i = 0; i < PageCount; i++)
            {
                string pageName = (i + 1).ToString();
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(pageName, pageName);
                if (i + 1 == CurrentPageIndex)
                    item.Selected = true;
                ddlNextPage.Items.Add(item);
            }

            base.OnPreRender(e);
        }

        /// <summary>
        /// 切换到某一页
        /// </summary>
        protected virtual void ddlNextPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            int idx = CurrentPageIndex;
            // TryParse writes 0 to idx when the value is not a number, and the setter then clamps
            // 0 to page 1.
            int.TryParse(ddlNextPage.SelectedValue, out idx);
            CurrentPageIndex = idx;
            PageNumberChange();
        }

        /// <summary>
        /// 设置本页面所有控件状态
        /// </summary>
        protected virtual void SetView()
        {
            lblCurrent.Text = CurrentPageIndex.ToString();
            lblTotal.Text = PageCount.ToString();
            lblPageSize.Text = PageSize.ToString();
            lblRecordCount.Text = RecordCount.ToString();

            // Class names ending in an underscore go with disabled buttons. One page or none
            // disables every button; the first page disables only First and Previous, and the last
            // page disables only Next and Last.
            if (PageCount <= 1)
            {
                //只有一页的时候
                btnFirst.CssClass = " inline-block btn p1_";
                btnFirst.Enabled = false;
                btnPrevious.CssClass = " inline-block btn p2_";
                btnPrevious.Enabled = false;
                btnNext.CssClass = " inline-block btn p3_";
                btnNext.Enabled = false;
                btnLast.CssClass = " inline-block btn p4_";
                btnLast.Enabled = false;
            }
            else if (CurrentPageIndex == 1)
            {
                //当前为第一页
                btnFirst.CssClass = " inline-block btn p1_";
                btnFirst.Enabled = false;
                btnPrevious.CssClass = " inline-block btn p2_";
                btnPrevious.Enabled = false;
                btnNext.CssClass = " inline-block btn p3";
                btnNext.Enabled = true;
                btnLast.CssClass = " inline-block btn p4";
                btnLast.Enabled = true;
            }
            else if (CurrentPageIndex == PageCount)
            {
                //当前为最后一页
                btnFirst.CssClass = " inline-block btn p1";
                btnFirst.Enabled = true;
                btnPrevious.CssClass = " inline-block btn p2";
                btnPrevious.Enabled = true;
                btnNext.CssClass = " inline-block btn p3_";
                btnNext.Enabled = false;
                btnLast.CssClass = " inline-block btn p4_";
                btnLast.Enabled = false;
            }
            else
            {
                //当前既不是第一页也不是最后一页
                btnFirst.CssClass = " inline-block btn p1";
                btnFirst.Enabled = true;
                btnPrevious.CssClass = " inline-block btn p2";
                btnPrevious.Enabled = true;
                btnNext.CssClass = " inline-block btn p3";
                btnNext.Enabled = true;
                btnLast.CssClass = " inline-block btn p4";
                btnLast.Enabled = true;
            }
        }

        /// <summary>
        /// 总页面数
        /// </summary>
        public virtual int PageCount
        {
            get
            {
                // Rounds up so a partial last page counts: 45 records at 20 per page gives 2.25,
                // so 3 pages; 0 records gives 0 pages.
                return (int)Math.Ceiling(RecordCount * 1.0 / PageSize);
            }
        }

        public virtual int PageSize
        {
            get
            {
                int defPageSize = 20;
                // Falls back to 20 per page until a value is stored.
                return ViewState["PageSize"] == null ? defPageSize : (int)ViewState["PageSize"];
            }
            set
            {
                ViewState["PageSize"] = value;
            }
        }

        /// <summary>
        /// 符合条件的记录总数
        /// </summary>
        public virtual int RecordCount
        {
            get
            {
                return ViewState["RecordCount"] == null ? 0 : (int)ViewState["RecordCount"];
            }
            set
            {
                ViewState["RecordCount"] = value;
                // Reassigning the index runs its setter against the new PageCount, which pulls a
                // stored index down when the record count shrinks. For example, with a stored
                // index of 5, setting RecordCount to 30 at 20 per page gives 2 pages, so 2 is
                // stored.
                CurrentPageIndex = CurrentPageIndex;   //通过判断这个值 更新  CurrentPageIndex 
            }
        }

        /// <summary>
        /// 当前页
        /// </summary>
        public virtual int CurrentPageIndex
        {
            get
            {
                int _CurrentPageIndex = ViewState["CurrentPageIndex"] == null ? 1 : (int)ViewState["CurrentPageIndex"];
                // The upper clamp applies only when at least one page exists, so with 0 records a
                // stored value of 3 is still read as 3.
                if (_CurrentPageIndex >= PageCount && PageCount > 0)
                    return PageCount;
                if (_CurrentPageIndex <= 0)
                    return 1;
                return _CurrentPageIndex;
            }
            set
            {
                int _CurrentPageIndex = value;
                // Values below 1 become 1, and values at or above PageCount become PageCount; with
                // 0 pages a requested 1 is stored as 0, which the getter then reads as 1.
                if (_CurrentPageIndex <= 0)
                    _CurrentPageIndex = 1;
                else if (_CurrentPageIndex >= PageCount)
                    _CurrentPageIndex = PageCount;

                ViewState["CurrentPageIndex"] = _CurrentPageIndex;
            }
        }

        /// <summary>
        /// 翻页按钮处理
        /// </summary>
        protected virtual void btnMove_Command(object sender, CommandEventArgs e)
        {
            // Previous and Next start from the clamped getter value and rely on the setter to keep
            // the result in range; an unknown command name leaves the index unchanged.
            switch (e.CommandName)
            {
                case "First":
                    CurrentPageIndex = 1;
                    break;
                case "Previous":
                    CurrentPageIndex = CurrentPageIndex - 1;
                    break;
                case "Next":
                    CurrentPageIndex = CurrentPageIndex + 1;
                    break;
                case "Last":
                    CurrentPageIndex = PageCount;
                    break;
            }
            // The event is raised after every command, even when the index did not change.
            PageNumberChange();
        }

        /// <summary>
        /// One key object is shared by all instances and identifies this event in each instance's
        /// Events list.
        /// </summary>
        protected static readonly object EventPageChanged = new object();

        protected virtual void PageNumberChange()
        {
            // Overridable so a subclass can add work around the notification; the base version
            // only raises PageChanged.
            RaisePageChanged(new EventArgs());
        }

    }
}
