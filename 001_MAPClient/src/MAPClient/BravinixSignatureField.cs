/*
 * Provides a screen field that keeps the base class's labelled layout but ignores all data,
 * colour, listener and row-change calls. Every method body is empty, and getValue returns null.
 */
using System;
using System.Windows.Forms;

namespace MAPClient
{
	/**
	 *
	 * SignatureField is a dead field, does nothing
	 *
	 */
	public class BravinixSignatureField : HorizontalBorderLayoutManager
	{
        
		/// <summary>
		/// The new modifier hides the base class's static Create, so calls through this type
		/// construct this subclass.
		/// </summary>
		public new static BravinixSignatureField Create(Bravinix.ProjectObjectModel.mapField mapfield, ScreenInterface bravinixScreen, int containerWidth)
		{
    		BravinixSignatureField newfield = new BravinixSignatureField(mapfield, bravinixScreen, containerWidth);
			return newfield;
		}

        /// <summary>
        /// The constructor is protected so that instances come from Create. The base constructor
        /// lays out the field from mapfield and containerWidth.
        /// </summary>
        protected BravinixSignatureField(Bravinix.ProjectObjectModel.mapField mapfield, ScreenInterface bravinixScreen, int containerWidth):
			base(mapfield, bravinixScreen, containerWidth)
        {
        }


		public override void setColors(Bravinix.ProjectObjectModel.mapColorsCType fieldcolors, Bravinix.ProjectObjectModel.mapColorsCType labelColor)
		{
		}

		public override void setForeColor(Bravinix.ProjectObjectModel.mapColors color)
		{
		}

		public override void setBackColor(Bravinix.ProjectObjectModel.mapColors color)
		{
		}

        public override void setFocusColor(Bravinix.ProjectObjectModel.mapColors color)
        {
        }

		public override void resetField()
		{
		}

		public override void setChangeListener(EventHandler listener)
		{
		}

		public override object getValue()
		{
			// No value is ever read from this field.
			return null;
		}

		public override void setValue(object value)
		{
		}

		public override void setEditable(bool val)
		{
		}

		public void onUndisplay()
		{
		}

        public override void RowFieldChanging(BravinixDataRow row, String fieldChanged, RowChangeListeners.ListenTypes type)
        {
        }


        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {
        }

		public void TableChanged(string table, string parentPkValue)
		{
		}

		/// <summary>
		/// Unlike the other screen fields, this one is not added to the manager, and no listeners
		/// are attached.
		/// </summary>
		public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
		{
		}
	}
}
