/*
 * Gives the WindowViewer control a design-time surface with four editable template regions.
 * GetDesignTimeHtml registers one BaseDesignerRegion per template property. The host then reads
 * each region's markup through GetEditableDesignerRegionContent and writes edits back through
 * SetEditableDesignerRegionContent. Both directions use the template, property descriptor and
 * owning object held by the region, and an IDesignerHost from the component's site.
 */
using System;
using System.Web.UI;
using System.Web.UI.Design;
using System.ComponentModel.Design;
using Calmenex.Web.UI.WebControls;

namespace Calmenex.Web.UI
{
    public class WindowViewerDesigner : ControlDesigner
    {
        /// <summary>
        /// Typed view of the designed component; the cast throws if this designer is attached to a
        /// control that is not a WindowViewer.
        /// </summary>
        private WindowViewer MyControl
        {
            get
            {
                return (WindowViewer)this.Component;
            }
        }

        public override string GetEditableDesignerRegionContent(EditableDesignerRegion region)
        {
            BaseDesignerRegion templateRegion = (BaseDesignerRegion)region;
            if (templateRegion != null)
            {
                ITemplate template = templateRegion.Template;
                if (template != null)
                {
                    IDesignerHost designerhost = (IDesignerHost)this.Component.Site.GetService(typeof(IDesignerHost));
                    if (designerhost != null)
                    {
                        // Turns the region's template back into markup for the editor; without a
                        // template or a host, the base designer supplies the content instead.
                        return ControlPersister.PersistTemplate(template, designerhost);
                    }
                }
            }
            return base.GetEditableDesignerRegionContent(region);
        }

        public override void SetEditableDesignerRegionContent(EditableDesignerRegion region, string content)
        {
            BaseDesignerRegion templateRegion = (BaseDesignerRegion)region;
            if (templateRegion != null)
            {
                IDesignerHost designerhost = (IDesignerHost)this.Component.Site.GetService(typeof(IDesignerHost));
                ITemplate template = ControlParser.ParseTemplate(designerhost, content);
                // Stores the parsed template on the control through the property descriptor, then
                // refreshes the region's own copy so a later read returns the edited template.
                templateRegion.PropertyDescriptor.SetValue(templateRegion.Object, template);
                templateRegion.Template = template;
            }
        }

        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            if (regions == null)
            {
                return base.GetDesignTimeHtml(regions);
            }
            // Region names "0" to "3" follow the order 标题行, 工具栏, 内容, 状态栏, and each descriptor is
            // looked up by the same property name.
            regions.Add(new BaseDesignerRegion(MyControl, MyControl.标题行, System.ComponentModel.TypeDescriptor.GetProperties(MyControl)["标题行"], new TemplateDefinition(this, "0", this.Component, "标题行")));
            regions.Add(new BaseDesignerRegion(MyControl, MyControl.工具栏, System.ComponentModel.TypeDescriptor.GetProperties(MyControl)["工具栏"], new TemplateDefinition(this, "1", this.Component, "工具栏")));
            regions.Add(new BaseDesignerRegion(MyControl, MyControl.内容, System.ComponentModel.TypeDescriptor.GetProperties(MyControl)["内容"], new TemplateDefinition(this, "2", this.Component, "内容")));
            regions.Add(new BaseDesignerRegion(MyControl, MyControl.状态栏, System.ComponentModel.TypeDescriptor.GetProperties(MyControl)["状态栏"], new TemplateDefinition(this, "3", this.Component, "状态栏")));
            // The regions go into the caller's collection, but the returned HTML comes from the
            // parameterless base overload.
            return base.GetDesignTimeHtml();
        }
    }
}
