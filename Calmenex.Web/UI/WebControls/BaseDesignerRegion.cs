/*
 * Holds, for one editable template region on the design surface, the template shown there, the
 * object it belongs to and that template's property descriptor, for a control designer to read
 * back.
 */
using System;
using System.Web.UI.Design;
using System.ComponentModel;
using System.Web.UI;

namespace Calmenex.Web.UI.WebControls
{
    class BaseDesignerRegion : TemplatedEditableDesignerRegion
    {
        private object _object;
        private PropertyDescriptor _propertyDescriptor;
        private ITemplate _template;

        public BaseDesignerRegion(object obj, ITemplate template, PropertyDescriptor descriptor, TemplateDefinition definition)
            : base(definition)
        {
            _template = template;
            _object = obj;
            _propertyDescriptor = descriptor;
            // Asks the design host to set the region size explicitly around the design-time
            // control.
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
