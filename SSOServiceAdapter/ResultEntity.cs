/*
 * Holds the outcome of one ticket check as a plain mutable object: whether the check passed, plus
 * the account and system alias read from the service's XML reply.
 */
namespace Calmenex.SSOServiceLayoutsAdapter
{
    public class ResultEntity
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ResultEntity()
        { }

        #region Model
        /// <summary>
        /// ConvertFromXml sets this to false and both strings to empty before parsing, so any
        /// element missing from the reply keeps those defaults.
        /// </summary>
        private bool _result;
        private string _userName;
        private string _systemAlias;
        /// <summary>
        /// 是否验证
        /// </summary>
        public bool Result
        {
            set { _result = value; }
            get { return _result; }
        }
        /// <summary>
        /// 用户账号
        /// </summary>
        public string UserName
        {
            set { _userName = value; }
            get { return _userName; }
        }
        /// <summary>
        /// 系统别名
        /// </summary>
        public string SystemAlias
        {
            set { _systemAlias = value; }
            get { return _systemAlias; }
        }
        #endregion Model

    }
}
