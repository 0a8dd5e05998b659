using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Based on the Collection editor that comes with the .NET framework
    /// but makes the help show.
    /// 
    /// This form is only shown when you want to edit a field
    /// (mapObject) that is an array, ie: mapGrid[], mapMenuItem[].
    /// You would never use this directly.
    /// </summary>
    public class MapArrayEditor<ITEMPROPERTY, ITEM, PARENTITEM> : CollectionEditor
        where ITEMPROPERTY : IMapPropertyInterface, new()
        where ITEM : mapObject, new()
        where PARENTITEM : mapObject
    {
        private Type m_type;
        public MapArrayEditor(Type type)
            : base(type)
        {
            // save the collection type
            m_type = type;
        }

        /// <summary>
        /// Every editor form opens at 500x420 and turns on the description pane of its property
        /// grids once shown.
        /// </summary>
        protected override CollectionForm CreateCollectionForm()
        {
            //create the form using the base method
            CollectionForm form = base.CreateCollectionForm();
            //set the default size
            form.Size = new Size(500, 420);
            //add an event handler that will show the help box before the form is shown
            form.Shown += new EventHandler((s, e) => ShowDescription(form));
            return form;
        }

        /// <summary>
        /// Recurses through all child controls, so nested property grids at any depth get their
        /// help pane turned on.
        /// </summary>
        private static void ShowDescription(Control control)
        {
            PropertyGrid grid = control as PropertyGrid;
            if (grid != null) grid.HelpVisible = true;
            foreach (Control child in control.Controls)
            {
                ShowDescription(child);
            }
        }

        /// <summary>
        /// This is used to add the createnew button.
        /// </summary>
        protected override Type[] CreateNewItemTypes()
        {
            // The new button offers only the wrapper type, so every added entry is an
            // ITEMPROPERTY.
            return new Type[] { typeof(ITEMPROPERTY) };
        }

        /// <summary>
        /// This is the function that is called when you press the new button.
        /// </summary>
        /// <param name="type"></param>
        protected override object CreateInstance(Type type)
        {
            //build the mapObject
            ITEM property = new ITEM();

            //if the mapObject requires setting up parent reference, do so
            //Use the context (set when engine called getEditor) to get the parent object
            if (Context.Instance != null && Context.Instance is IMapPropertyInterface)
            {
                // Parent links and defaults are set only when the edited instance implements
                // IMapPropertyInterface; otherwise the new item keeps neither.
                IMapPropertyInterface iMapProperty = (IMapPropertyInterface)Context.Instance;
                mapObject parent = iMapProperty.GetMapParentObject(typeof(ITEM));
                property.setParentReferences(parent);
                property.setDefault();

                //Common Wizards to Run when create new Field
                if (property.GetType() == typeof(mapColumn))
                {
                    // Exact type test, so types derived from mapColumn skip the column wizard,
                    // unlike the "is" test used for menu items.
                    doColumnWizard(iMapProperty, (mapColumn)(object)property, Context.PropertyDescriptor);
                    // Parent references are applied again once the dialog has closed, so they
                    // cover whatever state the wizard left.
                    property.setParentReferences(parent);
                }
                else if (property is mapMenuItem)
                {
                    doMenuItemWizard(iMapProperty, (mapMenuItem)property.getme(), Context.PropertyDescriptor);
                    property.setParentReferences(parent);
                }
            }

            //build the mapObjectProperty
            ITEMPROPERTY ret = default(ITEMPROPERTY) != null ? new ITEMPROPERTY() : Activator.CreateInstance<ITEMPROPERTY>();
            ret.setProperty(property);
            //return it
            return ret;
        }

        protected override Type CreateCollectionItemType()
        {
            return typeof(ITEMPROPERTY);
        }

        /// <summary>
        /// A null value returns null without opening the form. A non-null value must be an
        /// object[], and every item returned by the form must be an ITEMPROPERTY or the cast
        /// throws.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //if the value is null, return null
            if (value == null) return null;
            //convert to arraylist
            ArrayList list = new ArrayList((object[])value);
            //show the form using the base method, which returns an arraylist
            object res = base.EditValue(context, provider, list);
            //cast the result as arraylist
            ArrayList ret = (ArrayList)res;
            //convert the array list to the correct type of item
            ITEMPROPERTY[] dropdowns = new ITEMPROPERTY[ret.Count];
            for (int i = 0; i < ret.Count; i++)
            {
                dropdowns[i] = (ITEMPROPERTY)ret[i];
            }
            //return the array
            return dropdowns;
        }

        private void doColumnWizard(IMapPropertyInterface property, mapColumn col, PropertyDescriptor propertydesc)
        {
            ColumnFieldWizard colwiz = new ColumnFieldWizard(property, col, propertydesc);
            colwiz.ShowDialog();
        }

        private void doMenuItemWizard(IMapPropertyInterface property, mapMenuItem menuitem, PropertyDescriptor propertydesc)
        {
            // The menu item wizard runs only when the edited object is a column with a field set;
            // otherwise the item is still added with its defaults alone.
            if (property.GetMapObject() is mapColumn)
            {
                mapColumn col = (mapColumn)property.GetMapObject();
                if (mapObject.IsEmpty(col.field))
                {
                    MessageBox.Show("Please set the field for this column first");
                    return;
                }
                ColumnMenuItemWizard mnuwiz = new ColumnMenuItemWizard(property, menuitem, propertydesc);
                mnuwiz.ShowDialog();
            }
        }
    }
}
