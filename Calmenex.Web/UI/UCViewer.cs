/*
 * User control base offering the same log writer, login user, error transfer and alert helpers as
 * PageControler, for controls placed on pages. Its login user comes from the hosting PageControler
 * when there is one, so a page and its controls share a single user object; otherwise it is read
 * directly. Values are cached in fields per control instance and are not kept in ViewState.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calmenex.Log;
using Calmenex.Security;

namespace Calmenex.Web.UI
{
    public class UCViewer : UserControl
    {
        #region 日志
        private ILogWriter logWriter;
        /// <summary>
        /// 日志书写器(非ViewState)
        /// </summary>
        public virtual ILogWriter LogWriter
        {
            get
            {
                if (logWriter == null) logWriter = LogFactory.NewLogWriter();
                return logWriter;
            }
        }
        #endregion
        #region 当前登录用户
        private ILoginUser loginer = null;
        /// <summary>
        /// 当前登录用户——次属性非ViewState
        /// </summary>
        public virtual ILoginUser Loginer
        {
            get
            {
                if (loginer == null)
                {
                    // Reusing the page's LoginUser means the user is read once per page, not once
                    // per control.
                    if (this.Page is PageControler)
                        loginer = (this.Page as PageControler).LoginUser;
                    else
                        loginer = CurrentLoginUserReader.Instance;
                }
                return loginer;
            }
        }

        /// <summary>
        /// 当前登录用户——次属性非ViewState
        /// </summary>
        public virtual ILoginUser CurrentLoginUser
        {
            get
            {
                // Another name for Loginer; both return the same cached object.
                return Loginer;
            }
        }
        #endregion

        #region 错误跳转
        /// <summary>
        /// 跳转到错误页面Error.aspx
        /// </summary>
        /// <param name="errorCode">错误号</param>
        /// <param name="errorMessage">错误信息</param>
        public void ErrorTransfer(string errorCode, string errorMessage)
        {
            // Unlike the page version, there is no check for already being on ~/Error.aspx here;
            // the values travel in HttpContext.Items across Server.Transfer, which ends the
            // current page's execution.
            HttpContext.Current.Items["ErrorCode"] = errorCode;
            HttpContext.Current.Items["ErrorMessage"] = errorMessage;
            HttpContext.Current.Server.Transfer("~/Error.aspx");
        }
        /// <summary>
        /// 跳转到错误页面Error.aspx
        /// </summary>
        /// <param name="errorMessage">错误信息</param>
        public void ErrorTransfer(string errorMessage)
        {
            HttpContext.Current.Items["ErrorMessage"] = errorMessage;
            HttpContext.Current.Server.Transfer("~/Error.aspx");
        }
        #endregion

        #region 客户端脚本互动

        /// <summary>
        /// 弹出提示框
        /// </summary>
        /// <param name="message"></param>
        public virtual void AlertToClient(string message)
        {
            string script = string.Format("window.alert('{0}');\r\n", HttpUtility.JavaScriptStringEncode(message));
            // Registered against the hosting Page, not against this control.
            JSFactory.Instance.RegisterStartupScript(Page, script);
        }

        #endregion
    }
}
