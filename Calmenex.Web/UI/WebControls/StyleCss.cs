/*
 * Builds the class and style attribute values for a rendered element from fixed defaults plus
 * caller-supplied extras. Constructors set a default class name and a leading, and optionally
 * trailing, style text; CssClass and Style, or their internal Full counterparts, set only the
 * extra parts. FullCssClass and FullStyle join defaults and extras, and ToString or Render emit
 * them as attributes. Caller style text is normalized to end in a semicolon and a space so pieces
 * can be concatenated directly.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Calmenex.Web.UI.WebControls
{
    /// <summary>
    /// CSS控制
    /// </summary>
    public class StyleCss
    {
        #region 公开属性
        protected string defaultStyleText
        {
            get
            {
                // Joins the start and end text, inserting '; ' only when the start lacks a
                // trailing semicolon; an empty start yields just the end text.
                return string.IsNullOrEmpty(defaultStyleTextStart)
                       ? defaultStyleTextEnd
                       : (defaultStyleTextStart.EndsWith(";")
                              ? defaultStyleTextStart + " " + defaultStyleTextEnd
                              : defaultStyleTextStart + "; " + defaultStyleTextEnd)
                           ;
            }
        }

        public string CssClass
        {
            get
            {
                return moreCssName;
            }
            set
            {
                moreCssName = value;
            }
        }

        public string Style
        {
            get
            {
                return styleText;
            }
            set
            {
                string strvalue = value == null ? "" : value.Trim();
                // Trimmed and terminated so it can be joined: ' color:red ' becomes 'color:red; ',
                // and null or blank input becomes an empty string.
                this.styleText = string.IsNullOrEmpty(strvalue) ? "" : (strvalue.EndsWith(";") ? strvalue : strvalue + ";") + " ";
            }
        }
        #endregion

        #region 内部属性
        internal string FullCssClass
        {
            get
            {
                // With a default class 'box' and no extra class this gives 'box ' with a trailing
                // space; without a default, only the extra names are returned.
                return string.IsNullOrEmpty(defaultCssName)
                           ? moreCssName
                           : defaultCssName + " " + moreCssName;
            }
            // Assigning replaces only the extra names; the default class name is kept.
            set
            {
                moreCssName = value;
            }
        }

        internal string FullStyle
        {
            get
            {
                // The order is leading default, then caller style, then trailing default; the
                // trailing part is appended exactly as given to the constructor.
                return defaultStyleTextStart + styleText + defaultStyleTextEnd;
            }
            set
            {
                string strvalue = value == null ? "" : value.Trim();
                this.styleText = string.IsNullOrEmpty(strvalue) ? "" : (strvalue.EndsWith(";") ? strvalue : strvalue + ";") + " ";
            }
        } 
        #endregion

        #region 变量
        protected string defaultCssName = "";
        protected string moreCssName = "";
        protected string styleText = "";
        protected string defaultStyleTextStart = "";
        protected string defaultStyleTextEnd = "";

        /// <summary>
        /// 取出来的、保留的样式表
        /// </summary>
        protected Dictionary<string, string> styles = new Dictionary<string, string>();
        /// <summary>
        /// 指明何种css样式
        /// </summary>
        protected HashSet<string> cssSet = new HashSet<string>();
        #endregion

        #region 构建
        public StyleCss()
        {
        }

        public StyleCss(string defaultCssName, string defaultStyleText)
        {
            this.defaultCssName = defaultCssName;
            string strvalue = defaultStyleText == null ? "" : defaultStyleText.Trim();
            // This constructor adds a semicolon but no space, so defaults of 'color:red' and a
            // Style of 'margin:0' give a FullStyle of 'color:red;margin:0; '.
            this.defaultStyleTextStart = string.IsNullOrEmpty(strvalue) || strvalue.EndsWith(";") ? strvalue : strvalue + ";";
        }
        public StyleCss(string defaultCssName, string defaultStyleTextStart, string defaultStyleTextEnd)
        {
            this.defaultCssName = defaultCssName;
            string strvalue = defaultStyleTextStart == null ? "" : defaultStyleTextStart.Trim();
            // Here the leading text gets '; ' appended, so 'color:red' becomes 'color:red; ',
            // while the trailing text is stored untrimmed.
            this.defaultStyleTextStart = string.IsNullOrEmpty(strvalue) ? "" : (strvalue.EndsWith(";") ? strvalue : strvalue + ";") + " ";
            this.defaultStyleTextEnd = defaultStyleTextEnd;
        }
        #endregion

        #region 呈现
        public override string ToString()
        {
            // Starts with a space so the result can be placed straight after a tag name inside
            // markup.
            return string.Format(@" class=""{0}"" style=""{1}""", FullCssClass, FullStyle);
        }

        public void Render(HtmlTextWriter writer)
        {
            // Must be called while a start tag is still open on the writer, since the attributes
            // are written into that tag.
            writer.WriteAttribute("class", FullCssClass);
            writer.WriteAttribute("style", FullStyle);
        }

        public StyleCss IsDefaultToNull()
        {
            // Returns null when no extra class or style was set, letting a caller treat a
            // defaults-only instance as absent.
            return string.IsNullOrEmpty(moreCssName) && string.IsNullOrEmpty(styleText)
                   ? null
                   : this;
        }
        #endregion
    }
}
