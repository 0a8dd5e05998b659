/*
 * Shows the items of a mapFields model as child MapControls in a scrollable designer panel and
 * lets the user add toolbox items or move existing controls by drag and drop. The model's Items
 * array, which can hold both mapField and mapGrid objects, decides which child controls exist and
 * in what order. Every edit first changes that array and then calls RemoveAllControlsAndReAdd,
 * which rebuilds all children and points each item's mapControl back at its new control.
 * getNewDragDropMapField turns a toolbox key into new model objects, and specialtyFieldChanges
 * adds default menus to some field types. The drop handlers set the edit panel's SuspendLayoutFlag
 * while they work, clear it in finally blocks, and then ask the edit panel to lay out again.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Microsoft.Win32;
using Infragistics.Win.UltraWinExplorerBar;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using System.Drawing.Design;

namespace Bravinix.AppBuilder.Library
{
	/// <summary>
	/// Designer panel that holds the fields of a tab.
	/// </summary>
	public class MapTabFieldsControl : MapControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Editor panel passed in by the owner. It receives mouse and click events, property-grid
		/// updates, toolbox refreshes and layout requests from this control.
		/// </summary>
		public MapEditPanel mapEditPanel;
		/// <summary>
		/// Model whose Items array holds this panel's children in display order. Every reorder,
		/// insert and delete works on this array, not on the Controls collection.
		/// </summary>
		Bravinix.ProjectObjectModel.mapFields mapfields;
		Point lastMouseDownPoint = Point.Empty;	

		/// <summary>
		/// Used by the Windows Forms designer. It only runs InitializeComponent, so mapfields and
		/// mapEditPanel stay null until the other constructor sets them.
		/// </summary>
		public MapTabFieldsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
		}
		/// <summary>
		/// Width and height are set before the children are built, so each child is created with a
		/// width that leaves room for the scroll bars.
		/// </summary>
		public MapTabFieldsControl(Bravinix.ProjectObjectModel.mapFields fieldsParent, MapEditPanel mainAppControl, int width, int height)
			:this()
		{
			//fields
			this.Width = width;
			this.Height = height;
			
			this.mapfields = fieldsParent;
			this.mapEditPanel = mainAppControl; 
			
			// A null Items array means an empty panel, so no child controls are created.
			if (mapfields.Items != null)
			{
				this.SuspendLayout();				
				this.RemoveAllControlsAndReAdd(-1, width - 20); //-20 for scroll bars
				this.ResumeLayout();

			}	
			
			// Horizontal panels show a single border so their row of side-by-side fields stands
			// out inside the vertical layout around them.
			if (mapfields.layout == mapGridLayout.Horizontal)
			{
				this.BorderStyle = BorderStyle.FixedSingle;
			}
		}
		/// <summary>
		/// Converts the model's colors to System.Drawing colors and passes the same model object to
		/// each child. Every child is expected to be a MapControl, which RemoveAllControlsAndReAdd
		/// provides.
		/// </summary>
		public override void ParentColorsChanged(mapGuiObject guiMapObject)
		{
			BackColor = mapColorConvert.mapColorToColor(guiMapObject.BackColor);
			ForeColor = mapColorConvert.mapColorToColor(guiMapObject.ForeColor);
			MapControl mc;
			foreach (Control c in this.Controls)
			{
				mc = c as MapControl;
				mc.ParentColorsChanged(guiMapObject);
			}
		}
		/// <summary>
		/// The panel has no selected state of its own, so selection requests are ignored.
		/// </summary>
		public override void setSelected(bool sel)
		{
			//no need to select
		}
		public MapEditPanel getMapEditPanel()
		{
			return this.mapEditPanel;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public override void PropertyValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			//currently not doing anything still needs to be here for design purposes
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();
			// 
			// MapFieldsControl
			// 
			this.AllowDrop = true;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Transparent;
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.mapFields_DragOver);
			this.Click += new System.EventHandler(this.mapFieldsPnl_Click);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.mapFields_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.mapFields_DragEnter);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "MapFieldsControl";
			this.Size = new System.Drawing.Size(303, 175);
			this.Click += new System.EventHandler(this.MapFields_Click);
			this.ResumeLayout(false);

		}
		#endregion

		#region Overriden MapEditorControl methods
		/// <summary>
		/// Passes initialization down to each child. The foreach casts every child to MapControl.
		/// </summary>
		public override void Init()
		{
			foreach (MapControl fieldControl in this.Controls)
			{

				fieldControl.Init();

			}

		}
		
		/// <summary>
		/// Runs in two passes. First each child lays itself out in width - 20, then each child is
		/// positioned. Vertical panels stack children with a 2-pixel gap, and grid controls may be
		/// centered or right-aligned. Horizontal panels put children in a row at the top with no
		/// gap.
		/// </summary>
		public override void layout(int width, int height)
		{
			// Layout the subcontrols
			foreach (MapControl mapcontrol in this.Controls)
			{

				mapcontrol.layout( width - 20, height);

			}

			// Position each control
				int left = 0;
				// With AutoScroll on, DisplayRectangle.Top turns negative after scrolling down, so
				// stacking starts from the scroll offset. For example, after scrolling 50 px the
				// first child goes at Top -50 and stays where it is on screen.
				int displayTop = this.DisplayRectangle.Top < 0 ? this.DisplayRectangle.Top : 0;
				
				// Children are positioned in the order of the Controls collection, which
				// RemoveAllControlsAndReAdd fills in the order of mapfields.Items.
				for (int i = 0; i < this.Controls.Count; i++)
				{
					Control c = this.Controls[i];
					if (c is MapControl)
					{
						MapControl mc = (MapControl)c;
						if (mapfields.layout == mapGridLayout.Vertical)
						{
							if (mc is MapGridControl)
							{
								switch (((MapGridControl)mc).mapGridObject.position)
								{

									case (mapPosition.Center):
										mc.Top = displayTop;
										// Centers the grid only when it fits inside the
										// scrollbar-reduced width. For example, a panel 300 wide
										// and a grid 200 wide gives 200 < 280, so Left = 50. A
										// grid 290 wide stays at Left 0.
										if (mc.Width < this.Width-20) mc.Left = (this.Width - mc.Width) / 2;
										else mc.Left = 0;
										displayTop = mc.Bottom + 2;
										// continue skips the general placement below, which would
										// otherwise place the grid a second time.
										continue;
									case (mapPosition.Right):
										mc.Top = displayTop;
										// Right alignment ignores the scroll-bar margin when it
										// sets Left. With the same 300/200 numbers, Left = 100.
										if (mc.Width < this.Width-20) mc.Left = (this.Width - mc.Width);
										else mc.Left = 0;
										displayTop = mc.Bottom + 2;
										continue;
									case (mapPosition.Left):
									default:
										mc.Top = displayTop;
										mc.Left = 0;
										displayTop = mc.Bottom + 2;
										continue;
								}
							}
							// Non-grid children always start at the left edge, and the next child
							// goes 2 pixels below this one.
							mc.Top = displayTop;
							mc.Left = 0;
							displayTop = mc.Bottom + 2;
						}
						else
						{
							// Horizontal placement: left accumulates each child's Right edge. With
							// widths 100 and 80, the Left values are 0 and 100.
							mc.Top = 0;
							mc.Left = left;
							left = mc.Right;
						}
					}
				}
		}

		/// <summary>
		/// Returns the fields model itself. The panel has no separate model object of its own.
		/// </summary>
		public override mapObject GetMapObject()
		{
			return this.mapfields;
		}

		/// <summary>
		/// Returns the same mapfields object as GetMapObject.
		/// </summary>
		public override mapObject GetMapObjectParent()
		{
			return this.mapfields;
		}

		#endregion

		/// <summary>
		/// Builds new model objects for a toolbox item, chosen by the item's Key. Returns null when
		/// the user cancels, when the item is refused, or for keys the callers handle themselves.
		/// The wizard can return several fields; the other paths return a single object. Each
		/// returned object has its parent references set to fieldParent.
		/// </summary>
		public static mapObject[] getNewDragDropMapField(Bravinix.AppBuilder.Library.MapEditPanel mapEditPanel, UltraExplorerBarItem barItem, mapFields fieldParent, bool multifield)
		{
			mapProject project = mapEditPanel.getPropertyObject().GetMapObject().project;
			// The wizard path returns null for both a null result and an empty array, so callers
			// only need to check for null.
			if (barItem.Key == "Wizard")
			{
				mapField[] newMapFields = NewFieldWizard.FieldWizard(mapEditPanel, multifield, fieldParent);
				if (newMapFields == null || newMapFields.Length < 1)
				{
					return null;
				}
				// Each wizard field gets type defaults and is attached to the target fields model
				// before it is returned.
				foreach (mapField newMapField in newMapFields)
				{
					setFieldDefaults(newMapField);
					newMapField.setParentReferences(fieldParent);
				}
				return newMapFields;
			}
			// Created before the key checks because the metadata, button, video, map and fallback
			// paths all fill in this one object. The grid, chart, horizontal-panel and
			// tab/header/footer paths return without it.
			mapField newMField = new mapField(barItem.ToolTipText, MapGlobal.backcolor, fieldParent);
			newMField.forecolor = Bravinix.ProjectObjectModel.MapGlobal.forecolor;
			newMField.forecolorSpecified = false;
			// A non-null Tag marks an item dragged from the database metadata tree. The screen
			// field type comes from the column type and its primary-key flag. For table "orders"
			// and column "order_id", datasource becomes "orders.order_id".
			if (barItem.Tag != null)
			{
				mapTableField tableField = (mapTableField)barItem.Tag;
				newMField.type = mapProject.getScreenFieldTypeFromMetadataFieldType(tableField.type, tableField.pk);
				newMField.datasource = tableField.getTableName() + "." + tableField.name;
				newMField.datatable = tableField.getTableName();
				// Primary-key columns become read-only fields.
				if (tableField.pk)
					newMField.@readonly = true;
				tableField.name.Replace("_", " ");
				// The title shown in the field comes from labelFromFieldName applied to the column
				// name.
				newMField.title = MapMisc.labelFromFieldName(tableField.name);
			}
			else if (barItem.Key == "grid")
			{
				// Grids may only go into vertical panels, so a drop into a horizontal panel is
				// refused with a message.
				if (fieldParent.layout == mapGridLayout.Horizontal)
				{
					MessageBox.Show("Cannot add Grid into Horizantal Panel");
					return null;
				}
				mapGrid newMapGrid = new mapGrid();
				newMapGrid.setParentReferences(fieldParent);
				// Four mParent steps up from the fields model may lead to a grid. Any exception
				// along that chain is swallowed and leaves gridParent null, which turns off the
				// detail-table question.
				mapGrid gridParent = null;
				try
				{
					if (fieldParent.mParent.mParent.mParent.mParent is mapGrid)
					{
						gridParent = (mapGrid)fieldParent.mParent.mParent.mParent.mParent;
					}
				}
				catch (Exception)
				{
				}
				string selectedTableName = null;
				DialogResult result = DialogResult.No;
				// The detail-grid question appears only when an enclosing grid's table has detail
				// tables. Otherwise result stays No.
				if (gridParent != null && gridParent.getApplication().metadata.findTable(gridParent.table).detailtables != null)
					result = MessageBox.Show("Is this a detail grid?", "", MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					// Passing the parent grid to TableDialog asks for a detail table of that grid.
					// Passing null asks for any table in the application.
					TableDialog tableDlg = new TableDialog(gridParent, fieldParent.getApplication());
					selectedTableName = tableDlg.getTable();
				}
				else
				{
					TableDialog tableDlg = new TableDialog(null, fieldParent.getApplication());
					selectedTableName = tableDlg.getTable();
				}
				// A null table name from the dialog means the user cancelled.
				if (selectedTableName == null)
					return null; //User Canceled
				// The grid is loaded from the chosen table, its id is cleared, and parent
				// references are set again after loading.
				newMapGrid.LoadGrid(selectedTableName);
				newMapGrid.id = null;
				newMapGrid.setParentReferences(fieldParent);
				return new mapObject[] { newMapGrid };
			}
			else if (barItem.Key == "chart")
			{
				if (fieldParent.layout == mapGridLayout.Horizontal)
				{
					MessageBox.Show("Cannot add Chart into Horizantal Panel");
					return null;
				}
				// A chart is a mapGrid with Chart layout. RemoveAllControlsAndReAdd uses that
				// layout value to create a MapChartControl instead of a MapGridControl.
				mapGrid newMapChart = new mapGrid();
				newMapChart.setParentReferences(fieldParent);
				// Chart layout is set before the table is loaded, and the rest follows the grid
				// path step for step.
				newMapChart.layout = mapGridLayout.Chart;
				mapGrid gridParent = null;
				try
				{
					if (fieldParent.mParent.mParent.mParent.mParent is mapGrid)
					{
						gridParent = (mapGrid)fieldParent.mParent.mParent.mParent.mParent;
					}
				}
				catch (Exception)
				{
				}
				string selectedTableName = null;
				DialogResult result = DialogResult.No;
				if (gridParent != null && gridParent.getApplication().metadata.findTable(gridParent.table).detailtables != null)
					result = MessageBox.Show("Is this a detail grid?", "", MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					TableDialog tableDlg = new TableDialog(gridParent, fieldParent.getApplication());
					selectedTableName = tableDlg.getTable();
				}
				else
				{
					TableDialog tableDlg = new TableDialog(null, fieldParent.getApplication());
					selectedTableName = tableDlg.getTable();
				}
				if (selectedTableName == null)
					return null; //User Canceled
				newMapChart.LoadGrid(selectedTableName);
				newMapChart.id = null;
				newMapChart.setParentReferences(fieldParent);
				return new mapObject[] { newMapChart };
			}
			else if (barItem.Key == "HorizPanel")
			{
				// A horizontal panel nested inside another horizontal panel is refused.
				if (fieldParent.layout == mapGridLayout.Horizontal)
				{
					MessageBox.Show("Cannot add Horizantal Panel into Horizantal Panel");
					return null;
				}
				// A horizontal panel is a field of type horizpanel that owns its own mapFields
				// with Horizontal layout. AddControlNode adds later drops on it to that nested
				// list.
				mapField newHorFieldPanel = new mapField();
				newHorFieldPanel.type = mapFieldType.horizpanel;
				newHorFieldPanel.fields = new mapFields();
				newHorFieldPanel.fields.layout = mapGridLayout.Horizontal;
				newHorFieldPanel.setParentReferences(fieldParent);
				return new mapObject[] { newHorFieldPanel };
			}
			else if (barItem.Key == "button")
			{
				// Buttons get a fixed default caption and an 80×30 size, given as strings.
				newMField.type = mapFieldType.button;
				newMField.title = "Button";
				newMField.width = "80";
				newMField.height = "30";
				newMField.setParentReferences(fieldParent);
			}
			else if (barItem.Key == "video")
			{
				// Video gets its title and size from setFieldDefaults and its start/stop/pause
				// menus from specialtyFieldChanges.
				newMField.type = mapFieldType.video;
				setFieldDefaults(newMField);
				newMField.setParentReferences(fieldParent);
				specialtyFieldChanges(newMField, barItem.Key);
			}
			else if (barItem.Key == "tab" || barItem.Key == "Header" || barItem.Key == "Footer")
			{
				return null; //Not Handeled here (It needs special handeling)
			}
			else if (barItem.Key == "map")
			{
				// Map fields get the generic defaults and can optionally be linked to a detail
				// table through populateMapField.
				populateMapField(newMField, barItem, fieldParent);
			}
			else
			{
				// Fallback path: the field type is parsed from the toolbox key, the title comes
				// from the item text, the font size is "10", and specialtyFieldChanges adds extras
				// for keys such as barcode or image.
				newMField.type = MapConvert.StringToMapField(barItem.Key);
				newMField.title = barItem.Text;
				newMField.fontsize = "10";
				newMField.bold = false;
				newMField.setParentReferences(fieldParent);
				specialtyFieldChanges(newMField, barItem.Key);  
			}
			return new mapObject[] { newMField };
		}

		/// <summary>
		/// Applies the same defaults as the fallback path, then optionally sets lookuptable to a
		/// detail table of the enclosing grid. The field is kept either way.
		/// </summary>
		private static void populateMapField(mapField newMapField, UltraExplorerBarItem barItem, mapFields fieldParent)
		{
			//Defaults
			newMapField.type = MapConvert.StringToMapField(barItem.Key);
			newMapField.title = barItem.Text;
			newMapField.fontsize = "10";
			newMapField.bold = false;
			newMapField.setParentReferences(fieldParent);
			specialtyFieldChanges(newMapField, barItem.Key);


			//Get the parent grid 
			mapGrid gridParent = null; 
			// Same four-level parent walk as the grid path. Any failure leaves gridParent null and
			// skips the question.
			try
			{
				if (fieldParent.mParent.mParent.mParent.mParent is mapGrid)
				{
					gridParent = (mapGrid)fieldParent.mParent.mParent.mParent.mParent;
				}	
			}
			catch (Exception)
			{
			}
			
			//Check if we want a detail table feature
			string selectedTableName = null; 
			DialogResult result = DialogResult.No; 
			if (gridParent != null && gridParent.getApplication().metadata.findTable(gridParent.table).detailtables != null)
				result = MessageBox.Show("Would you like this Map Field to be associated with a detail table?", "",
								MessageBoxButtons.YesNo);

			//get the table if a map feature is required and its not canceled
			if (result == DialogResult.Yes)
			{
				TableDialog tableDlg = new TableDialog(gridParent, fieldParent.getApplication());
				selectedTableName = tableDlg.getTable();
				// A cancelled table dialog leaves the field without a lookuptable, and the caller
				// still adds it.
				if (selectedTableName == null)
					return; //User Canceled
				newMapField.lookuptable = selectedTableName;
			}
		}

		/// <summary>
		/// Only video fields get defaults here. Fields of every other type are left unchanged.
		/// </summary>
		private static void setFieldDefaults(mapField fld)
		{
			if (fld.type == mapFieldType.video)
			{
				fld.title = "Video";
				fld.width = "200";
				fld.height = "50";
			}
		}

		/// <summary>
		/// Matches the toolbox key, not the field type, and the match is case-sensitive, so "Html"
		/// must be capitalized. For barcode, GPS, image and signature, menuitems are built with
		/// isdefault true and contextmenus with isdefault false. Each make call builds new objects,
		/// so the two arrays never share items.
		/// </summary>
		public static void specialtyFieldChanges(mapField newMapField, string fieldType)
		{
			switch (fieldType)
			{
				case ("barcode"):
					newMapField.menuitems = makeBarCodeMenu(true, newMapField);
					newMapField.contextmenus = makeBarCodeMenu(false, newMapField);
					// Barcode and GPS values come from device actions through the menus, so the
					// field itself is read-only.
					newMapField.@readonly = true;
					break;
				case ("gpslocation"):
					newMapField.menuitems = makeGPSMenu(true, newMapField);
					newMapField.contextmenus = makeGPSMenu(false, newMapField);
					newMapField.@readonly = true;
					break;
				case ("image"):
					newMapField.menuitems = makeImageMenu(true, newMapField);
					newMapField.contextmenus = makeImageMenu(false, newMapField);
					newMapField.border = false;
					break;
				case ("label"):
					newMapField.border = false;
					break;
				case ("Html"):
					newMapField.border = false;
					break;
				case ("notefield"):
					// Note fields start with five lines of text.
					newMapField.lines = "5";
					break;	
				case ("audio"):
					newMapField.menuitems = makeAudioMenu(newMapField);
					newMapField.contextmenus = makeAudioMenu(newMapField);
					break;
				case ("video"):
					newMapField.menuitems = makeVideoMenu(newMapField);
					newMapField.contextmenus = makeVideoMenu(newMapField);
					break;
				case("signature"):
					newMapField.menuitems = makeSignatureMenu(true, newMapField);
					newMapField.contextmenus = makeSignatureMenu(false, newMapField);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Builds two items, show location and get location. Each has a single action aimed at
		/// "this", which is the owning field.
		/// </summary>
		static mapMenuItem[] makeGPSMenu(bool isdefault, mapField field)
		{
			//GPS_ShowLocation
			mapMenuItem showLocation = new mapMenuItem();
			showLocation.menuactions = new mapAction[1];
			showLocation.isdefault = isdefault;
			showLocation.label = "GPS_ShowLocation";
			mapAction showLocationItemAction1 = new mapAction();
			showLocationItemAction1.action = mapActionTypes.ShowLocation;
			showLocation.menuactions[0] = showLocationItemAction1;
			showLocationItemAction1.field = "this";
			showLocation.setParentReferences(field);
			//GPS_GetLocation
			mapMenuItem getLocation = new mapMenuItem();
			getLocation.menuactions = new mapAction[1];
			getLocation.isdefault = isdefault;
			getLocation.label = "GPS_GetLocation";
			mapAction getLocationAction = new mapAction();
			getLocationAction.action = mapActionTypes.StartGPSLocation;
			getLocation.menuactions[0] = getLocationAction;
			getLocationAction.field = "this";
			getLocation.setParentReferences(field);

			return new mapMenuItem[] { showLocation, getLocation };
		}
		/// <summary>
		/// Builds clear and capture items for a signature field. Each runs one action on the field
		/// itself.
		/// </summary>
		static mapMenuItem[] makeSignatureMenu(bool isdefault, mapField field)
		{
			mapMenuItem clearItem = new mapMenuItem();
			clearItem.menuactions = new mapAction[1];
			clearItem.isdefault = isdefault;
			clearItem.label = "Signature_Clear";
			mapAction clearAction = new mapAction();
			clearAction.action = mapActionTypes.Signature_Clear;
			clearItem.menuactions[0] = clearAction;
			clearAction.field = "this";
			clearItem.setParentReferences(field);

			mapMenuItem captureItem = new mapMenuItem();
			captureItem.menuactions = new mapAction[1];
			captureItem.isdefault = isdefault;
			captureItem.label = "Signature_Capture";
			mapAction captureAction = new mapAction();
			captureAction.action = mapActionTypes.Signature_Capture;
			captureItem.menuactions[0] = captureAction;
			captureAction.field = "this";
			captureItem.setParentReferences(field);

			return new mapMenuItem[] { clearItem, captureItem };
		}

		/// <summary>
		/// Builds a one-item menu that reads a barcode into the field itself.
		/// </summary>
		static mapMenuItem[] makeBarCodeMenu(bool isdefault, mapField field)
		{
			mapMenuItem readBarCode = new mapMenuItem();
			readBarCode.menuactions = new mapAction[1];
			readBarCode.isdefault = isdefault;
			readBarCode.label = "Read Barcode";

			mapAction ShowImageItemAction1 = new mapAction();
			ShowImageItemAction1.action = mapActionTypes.ReadBarcode;
			readBarCode.menuactions[0] = ShowImageItemAction1;
			ShowImageItemAction1.field = "this";
			readBarCode.setParentReferences(field);

			return new mapMenuItem[] { readBarCode };
		}
		/// <summary>
		/// Builds three items: show the image, capture from a device, and load from a local file.
		/// Each runs one action on the field itself.
		/// </summary>
		static mapMenuItem[] makeImageMenu(bool isdefault, mapField field)
		{
			//ShowImage
			mapMenuItem showImageMenuItem = new mapMenuItem();
			showImageMenuItem.menuactions = new mapAction[1];
			showImageMenuItem.isdefault = isdefault;
			showImageMenuItem.label = "Show Image";

			mapAction ShowImageItemAction1 = new mapAction();
			ShowImageItemAction1.action = mapActionTypes.ShowImage;
			showImageMenuItem.menuactions[0] = ShowImageItemAction1;
			ShowImageItemAction1.field = "this";
			showImageMenuItem.setParentReferences(field);

			//GetImageFromCamera
			mapMenuItem getImageFromMenuItem = new mapMenuItem();
			getImageFromMenuItem.menuactions = new mapAction[1];
			getImageFromMenuItem.isdefault = isdefault;
			getImageFromMenuItem.label = "Camera";

			mapAction getImageFromCameraAction1 = new mapAction();
			getImageFromCameraAction1.action = mapActionTypes.GetImageFromDevice;
			getImageFromMenuItem.menuactions[0] = getImageFromCameraAction1;
			getImageFromCameraAction1.field = "this";
			getImageFromMenuItem.setParentReferences(field);

			//GetImageFromFile
			mapMenuItem getImageFromFileMenuItem = new mapMenuItem();
			getImageFromFileMenuItem.menuactions = new mapAction[1];
			getImageFromFileMenuItem.isdefault = isdefault;
			getImageFromFileMenuItem.label = "From File";

			mapAction getImageFromFileAction1 = new mapAction();
			getImageFromFileAction1.action = mapActionTypes.GetImageFromLocalFile;
			getImageFromFileMenuItem.menuactions[0] = getImageFromFileAction1;
			getImageFromFileAction1.field = "this";
			getImageFromFileMenuItem.setParentReferences(field);

			return new mapMenuItem[] { showImageMenuItem, getImageFromMenuItem, getImageFromFileMenuItem };
		}
		/// <summary>
		/// Builds a one-action menu item that targets the field itself. The audio and video menus
		/// use it, and it gives the same structure as the hand-built items above.
		/// </summary>
		private static mapMenuItem createMenuItemWithAction(bool isDefault, string label, mapActionTypes actionToAdd, mapField field)
		{
			mapAction action = new mapAction();
			action.action = actionToAdd;
			action.field = "this";

			mapMenuItem m = new mapMenuItem();
			m.menuactions = new mapAction[1];
			m.menuactions[0] = action;
			m.isdefault = isDefault;
			m.label = label;
			m.setParentReferences(field);
			return m;
		}
		/// <summary>
		/// Audio items are all built with isdefault false, for both menuitems and contextmenus.
		/// </summary>
		static mapMenuItem[] makeAudioMenu(mapField field)
		{
			return new mapMenuItem[] {
				createMenuItemWithAction(false, "Play", mapActionTypes.AudioPlay,field),
				createMenuItemWithAction(false, "Record", mapActionTypes.AudioNew,field),
				createMenuItemWithAction(false, "Append", mapActionTypes.AudioAppend,field)
			};
		}
		/// <summary>
		/// Video items are all built with isdefault false, for both menuitems and contextmenus.
		/// </summary>
		static mapMenuItem[] makeVideoMenu(mapField field)
		{
			return new mapMenuItem[] {
				createMenuItemWithAction(false, "Start", mapActionTypes.VideoControl_Start,field),
				createMenuItemWithAction(false, "Stop", mapActionTypes.VideoControl_Stop,field),
				createMenuItemWithAction(false, "Pause", mapActionTypes.VideoControl_Pause,field)
			};
		}
		#region EventHandelers
		/// <summary>
		/// Accepts every drag entering the panel background. Toolbox items and controls already on
		/// the form both get All. Exceptions go to the shared error handler.
		/// </summary>
		private void mapFields_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				UltraExplorerBarItem fieldItem = e.Data.GetData(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;
				if (fieldItem != null)
				{
					//Controls from ToolBoxes are of type UltraExplorerBarItem
					e.Effect = DragDropEffects.All;
				}
				else
				{
					//Control from Placed on Form
					e.Effect = DragDropEffects.All;
				}
			}
			catch (Exception ex)
			{
				Bravinix.Utils.ErrorHandler.handleError(ex);
			}

			
		}
		/// <summary>
		/// Attached to each child by addControl so drags over a child are accepted too.
		/// </summary>
		private void _mapField_DragEnter(object sender, DragEventArgs e)
		{
			
			e.Effect = DragDropEffects.All;
		}
		/// <summary>
		/// Cursor shared by every instance of the panel and loaded once, on the first drag-over.
		/// </summary>
		static System.Windows.Forms.Cursor dropAboveCursor=null;
		/// <summary>
		/// Shared by the panel and its children. A drag without a toolbox item is treated as a
		/// move, and a toolbox drag allows All.
		/// </summary>
		private void mapFields_DragOver(object sender, DragEventArgs e)
		{
			UltraExplorerBarItem fieldItem = e.Data.GetData(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;
			
			if (fieldItem == null)
			{
				//Move Control
				e.Effect = DragDropEffects.Move;

			}
			else
			{
				e.Effect = DragDropEffects.All;
			}

			if (dropAboveCursor == null)
			{
				// Loads the cursor file from the cursors folder under the startup path. If loading
				// throws, the hand cursor is used from then on.
				try
				{
					dropAboveCursor = new System.Windows.Forms.Cursor(Application.StartupPath + "/cursors/DropAboveCursor.cur");
				}
				catch (Exception)
				{
					dropAboveCursor = System.Windows.Forms.Cursors.Hand;
				} 
			}

			
			// Set on every DragOver event while the drag lasts.
			Cursor.Current = dropAboveCursor;
		}
				
		/// <summary>
		/// Drop handler on child controls, so sender is the child that was dropped on. An existing
		/// control from the same parent is moved in front of that child. A toolbox item goes to
		/// AddControlNode with the child as the target.
		/// </summary>
		private void mapField_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				try
				{
					// The finally block below clears the flag on every exit, including the early
					// returns.
					this.mapEditPanel.SuspendLayoutFlag = true;
					UltraExplorerBarItem fieldItem = e.Data.GetData(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;
					if (fieldItem == null)
					{
						object objData = e.Data.GetData(typeof(Bravinix.AppBuilder.Library.OutlineControl.DragDropContainer));
						Bravinix.AppBuilder.Library.OutlineControl.DragDropContainer dragNodeContainer = objData as Bravinix.AppBuilder.Library.OutlineControl.DragDropContainer;

						if (dragNodeContainer != null)
						{
							MapControl fieldControl = dragNodeContainer.fc;
							if (fieldControl == null)
								return;
							mapObject mapFieldObject = fieldControl.GetMapObject();
							if (mapFieldObject is mapHeader)
								return; //Cannot drag the header
							MapControl toMapControl = (MapControl)sender;
							// Dropping a control onto itself changes nothing.
							if (fieldControl == toMapControl) //Control
							{
								e.Effect = DragDropEffects.None;
								return;
							}
							// Only siblings that share a parent model can be reordered here, so a
							// control can't move into another container this way.
							if (mapFieldObject.mParent != toMapControl.GetMapObject().mParent)
							{
								MessageBox.Show("Cannot move a control into another control");
								return; 
							}
							//Just a move
							this.mapEditPanel.outlinecontrol.Visible = false;
							
							// The dragged item is removed first, then inserted at the target's
							// index in the shortened list, so it always ends up just before the
							// target. With [A,B,C], dragging C onto A gives [C,A,B], and dragging
							// A onto C gives [B,A,C].
							List<object> itemsNew = new List<object>((object[])mapfields.Items);
							itemsNew.Remove(fieldControl.GetMapObject());
							//remove and reAdd to the correct index

							int insertAtIndex = 0;
							if (toMapControl.GetMapObject() is mapGrid)
							{
								insertAtIndex = itemsNew.IndexOf((mapGrid)toMapControl.GetMapObject());
							}
							else
							{
								insertAtIndex = itemsNew.IndexOf((mapField)toMapControl.GetMapObject());
							}
							itemsNew.Insert(insertAtIndex, fieldControl.GetMapObject());

							this.mapfields.Items = itemsNew.ToArray();
							// After Items changes, all child controls are rebuilt so the Controls
							// order matches the new array.
							RemoveAllControlsAndReAdd(-1, this.Width - 20);

							this.mapEditPanel.SuspendLayoutFlag = false;
							this.mapEditPanel.layout();
							return;
						}
					}

					// Toolbox drop: a sender that isn't a MapControl ends the drop without
					// changes.
					MapControl droppedOnControl = sender as MapControl;
					if (droppedOnControl == null) return;

					this.mapEditPanel.updatingControls = true;
					AddControlNode(fieldItem, droppedOnControl);
					this.mapEditPanel.updatingControls = false;
					
				}
				finally
				{
					this.mapEditPanel.SuspendLayoutFlag = false;
				}
			}
			catch (Exception ex)
			{
				Bravinix.Utils.ErrorHandler.handleError(ex);
			}
		}
		/// <summary>
		/// Adds a toolbox item relative to droppedOnControl. The tab, header, footer and subtitle
		/// keys change the containing screen, tab or option. All other keys create model objects
		/// and insert them next to or inside the target. The toolbox is refreshed at the end in
		/// every case.
		/// </summary>
		public void AddControlNode(UltraExplorerBarItem barItem, MapControl droppedOnControl)
		{
			//We will be handeling any special controls with this section
			if (barItem.Key == "tab")
			{
				// The tab path casts the model chain fields → tab → tabs → option, so it works
				// only when this panel sits directly in a tab.
				mapTab parentTab = (mapTab)this.mapfields.mParent;
				mapTabs parentTabs = (mapTabs)parentTab.mParent;
				mapOption parentOption = (mapOption)parentTabs.mParent;
				// With two or more tabs the tabs control adds the tab itself. Otherwise a new
				// mapTab is appended and named from the new count: one existing tab gives length
				// 2, so the name is "tab2".
				if (parentOption.tabs.tab.Length >= 2) //Already at max so update it
				{
					((MapTabsControl)parentOption.tabs.mapControl).addSingleTab();
				}
				else
				{
					mapTab newTab = new mapTab();
					newTab.setParentReferences(parentTabs);
					parentOption.tabs.tab = (mapTab[])mapArrays.InsertAtEnd<mapTab>(parentOption.tabs.tab, newTab);
					newTab.name = "tab" + parentOption.tabs.tab.Length.ToString();
					parentOption.getParentMapControl();
					// The edit panel rebuilds its controls so the new tab appears.
					mapEditPanel.reloadControls();
				}
			}
			else if (barItem.Key == "Header")
			{
				// A header is added through the option control. From a screen it is one level up.
				// From a tab it is three levels up to the tabs control, whose parent is the
				// option. The new header is then selected through Control_Click.
				MapControl parentControl = (MapControl)this.Parent;
				if (parentControl is MapScreenControl)
				{
					object parentOfParentControl = parentControl.Parent;
					if (parentOfParentControl is MapOptionControl)
					{
						MapControl mc = ((MapOptionControl)parentOfParentControl).addHeader();
						mapEditPanel.Control_Click(mc, null);
					}
				}
				else if (parentControl is MapTabControl)
				{
					object parentOfParentControl = parentControl.Parent.Parent.Parent;
					if (parentOfParentControl is MapTabsControl)
					{
						MapOptionControl parentOptionControl = (MapOptionControl)((MapTabsControl)parentOfParentControl).Parent;
						MapControl result = parentOptionControl.addHeader();
						mapEditPanel.Control_Click(result, null);

					}
				}
			}
			else if (barItem.Key == "Footer")
			{
				// Same parent search as the header path. In the screen case the new footer is
				// added but not selected. In the tab case it is selected.
				MapControl parentControl = (MapControl)this.Parent;
				if (parentControl is MapScreenControl)
				{
					object parentOfParentControl = parentControl.Parent;
					if (parentOfParentControl is MapOptionControl)
					{
						MapOptionControl parentOptionControl = (MapOptionControl)parentOfParentControl;
						parentOptionControl.addFooter();
					}
				}
				else if (parentControl is MapTabControl)
				{
					object parentOfParentControl = parentControl.Parent.Parent.Parent;
					if (parentOfParentControl is MapTabsControl)
					{
						MapOptionControl parentOptionControl = (MapOptionControl)((MapTabsControl)parentOfParentControl).Parent;
						
						MapControl result = parentOptionControl.addFooter();
						mapEditPanel.Control_Click(result, null);
					}
				}
			}
			else if (barItem.Key == "subtitle")
			{
				// The subtitle is added by the screen or tab that contains this panel.
				MapControl parentControl = (MapControl)this.Parent;
				if (parentControl is MapScreenControl)
				{
					((MapScreenControl)parentControl).addSubtitle();
				}
				else if (parentControl is MapTabControl)
				{
					((MapTabControl)parentControl).addSubtitle();
				}
			}
			else
			{
				// Multifield is true, so the wizard may return several fields.
				mapObject[] newMapObjects = getNewDragDropMapField(mapEditPanel, barItem, this.mapfields, true);
				if (newMapObjects == null) return; //The user canceled
				// InsertBeforeItemObject receives this by reference. It is then passed to
				// RemoveAllControlsAndReAdd as the index of the control to focus, and -1 focuses
				// none.
				int moveBeforeIndex = -1;
				foreach (mapObject objectToAdd in newMapObjects)
				{
					if (droppedOnControl != null)
					{
						if (droppedOnControl.GetMapObject() is mapField)
						{
							mapField dropMField = (mapField)droppedOnControl.GetMapObject();
							// Dropping onto a horizontal panel field appends to that panel's
							// nested fields, not to this panel's list.
							if(dropMField.type == mapFieldType.horizpanel)
							{
								//If this is a Horizantal Panel We add a field to the fields array
								mapFields horFields = dropMField.fields;
								// Appending leaves moveBeforeIndex unchanged.
								horFields.Items = mapArrays.InsertAtEndObject((object[])horFields.Items, objectToAdd);
							}
							else
								mapfields.Items = mapArrays.InsertBeforeItemObject((object[])mapfields.Items, dropMField, objectToAdd, ref moveBeforeIndex);
						}
						else if (droppedOnControl.GetMapObject() is mapGrid)
						{
							mapGrid dropMField = (mapGrid)droppedOnControl.GetMapObject();
							mapfields.Items = mapArrays.InsertBeforeItemObject((object[])mapfields.Items, dropMField, objectToAdd, ref moveBeforeIndex);
						}
						else if (droppedOnControl.GetMapObject() is mapFields) //A Horizantal Panel
						{
							mapFields dropMField = (mapFields)droppedOnControl.GetMapObject();
							dropMField.Items = mapArrays.InsertAtEndObject((object[])dropMField.Items, objectToAdd);
						}
					}
					else
					{
						// With no target control, new objects go at the end of this panel's list.
						mapfields.Items = mapArrays.InsertAtEndObject((object[])mapfields.Items, objectToAdd);
					}
				}
				// Rebuilding reads Items again, so the new objects get controls, and
				// moveBeforeIndex picks the one to focus and select.
				RemoveAllControlsAndReAdd(moveBeforeIndex, this.Width - 20);
			}
			mapEditPanel.updateToolbox();
		}
		/// <summary>
		/// Drop handler for the panel background. A control already on the form is placed by the
		/// drop's Y position, and a new toolbox object is appended at the end. The edit panel lays
		/// out again after the flag has been cleared.
		/// </summary>
		public void mapFields_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				try
				{
					this.mapEditPanel.SuspendLayoutFlag = true;
					UltraExplorerBarItem fieldItem = e.Data.GetData(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;
					if (fieldItem == null)
					{

						//Control from Placed on Form
						object objData = e.Data.GetData(typeof(Bravinix.AppBuilder.Library.OutlineControl.DragDropContainer));
						Bravinix.AppBuilder.Library.OutlineControl.DragDropContainer dragNodeContainer = objData as Bravinix.AppBuilder.Library.OutlineControl.DragDropContainer;

						if (dragNodeContainer != null)
						{
							// The outline control's drag container carries the dragged MapControl
							// in fc.
							MapControl fieldControl =  dragNodeContainer.fc;
							if (fieldControl == null)
								return; //drop error no idea how this happens cant reporduce

							if (fieldControl.GetMapObject() is mapHeader)
							{
								return; //Cannot drag the header
							}
							// A control dragged out of a MapPanelFieldsControl is removed there
							// first. Its width is then reset: buttons get "80" and other fields
							// get "100%".
							if (fieldControl.Parent is MapPanelFieldsControl)
							{
								MapPanelFieldsControl mpfControl = (MapPanelFieldsControl)fieldControl.Parent;
								if (mpfControl != null)
								{
									mpfControl.dropField(fieldControl, fieldControl.GetMapObject());
								}
								if (fieldControl is MapFieldButtonControl)
								{
									((mapField)fieldControl.GetMapObject()).width = "80";
								}
								else
									((mapField)fieldControl.GetMapObject()).width = "100%";
							}

							//Just a move
							// Find the control that the item was dropped onto.
							// Determine where in the Outline we need to
							// move the child node to
							int dropBeforeIndex = -1;
							// Converts the screen drop point to panel coordinates and looks for
							// the first item i where dragY is above both the bottom of item i and
							// the top of item i+1. The last item is never picked, and a drop below
							// all items leaves -1 and appends. For tops 0, 32, 64 with height 30,
							// dragY 40 gives index 1. The index counts positions in Items before
							// the dragged item is removed.
							Point screenPoint = new Point(e.X, e.Y);
							int dragY = this.PointToClient(screenPoint).Y;
							for (int i = 0; i < ((Object[])mapfields.Items).Length; i++)
							{
								// Item bounds come from each item's mapControl, which addControl
								// set during the last rebuild.
								MapControl tmp = (MapControl)((mapObject)((Object[])mapfields.Items)[i]).mapControl;
								if (dragY < tmp.Bottom)
								{
									if (i < ((Object[])mapfields.Items).Length - 1) //Dont do this for the last one (will always move to the top because bottom > sortouline.bottom)
									{
										MapControl tmp2 = (MapControl)((mapObject)((Object[])mapfields.Items)[i + 1]).mapControl;
										if (dragY < tmp2.Top)
										{
											dropBeforeIndex = i;
											break;
										}
									}
								}

							}
							this.mapEditPanel.outlinecontrol.Visible = false;


							ArrayList itemsNew = new ArrayList(mapfields.Items);
							itemsNew.Remove(fieldControl.GetMapObject());

							//remove and reAdd to the correct index
							if (dropBeforeIndex == -1)
								itemsNew.Insert(itemsNew.Count, fieldControl.GetMapObject());
							else
								itemsNew.Insert(dropBeforeIndex, fieldControl.GetMapObject());

							// Parent references are reset because the control may have come from a
							// different fields model.
							fieldControl.GetMapObject().setParentReferences(mapfields);
							mapfields.Items = (object[])itemsNew.ToArray(typeof(object));

							
							mapfields.Items = mapfields.Items;
							RemoveAllControlsAndReAdd(-1, this.Width - 20);

							// Lets the edit panel process control updates again before the layout
							// request.
							this.mapEditPanel.updatingControls = false;
							this.mapEditPanel.layout();

							return; //the rest of the code is for creating a new control
						}
					}

					// Tabs can only be added from the toolbox. The panel itself is passed as the
					// drop target.
					if (fieldItem.Key == "tab") //Interupt can only add a tab from the toolbar
					{
						this.mapEditPanel.SuspendLayoutFlag = true;
						AddControlNode(fieldItem, this);
						this.mapEditPanel.SuspendLayoutFlag = false;
					}
					else if (fieldItem.Key == "subtitle")
					{
						// Subtitles are only accepted on vertical panels. A drop on a horizontal
						// panel is ignored.
						if (mapfields.layout == mapGridLayout.Vertical) //Cannot add subtitles to the middle of a panel
						{
							MapControl parentControl = (MapControl)this.Parent; //The Map Control is a map screen or a map tab
							if (parentControl is MapScreenControl)
							{
								//We will clear the control (remove) 
								this.Controls.Clear();
								((MapScreenControl)parentControl).addSubtitle();
							}
							else if (parentControl is MapTabControl)
							{
								((MapTabControl)parentControl).addSubtitle();
								this.RemoveAllControlsAndReAdd(-1, this.Width - 20);
							}
						}
					}
					else if (fieldItem.Key == "Header")
					{
						// Walks up the control tree to the nearest MapOptionControl. If none is
						// found, no header is added.
						System.Windows.Forms.Control parentControl = this;
						while (parentControl != null && !(parentControl is MapOptionControl)) //Find the MapOptionControl
						{
							parentControl = parentControl.Parent;
						}
						if (parentControl is MapOptionControl)
						{
							MapControl mc = ((MapOptionControl)parentControl).addHeader();
							mapEditPanel.Control_Click(mc, null);
						}
					}
					else if (fieldItem.Key == "Footer")
					{
						// Same upward search for the option control, used here to add a footer.
						System.Windows.Forms.Control parentControl = this;
						while (parentControl != null && !(parentControl is MapOptionControl))
						{
							parentControl = parentControl.Parent;
						}
						if (parentControl != null)
						{
							MapControl mc = ((MapOptionControl)parentControl).addFooter();
							mapEditPanel.Control_Click(mc, null);
						}
					}
					else
					{
						// New objects from the panel background always go at the end of the list.
						mapObject[] newMapObjects = getNewDragDropMapField(mapEditPanel, fieldItem, this.mapfields, true);
						if (newMapObjects == null) //The user canceled
							return;

						foreach (mapObject objectToAdd in newMapObjects)
						{

							mapfields.Items = mapArrays.InsertAtEndObject((object[])mapfields.Items, objectToAdd);
						}
						// The last item is focused and selected after the rebuild. A wizard
						// returning three fields onto five existing ones gives length 8, so index
						// 7.
						int index = ((object[])mapfields.Items).Length - 1;
						RemoveAllControlsAndReAdd(index, this.Width - 20);
					}
					mapEditPanel.updateToolbox();
				}
				finally
				{
					this.mapEditPanel.SuspendLayoutFlag = false;
				}
				// Runs after the finally block, so it runs with SuspendLayoutFlag already cleared.
				this.mapEditPanel.layout();
			}
			catch (Exception ex)
			{
				Bravinix.Utils.ErrorHandler.handleError(ex);
			}
		}
		#endregion
		/// <summary>
		/// Removes all controls from the frame frmPreview 
		/// and re-adds then in the corrects orders (utilizes the order of mapField objects)
		/// </summary>
		public void RemoveAllControlsAndReAdd(int newControlIndex, int width)
		{
			// Rebuilds every child from mapfields.Items. Grids become chart or grid controls based
			// on their layout, and all other items go through MapFieldControlFactory. Each control
			// is wired by addControl, added in array order and then initialized. The control at
			// newControlIndex, if any, gets focus and a synthetic mouse-down so the edit panel
			// selects it.
			this.Controls.Clear();
			if (this.mapfields.Items == null)
				return;
			// Built in a first loop and added in a second, so no control is added while the model
			// array is still being walked.
			UserControl[] UserControls = new UserControl[((object[])this.mapfields.Items).Length];
			MapControl newControlFocusIndex = null;

			for (int i = 0; i < ((object[])mapfields.Items).Length; i++)
			{
				MapControl fieldControl;

				if (((object[])mapfields.Items)[i] is mapGrid)
				{
					if (((mapGrid)((object[])mapfields.Items)[i]).layout == mapGridLayout.Chart)
					{
						fieldControl = new MapChartControl((mapGrid)((object[])mapfields.Items)[i], this.mapEditPanel);
					}
					else
					{
						fieldControl = new MapGridControl((mapGrid)((object[])mapfields.Items)[i], this.mapEditPanel);
					}
					
					((mapGrid)((object[])mapfields.Items)[i]).mapControl = fieldControl;
				}
				else
				{
					// Every item that isn't a mapGrid is cast to mapField. The width tells the
					// factory how much room the field has.
					fieldControl = MapFieldControlFactory.CreateFieldControl((mapField)((object[])mapfields.Items)[i], this.mapEditPanel, width);
					((mapField)((object[])mapfields.Items)[i]).mapControl = fieldControl;
				}
				// A newControlIndex of -1 or past the end matches no item, and nothing is focused.
				if (i == newControlIndex)
					newControlFocusIndex = fieldControl;

				
				UserControls[i] = addControl(fieldControl, i);
				
				
			}

			for (int i = 0; i < UserControls.Length; i++)
			{
				
				// Init runs only after a control has joined this panel's Controls collection.
				this.Controls.Add(UserControls[i]);
				((MapControl)UserControls[i]).Init();
			}
			if (newControlFocusIndex != null)
			{
				newControlFocusIndex.Focus();
				// The edit panel's mouse-down handler is called with plain EventArgs to select the
				// new control as if it had been clicked.
				EventArgs e = new EventArgs();
				mapEditPanel._UserControl_MouseDown(newControlFocusIndex, e);
			}


		}

		/// <summary>
		/// Connects a child to the editor. Mouse-down goes to the edit panel, and drag events go to
		/// this panel's child handlers, so mapField_DragDrop gets the child as sender. The item's
		/// mapControl is set to the control again before it is returned.
		/// </summary>
		private UserControl addControl(MapControl _mapControl, int i)
		{

			_mapControl.MouseDown += new MouseEventHandler(mapEditPanel._UserControl_MouseDown);

			_mapControl.DragDrop += new DragEventHandler(mapField_DragDrop);
			_mapControl.DragOver += new DragEventHandler(mapFields_DragOver);
			_mapControl.DragEnter += new DragEventHandler(this._mapField_DragEnter);
			
			((mapObject)((object[])mapfields.Items)[i]).mapControl = _mapControl;
			return _mapControl;
		}

		/// <summary>
		/// Deleting a field first checks the constraints of the enclosing tabs. If any use the
		/// field's id, they are listed and the delete stops. Otherwise the user confirms, with a
		/// stronger warning for grids, and dropfield does the removal.
		/// </summary>
		public void DeleteField_Click(Control fieldControl, mapObject mapObject)
		{
			if (mapObject is mapField)
			{
				mapField mapfield = (mapField)mapObject;
				// Three parent steps from the field reach the tabs model: field → fields → tab →
				// tabs.
				mapTabs _tabs = (mapTabs)mapfield.mParent.mParent.mParent;
				List<string> fieldsInUse = new List<string>();
				string errmsg = "";

				_tabs.findFieldIdInUse(mapfield.getId(), fieldsInUse);
				if (fieldsInUse.Count != 0)
				{
					errmsg = "This field is used in the following constraints:\n";
					foreach (string entry in fieldsInUse)
					{
						errmsg += entry + "\n";
					}
					errmsg += "\nPlease remove the constraints first.";
					MessageBox.Show(errmsg);
					return;
				}
			}

			DialogResult result;
			string message = "Are you sure you want to delete this field?";
			if (mapObject is mapGrid)
			{
				message = "Are you sure you want to delete this grid and all its associated forms?";
			}
			result = MessageBox.Show(message, "Delete Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				dropfield(fieldControl, mapObject);
			}
		}
		/// <summary>
		/// Removes the child control and its item. When only one item remains, NewItemsObj stays
		/// null, so Items becomes null, which the rebuild and constructor treat as empty. Focus and
		/// the property grid then move to this panel, and the edit panel is told of the deletion
		/// with the fields model and lays out again.
		/// </summary>
		public void dropfield(Control fieldControl, mapObject mapObject)
		{
			mapObject fieldobj = GetMapObject();
			// GetMapObject returns mapfields, so this clears the fields model's own control
			// reference, not the deleted item's.
			GetMapObject().mapControl = null;
			this.Controls.Remove(fieldControl);
			object[] fields = this.mapfields.Items;
			object[] NewItemsObj = null;
			if (fields.Length > 1)
			{
				NewItemsObj = mapArrays.RemoveItemObject(fields, mapObject);

			}
			fields = NewItemsObj;
			this.mapfields.Items = fields;
			this.mapEditPanel.mapControlFocus = this;
			this.mapEditPanel.outlinecontrol.Visible = false;
			this.mapEditPanel.setPropertyObject(MapPropertyFactory.CreateProperty(GetMapObject()), null);
			mapEditPanel.fieldDeleted(fieldobj);
			mapEditPanel.layout();
		}
		/// <summary>
		/// Follows dropfield step for step, but does not hide the outline control.
		/// </summary>
		public void DeleteGrid(Control fieldControl, mapObject mapObject)
		{
						MapTabFieldsControl control = this;
						mapObject fieldobj = control.GetMapObject();
						control.GetMapObject().mapControl = null;
						this.Controls.Remove(fieldControl);
						object[] fields = control.mapfields.Items;
						object[] NewItemsObj = null;
						if (fields.Length > 1)
						{
						    NewItemsObj = mapArrays.RemoveItemObject(fields, mapObject);
						
						}
						fields = NewItemsObj;
						control.mapfields.Items = fields;
						this.mapEditPanel.mapControlFocus = control;
						this.mapEditPanel.setPropertyObject(MapPropertyFactory.CreateProperty(control.GetMapObject()), null);

						mapEditPanel.fieldDeleted(fieldobj);
						mapEditPanel.layout();
					
		}


		private void MapFields_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Clicks on the panel background go to the edit panel with this panel as the sender, so
		/// the panel itself can be selected.
		/// </summary>
		private void mapFieldsPnl_Click(object sender, EventArgs e)
		{
			mapEditPanel._UserControl_Click(this, e);
			
		}

		/// <summary>
		/// Removes mapobj from Items if it is there and rebuilds the children. Removing the last
		/// item leaves an empty array, not null. A null Items array leaves everything unchanged.
		/// </summary>
		public void mapFields_dropField(mapObject mapobj)
		{
			if (this.mapfields.Items != null)
			{
				List<object> itemsNew = new List<object>((object[])this.mapfields.Items);
				if (itemsNew.Contains(mapobj))
					itemsNew.Remove(mapobj);
				this.mapfields.Items = (object[])itemsNew.ToArray();
				this.mapfields.Items = this.mapfields.Items;
				RemoveAllControlsAndReAdd(-1, this.Width - 20);
			}
		}
	}
}
