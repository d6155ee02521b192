/*
 * Supplies the property list that a property-grid style consumer sees for an object, by
 * implementing ICustomTypeDescriptor. Most members hand the request on to TypeDescriptor's default
 * handling for this instance. GetProperties builds a filtered copy of the default properties once
 * and caches it: each kept property is wrapped in GlobalizedPropertyDescriptor, and a property
 * that carries every attribute of one of the HideAttributes arrays is dropped. The cache stays in
 * globalizedProps until AttributesRestore, or assigning null to HideAttributes, clears it.
 * AttributesRemove edits the cached list in place and has no effect before the cache exists.
 */
namespace GeographicModule.VectorGraphics
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;

	using System.Reflection;
	using System.Windows.Forms;
	using System.Drawing.Design;

    [Serializable]
    public class GlobalizedObject : ICustomTypeDescriptor
    {
        /// <summary>
        /// Both fields are NonSerialized, so a deserialized instance starts with no cache and no
        /// hide list, and rebuilds its properties on the next GetProperties call.
        /// </summary>
        [NonSerialized]
        private PropertyDescriptorCollection globalizedProps;
        [NonSerialized]
        private List<Attribute[]> hideAttributes;

    	public GlobalizedObject()
        {
        }

        public String GetClassName()
        {
             // Passing true tells TypeDescriptor to ignore this object's own ICustomTypeDescriptor
             // implementation; without it, each of these forwarding methods would call back into
             // this class without end.
             return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {

            return TypeDescriptor.GetAttributes(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);

        }

        public TypeConverter GetConverter()
        {

            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public Object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        private void GlobalizeProps(PropertyDescriptorCollection baseProps)
        {
            bool hideProp = false;
            // A fresh collection replaces any earlier cache, so a rebuild never mixes old and new
            // descriptors.
            globalizedProps = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor oProp in baseProps)
            {
                hideProp = false;
                if (hideAttributes != null)
                {
                    foreach (Attribute[] attrs in hideAttributes)
                    {
                        // AttributeCollection.Contains with an array is true only when the
                        // property carries every attribute in that array, so each array acts as an
                        // AND, and the list of arrays as an OR.
                        if (oProp.Attributes.Contains(attrs))
                        {
                            hideProp = true;
                            break;
                        }
                    }
                }
                if (!hideProp)
                {
                    globalizedProps.Add(new GlobalizedPropertyDescriptor(oProp));
                }
            }
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The cache is filled from the filter passed on the first call to either overload, and
            // that same collection is returned until AttributesRestore sets it back to null.
            if (globalizedProps == null)
            {
                PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, attributes, true);
                GlobalizeProps(baseProps);
            }
            return globalizedProps;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            if (globalizedProps == null)
            {
                PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, true);
                GlobalizeProps(baseProps);
            }
            return globalizedProps;
        }

        public Object GetPropertyOwner(PropertyDescriptor propertyDescriptor)
        {
            // Property values are read from and written to this object itself.
            return this;
        }

        [Browsable(false)]
        public List<Attribute[]> HideAttributes
        {
            get { return hideAttributes; }
            set
            {
                // A non-null list takes effect only at the next rebuild, because this setter
                // clears the cache only when given null.
                hideAttributes = value;
                if (hideAttributes == null)
                {
                    AttributesRestore();
                }
            }
        }

        public void AttributesRemove(Attribute[] attributes)
        {
            if (globalizedProps == null)
            {
                return;
            }
            // Walks backwards so that removing an entry does not shift the next unvisited entry
            // into the current index and skip it.
            for (int i = globalizedProps.Count - 1; i >= 0; i--)
            {
                PropertyDescriptor oProp = globalizedProps[i];

                if (oProp.Attributes.Contains(attributes))
                {
                    globalizedProps.Remove(oProp);
                }
            }

        }

        /// <summary>
        /// Same as the array overload, but matches a single attribute.
        /// </summary>
        public void AttributesRemove(Attribute attributes)
        {
            if (globalizedProps == null)
            {
                return;
            }
            for (int i = globalizedProps.Count - 1; i >= 0; i--)
            {
                PropertyDescriptor oProp = globalizedProps[i];

                if (oProp.Attributes.Contains(attributes))
                {
                    globalizedProps.Remove(oProp);
                }
            }

        }

        public void AttributesRestore()
        {

            // Clearing globalizedProps makes the next GetProperties call rebuild the list from
            // TypeDescriptor with no properties hidden.
            globalizedProps = null;
            hideAttributes = null;
        }
    }



}
