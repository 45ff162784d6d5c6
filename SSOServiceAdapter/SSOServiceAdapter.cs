/*
 * Calls the SOAP sign-on service through the generated client to issue and check tickets. Each
 * call builds a fresh client from the "SSOServiceSoap" endpoint configuration, opens it, makes one
 * request and closes it; on failure it aborts the client and rethrows. CheckTicket passes the
 * service's XML string to ConvertFromXml, which maps it onto a ResultEntity.
 */
using Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef;
using System;
using System.ServiceModel;
using System.Xml;

namespace Calmenex.SSOServiceLayoutsAdapter
{
    public class SSOServiceAdapter
    {
        /// <summary>
        /// Holds only the most recent call's client; each method replaces it, and nothing reads it
        /// between calls.
        /// </summary>
        private SSOServiceSoapClient client;
        /// <summary>
        /// 构造函数 
        /// </summary>
        public SSOServiceAdapter() { }
        /// <summary>
        /// 获取票据
        /// </summary>
        /// <param name="returnUrl"></param>
        /// <param name="systemAlias"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public string GetTicket(string returnUrl, string systemAlias, string userName, string password)
        {
            //绑定接口类
            client = new SSOServiceSoapClient("SSOServiceSoap");
            string result;
            try
            {
                client.Open();
                result = client.GetTicket(returnUrl, systemAlias, userName, password);
                //关闭客户端对象
                client.Close();
            }
            catch
            {
                //调用失败时中止客户端对象
                client.Abort();
                // Abort is used rather than Close because Close on a faulted channel would itself
                // throw; the bare throw keeps the original exception.
                throw;
            }
            return result;
        }
        /// <summary>
        /// 验证票据
        /// </summary>
        /// <param name="returnUrl"></param>
        /// <param name="ticket"></param>
        /// <returns></returns>
        public ResultEntity CheckTicket(string returnUrl, string ticket)
        {
            //绑定接口类
            client = new SSOServiceSoapClient("SSOServiceSoap");
            string result;
            try
            {
                client.Open();
                result = client.CheckTicket(returnUrl, ticket);
                //关闭客户端对象
                client.Close();
            }
            catch
            {
                //调用失败时中止客户端对象
                client.Abort();
                throw;
            }

            //获取到xml字符串后在这进行转换，封装成实体
            return ConvertFromXml(result);

        }
        /// <summary>
        /// 解析XML
        /// </summary>
        /// <param name="strXml"></param>
        /// <returns></returns>
        public static ResultEntity ConvertFromXml(string strXml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, DTDs and external entities referenced in the reply are not
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(strXml);
                ResultEntity entity = new ResultEntity();
                entity.Result = false;
                entity.UserName = entity.SystemAlias = "";
                //获取根节点
                XmlNode xn = doc.ChildNodes[0];  
                //得到根节点的所有子节点

                foreach (XmlNode xNode in xn.ChildNodes)
                {
                    // Only direct children of the document's first child node are read, matched by
                    // exact lowercase name. For example,
                    // <r><result>true</result><username>u1</username></r> gives Result true,
                    // UserName "u1" and SystemAlias empty.
                    switch (xNode.Name)
                    {
                        case "result":
                            // Accepts "true" or "false" in any letter case; other text throws, and
                            // the method then returns null.
                            entity.Result = Convert.ToBoolean(xNode.InnerText);
                            break;
                        case "username":
                            entity.UserName = xNode.InnerText;
                            break;
                        case "systemalias":
                            entity.SystemAlias = xNode.InnerText;
                            break;
                        default:
                            break;
                    }
                }
                return entity;
            }
            catch
            {
                // Malformed or empty XML, or a bad boolean, ends here, so CheckTicket callers must
                // check for null.
                return null;
            }

        }
    }
}
