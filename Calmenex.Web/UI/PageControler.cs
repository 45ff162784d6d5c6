/*
 * Base page that lazily supplies a log writer and the current login user, moves the request to
 * ~/Error.aspx with error details, and sends small scripts to the browser. The log writer and
 * login user are fetched on first use and kept in fields for the life of the page instance, not in
 * ViewState. Each ErrorTransfer overload stores its values in HttpContext.Items, which survive
 * Server.Transfer because the request stays the same, and then hands execution to the error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calmenex.Log;
using Calmenex.Security;

namespace Calmenex.Web.UI
{
    public class PageControler: Page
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
                // Created on first access only; later reads reuse the same writer.
                if (logWriter == null) logWriter = LogFactory.NewLogWriter();
                return logWriter;
            }
        }
        #endregion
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
                    // The user read on first access is kept, so later reads on this page return
                    // that same object.
                    loginUser = CurrentLoginUserReader.Instance;
                }
                return loginUser;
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
            // Skipped on the error page itself so that a failure there does not transfer to itself
            // again; in that case the call returns and nothing is stored.
            if (this.Page.AppRelativeVirtualPath != "~/Error.aspx")
            {
                HttpContext.Current.Items["ErrorCode"] = errorCode;
                HttpContext.Current.Items["ErrorMessage"] = errorMessage;
                // Server.Transfer with only a path ends the current page's execution, so code
                // after an ErrorTransfer call does not run when the transfer happens.
                HttpContext.Current.Server.Transfer("~/Error.aspx");
            }
        }
        /// <summary>
        /// 跳转到错误页面Error.aspx
        /// </summary>
        /// <param name="errorCode">错误号</param>
        /// <param name="errorMessage">错误信息</param>
        /// <param name="returnurl">失败重试的返回地址</param>
        public void ErrorTransfer(string errorCode, string errorMessage, string returnurl)
        {
            if (this.Page.AppRelativeVirtualPath != "~/Error.aspx")
            {
                HttpContext.Current.Items["ErrorCode"] = errorCode;
                HttpContext.Current.Items["ErrorMessage"] = errorMessage;
                HttpContext.Current.Items["ReturnUrl"] = returnurl;
                HttpContext.Current.Server.Transfer("~/Error.aspx");
            }
        }
        /// <summary>
        /// 跳转到错误页面Error.aspx
        /// </summary>
        /// <param name="errorMessage">错误信息</param>
        public void ErrorTransfer(string errorMessage)
        {
            // Only the message is stored; ErrorCode is left as it was in Items.
            if (this.Page.AppRelativeVirtualPath != "~/Error.aspx")
            {
                HttpContext.Current.Items["ErrorMessage"] = errorMessage;
                HttpContext.Current.Server.Transfer("~/Error.aspx");
            }
        }
        #endregion

        #region 客户端脚本互动

        /// <summary>
        /// 打开一个新浏览器窗口
        /// </summary>
        /// <param name="targetUrl"></param>
        public virtual void OpenNewClientWindow(string targetUrl)
        {
            // JavaScriptStringEncode escapes quotes and control characters so the URL stays inside
            // the single-quoted script literal.
            string script = string.Format(@"window.open('{0}','_blank');" + "\r\n", HttpUtility.JavaScriptStringEncode(targetUrl));
            // A fresh Guid key per call keeps several scripts registered in one request from
            // replacing each other as duplicates; the final true wraps the code in script tags.
            ScriptManager.RegisterStartupScript(this, GetType(),
                Guid.NewGuid().ToString(), script, true);
        }

        /// <summary>
        /// 弹出提示框
        /// </summary>
        /// <param name="message"></param>
        public virtual void AlertToClient(string message)
        {
            // The message is encoded the same way so quotes or line breaks cannot end the alert
            // string early.
            string script = string.Format("window.alert('{0}');\r\n", HttpUtility.JavaScriptStringEncode(message));
            JSFactory.Instance.RegisterStartupScript(this, script);
        }

        #endregion
    }
}
