/*
 * Base class for master pages that provides a lazily created log writer, the current login user,
 * error transfer to an error page and client alert messages. The login user comes from the content
 * page when that page is a PageControler, otherwise from CurrentLoginUserReader. It is cached in
 * the field after the first non-null read.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Calmenex.Security;
using Calmenex.Log;

namespace Calmenex.Web.UI
{
    /// <summary>
    /// 母版页的父类-封转了父页面，并提供两个常用的方法
    /// </summary>
    public class MPControler : MasterPage
    {
        #region 执行日志
        private ILogWriter logWriter;
        /// <summary>
        /// 执行日志
        /// </summary>
        public virtual ILogWriter LogWriter
        {
            get
            {
                // Created once per master page instance; later reads return the same writer.
                if (logWriter == null)
                    logWriter = LogFactory.NewLogWriter();
                return logWriter;
            }
        }
        #endregion

        #region 登录用户
        private ILoginUser loginer = null;
        /// <summary>
        /// 登录用户
        /// </summary>
        public virtual ILoginUser Loginer
        {
            get
            {
                if (loginer == null)
                {
                    // Taking the page's own LoginUser keeps the master and content page on the
                    // same user object; a null result is looked up again on the next read.
                    if (this.Page is PageControler)
                        loginer = (this.Page as PageControler).LoginUser;
                    else
                        loginer = CurrentLoginUserReader.Instance;
                }
                return loginer;
            }
        }
        #endregion

        /// <summary>
        /// 当前登录用户
        /// </summary>
        public virtual ILoginUser CurrentLoginUser
        {
            get { return Loginer ; }
        }

        /// <summary>
        /// 错误传递Transfer
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        public void ErrorTransfer(string errorCode, string errorMessage)
        {
            // Items belong to the current request and Server.Transfer stays in that request, so
            // Error.aspx can read both values. The current page does not continue past the
            // transfer.
            HttpContext.Current.Items["ErrorCode"] = errorCode;
            HttpContext.Current.Items["ErrorMessage"] = errorMessage;
            HttpContext.Current.Server.Transfer("~/Error.aspx");
        }

        /// <summary>
        /// 错误传递Transfer
        /// </summary>
        /// <param name="errorMessage"></param>
        public void ErrorTransfer(string errorMessage)
        {
            // Only ErrorMessage is set here; an ErrorCode stored earlier in the same request stays
            // in Items.
            HttpContext.Current.Items["ErrorMessage"] = errorMessage;
            HttpContext.Current.Server.Transfer("~/Error.aspx");
        }

        /// <summary>
        /// 在客户端输出提示消息窗口
        /// </summary>
        /// <param name="message"></param>
        public virtual void AlertToClient(string message)
        {
            // Backslashes are escaped first so that the backslashes added for quotes and line
            // breaks are not doubled. For example, "It's" becomes window.alert('It\'s');.
            string script = string.Format("window.alert(\'{0}\');\r\n", message.Replace("\\", "\\\\").Replace("\'", "\\\'").Replace("\r", "\\r").Replace("\n", "\\n"));
            JSFactory.Instance.RegisterStartupScript(Page, script);
        }
        
    }
}
