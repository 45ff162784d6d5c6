namespace Calmenex.Security
{
    /// <summary>
    /// 登录用户
    /// </summary>
    public interface ILoginUser
    {
        /// <summary>
        /// 用户账号
        /// </summary>
        string UserName { get; }
    }
}
