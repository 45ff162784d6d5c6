/*
 * Lets the visual designer edit six template properties of an AutoHeightBlocks control in place.
 * GetDesignTimeHtml registers one editable region per template, and each region carries the
 * control, the current template and the property descriptor it belongs to. When the designer asks
 * for a region's markup, GetEditableDesignerRegionContent turns the stored template back into text
 * through the designer host. When edited text comes back, SetEditableDesignerRegionContent parses
 * it into a new template, writes it to the control property and refreshes the region's copy so the
 * next read shows the edit.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;

namespace Calmenex.Web.UI.Layouts
{
    public class AutoHeightBlocksDesigner : ControlDesigner
    {
        /// <summary>
        /// Component is the component this designer is attached to, and the cast throws if that
        /// component is not an AutoHeightBlocks.
        /// </summary>
        private AutoHeightBlocks MyControl
        {
            get { return (AutoHeightBlocks)Component; }
        }
        public override string GetEditableDesignerRegionContent(EditableDesignerRegion region)
        {
            // The template and descriptor come from the region object that GetDesignTimeHtml
            // created, not from the control.
            AutoHeightBlocksDesignerRegion rg = (AutoHeightBlocksDesignerRegion)region;
            if (rg != null)
            {
                ITemplate template = rg.Template;
                if (template != null)
                {
                    // ControlPersister needs the designer host to turn the template into markup;
                    // without a template or a host, the base implementation supplies the content.
                    IDesignerHost host = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
                    if (host != null)
                    {
                        return ControlPersister.PersistTemplate(template, host);
                    }
                }
            }
            return base.GetEditableDesignerRegionContent(region);
        }

        public override void SetEditableDesignerRegionContent(EditableDesignerRegion region, string content)
        {
            AutoHeightBlocksDesignerRegion rg = (AutoHeightBlocksDesignerRegion)region;
            if (rg != null)
            {
                IDesignerHost host = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
                // The parsed template is written through the property descriptor so the control
                // property changes, and it is also cached on the region so a later
                // GetEditableDesignerRegionContent returns the edited markup.
                ITemplate t = ControlParser.ParseTemplate(host, content);
                rg.PropertyDescriptor.SetValue(rg.Object, t);
                rg.Template = t;
            }
        }
        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            if (regions != null)
            {
                // Each region gets a distinct name, '0' to '5', and the property name string must
                // match the real property exactly; otherwise the descriptor indexer yields null
                // and SetValue on that region fails.
                regions.Add(new AutoHeightBlocksDesignerRegion(this.MyControl, MyControl.标题, TypeDescriptor.GetProperties(MyControl)["标题"], new TemplateDefinition(this, "0", Component, "标题")));
                regions.Add(new AutoHeightBlocksDesignerRegion(this.MyControl, MyControl.顶部, TypeDescriptor.GetProperties(MyControl)["顶部"], new TemplateDefinition(this, "1", Component, "顶部")));
                regions.Add(new AutoHeightBlocksDesignerRegion(this.MyControl, MyControl.左边, TypeDescriptor.GetProperties(MyControl)["左边"], new TemplateDefinition(this, "2", Component, "左边")));
                regions.Add(new AutoHeightBlocksDesignerRegion(this.MyControl, MyControl.右边, TypeDescriptor.GetProperties(MyControl)["右边"], new TemplateDefinition(this, "3", Component, "右边")));
                regions.Add(new AutoHeightBlocksDesignerRegion(this.MyControl, MyControl.内容, TypeDescriptor.GetProperties(MyControl)["内容"], new TemplateDefinition(this, "4", Component, "内容")));
                regions.Add(new AutoHeightBlocksDesignerRegion(this.MyControl, MyControl.底部, TypeDescriptor.GetProperties(MyControl)["底部"], new TemplateDefinition(this, "5", Component, "底部")));
            }
            else
            {
                // With no collection to fill, only the base markup is returned and no regions are
                // created.
                return base.GetDesignTimeHtml(regions);
            }
            return base.GetDesignTimeHtml();
        }
        class AutoHeightBlocksDesignerRegion : TemplatedEditableDesignerRegion
        {
            private AutoHeightBlocks _object;
            private PropertyDescriptor _propertyDescriptor;
            private ITemplate _template;
            public AutoHeightBlocksDesignerRegion(AutoHeightBlocks obj, ITemplate template, PropertyDescriptor descriptor, TemplateDefinition definition)
                : base(definition)
            {
                _template = template;
                _object = obj;
                _propertyDescriptor = descriptor;
                // Asks the design host to set this region's size explicitly on the design surface.
                EnsureSize = true;
            }

            public ITemplate Template
            {
                get { return _template; }
                set { _template = value; }
            }
            public PropertyDescriptor PropertyDescriptor
            {
                get { return _propertyDescriptor; }
            }
            public object Object
            {
                get { return _object; }
            }
        }
    }
}
