/*
 * Reports the account name on the current HTTP request through one lazily created shared instance.
 * The name is an empty string, never null, when there is no request, principal, identity or name.
 */
using System.Web;

namespace Calmenex.Security
{
    /// <summary>
    /// 读取当前请求的登录用户
    /// </summary>
    public class CurrentLoginUserReader : ILoginUser
    {
        private static CurrentLoginUserReader _Instance;
        public static CurrentLoginUserReader Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new CurrentLoginUserReader();
                return _Instance;
            }
        }

        /// <summary>
        /// 当前请求的登录账号，未登录时为空
        /// </summary>
        public string UserName
        {
            get
            {
                HttpContext context = HttpContext.Current;
                // Each link of the chain is checked in turn, so outside a request, such as in a
                // background thread or a unit test, the result is "".
                if (context == null || context.User == null || context.User.Identity == null)
                    return "";
                return context.User.Identity.Name ?? "";
            }
        }
    }
}
