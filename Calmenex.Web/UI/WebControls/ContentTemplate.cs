/*
 * A div container that instantiates a template into itself. When there is no template, it stores a
 * default message that is written only in design mode. The hasTag flag decides whether the outer
 * div is rendered at all; without it only the children are emitted, and viewStyle, which is
 * applied as attributes of that div, has no effect.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Calmenex.Web.UI.WebControls
{
	/// <summary>
	/// 定制内容
	/// </summary>
	public class ContentTemplate : WebControl, System.Web.UI.INamingContainer
	{
		/// <summary>
		/// Every instance starts with this class name.
		/// </summary>
		private string cssClass = "ewct";//默认样式
		protected Style viewStyle;
		private string message = "";

		public ContentTemplate(ITemplate template, string defaultMessage)
		{
			this.CssClass = cssClass;
			this.viewStyle = new Style();
			if (template == null)
				this.message = defaultMessage;
			else
				template.InstantiateIn(this);
		}

		//忽略标签-解决table顶部多出一空行
		private bool hasTag = false;

		/// <summary>
		/// This overload lets callers choose whether the outer div is written; the two-argument
		/// constructor never writes it.
		/// </summary>
		public ContentTemplate(ITemplate template, string defaultMessage, bool hasTag)
		{
			this.CssClass = cssClass;
			this.viewStyle = new Style();
			this.hasTag = hasTag;
			if (template == null)
				this.message = defaultMessage;
			else
				template.InstantiateIn(this);
		}

		/// <summary>
		/// Supplying a style also turns the outer tag on, since the style is only emitted as
		/// attributes of that tag.
		/// </summary>
		public ContentTemplate(ITemplate template, string defaultMessage, Style viewStyle)
		{
			this.CssClass = cssClass;
			this.viewStyle = viewStyle;
			this.hasTag = true;
			if (template == null)
				this.message = defaultMessage;
			else
				template.InstantiateIn(this);
		}

		public string Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public Style ViewStyle
		{
			get
			{
				return this.viewStyle;
			}

			set
			{
				this.viewStyle = value;
			}
		}

		protected override HtmlTextWriterTag TagKey
		{
			get
			{
				return HtmlTextWriterTag.Div;
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (this.hasTag)
				base.Render(writer);
			else
				this.RenderContents(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			base.RenderContents(writer);
			// At run time an absent template therefore renders nothing, even when a default
			// message was given.
			if (this.DesignMode && !string.IsNullOrEmpty(this.message))
				writer.Write(this.message);
		}


		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			// viewStyle is added after the base attributes, on the same div tag.
			this.viewStyle.AddAttributesToRender(writer);
		}
	}
}
