/*
 * Supplies one shared helper that pages and controls use to emit client script. It turns
 * marker-delimited templates into JavaScript, wraps script bodies in a page-loader function,
 * builds postback and callback invocation strings, and registers startup scripts and the embedded
 * script resource. Controls reach it through the lazily created Instance. They pass UniqueType as
 * the owner type for resource registration, so every caller shares one registration key and the
 * resource is included once per page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

[assembly: WebResource(Calmenex.Web.JSFactory.VS11Script, "text/javascript")]

namespace Calmenex.Web
{
    public class JSFactory
    {
        /// <summary>
        /// Names the embedded resource declared by the assembly-level WebResource attribute.
        /// LoadJavascriptResoure uses it both to build the resource URL and as the registration
        /// key.
        /// </summary>
        public const string VS11Script = "Calmenex.Web.vs11.js";

        /// <summary>
        /// The "//----" line is a marker that GetNewVS11PagerLoadScript replaces, so the caller's
        /// script becomes the body of q.Page_Load.
        /// </summary>
        private const string VS11PagerLoader = @"
new (function(){var q = {}; this.Inheriting = true;var $=$vs11;$get=$.doc.$get; q.Page_Load=function(){
//----
};vs11.UI.PageLoader.apply(this, [q]);})();
";

        //新版的js脚本
        #region 新版的js脚本
        private static JSFactory _Instance;
        /// <summary>
        /// Created on first access and then reused, so every caller gets the same object.
        /// </summary>
        public static JSFactory Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new JSFactory();
                return _Instance;
            }
        }

        /// <summary>
        /// Used as the owner type when registering the script resource, giving all controls the
        /// same registration scope.
        /// </summary>
        public static Type UniqueType
        {
            get
            {
                return Instance.GetType();
            }
        }

        protected Type ThisType
        {
            get
            {
                return UniqueType;
            }
        }

        /// <summary>
        /// Templates write JavaScript braces as "/?" and "?/" so that string.Format does not treat
        /// them as placeholders. Call this after formatting; for example "f()/?a();?/" becomes
        /// "f(){a();}".
        /// </summary>
        public string GetJsObject(string script)
        {
            return script.Replace("/?", "{").Replace("?/", "}");
        }

        public void RegisterStartupScript(Page page, string script)
        {
            // A fresh GUID key means each call registers a separate script, even when the text is
            // identical.
            ScriptManager.RegisterStartupScript(page, page.GetType(), Guid.NewGuid().ToString(), script, true);
        }

        public void RegisterStartupScript(Page page, string script, string tag)
        {
            ScriptManager.RegisterStartupScript(page, page.GetType(), tag, script, true);
        }

        public string GetPostBackEventReference(Page page, WebControl control, string argumentsJSON)
        {
            try
            {
                //必须使用这句话生成一段客户端代码，将特殊的页面变量紧暗注册到页面处理事务中，然后才能使用这些变量，否则产生状态错误
                //此语句编写于脚本，合并于页面
                page.ClientScript.GetPostBackEventReference(control, "", true);
            }
            catch (Exception)
            {
            }
            // The reference returned by the call above is discarded; only its registration side
            // effect is kept. argumentsJSON is inserted raw, so it must already be a JavaScript
            // expression: UniqueID "ctl00$btn" with "'go'" gives
            // window.__doPostBack('ctl00$btn','go').
            return string.Format("window.__doPostBack('{0}',{1})", control.UniqueID, argumentsJSON);
        }

        public string GetCallBackEventReference(Page page, WebControl control, string argumentsJSON, string returnCallBackJSON, string contextJSON, bool useAsync)
        { 
            // The placeholders "{0}", "{1}" and "{2}" are passed as the argument, callback and
            // context expressions, then filled by string.Format on the next line.
            string scriptBase = page.ClientScript.GetCallbackEventReference(control, "{0}", "{1}", "{2}", useAsync);
            return string.Format(scriptBase, argumentsJSON, returnCallBackJSON, contextJSON);
        }

        public string GetCallBackEventReference(Page page, WebControl control, string argumentsJSON, string returnCallBackJSON, string contextJSON)
        {
            string scriptBase = page.ClientScript.GetCallbackEventReference(control, "{0}", "{1}", "{2}", true);
            return string.Format(scriptBase, argumentsJSON, returnCallBackJSON, contextJSON);
        }

        public string GetCallBackEventReference(Page page, WebControl control, string argumentsJSON, string returnCallBackJSON)
        {
            // Here the context expression is the literal identifier "context", so only the
            // argument and callback are substituted.
            string scriptBase = page.ClientScript.GetCallbackEventReference(control, "{0}", "{1}", "context", true);
            return string.Format(scriptBase, argumentsJSON, returnCallBackJSON);
        }

        public void LoadJavascriptResoure(Page page, Type type, string resourePath)
        {
            ClientScriptManager cs = page.ClientScript;
            string key = resourePath;
            string url = cs.GetWebResourceUrl(type, resourePath);

            // The key is checked in both the include and the block collections because either
            // branch below may have recorded it.
            bool b = cs.IsClientScriptIncludeRegistered(type, key) || cs.IsClientScriptBlockRegistered(type, key);
            if (!b)
            {
                b = ScriptManager.GetCurrent(page) == null;
                if (b)
                    cs.RegisterClientScriptInclude(type, key, url);
                else
                {
                    // An empty block under the same key acts as a marker. Later calls on a page
                    // with a ScriptManager then see the resource as registered and do not add a
                    // second ScriptReference.
                    cs.RegisterClientScriptBlock(type, key, "");
                    ScriptManager.GetCurrent(page).Scripts.Add(new ScriptReference(url));
                }
            }
        }

        public string GetNewVS11PagerLoadScript(string script)
        {
            return VS11PagerLoader.Replace("//----", script);
        }

        public bool IsUpdatePanelPostback(Page page)
        {
            // ASP.NET AJAX posts the form field __ASYNCPOST as "true" on UpdatePanel partial
            // postbacks.
            return page.Request.Form["__ASYNCPOST"] == "true";
        }
        #endregion

    }
}
