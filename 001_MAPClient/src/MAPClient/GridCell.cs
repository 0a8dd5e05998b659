using System;
using Bravinix.ProjectObjectModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MAPClient
{
	/// <summary>
	/// Holds a voice recording either as bytes in memory or as a path to a file.
	/// </summary>
	public class VoiceNote
	{
		private string _filePath;
		public string FilePath
		{
			get { return _filePath; }
			set { _filePath = value; }
		}
		private byte[] _buffer;

		public VoiceNote()
		{
			_filePath = "";
			_buffer = null;
		}

		/// <summary>
		/// Leaves _filePath null, so GetVoiceInFile on this instance passes a null path to
		/// FileStream.
		/// </summary>
		public VoiceNote(byte[] buffer)
		{
			_buffer = buffer;
		}

		public VoiceNote(string path)
		{
			_filePath = path;
			_buffer = null;
		}

		public byte[] GetVoiceInMemory()
		{
			// Without a buffer the file is read each time and nothing is cached. A missing file
			// throws.
			if (_buffer == null)
			{
				using (System.IO.FileStream fs = new System.IO.FileStream(_filePath,System.IO.FileMode.Open,System.IO.FileAccess.Read))
				{
					System.IO.BinaryReader br =  new System.IO.BinaryReader(fs);
					// The length is cast to int, so the whole file is read in one call.
					byte[] buffer =  br.ReadBytes((int)fs.Length);
					br.Close();
					fs.Close();
					return buffer;
				}
			}
			return _buffer;
		}

		public bool GetVoiceInFile()
		{
			// Writes the buffer to _filePath, replacing any existing file. It returns false when
			// there is no buffer to write.
			if (_buffer != null)
			{
				using (System.IO.FileStream fs = new System.IO.FileStream(_filePath,System.IO.FileMode.Create,System.IO.FileAccess.Write))
				{
					System.IO.BinaryWriter br =  new System.IO.BinaryWriter(fs);
					br.Write(_buffer);
					br.Close();
					fs.Close();
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// One drawn cell in a multiline grid row. It also adds its extra height to the row manager's
	/// row offset, so cells below it move down.
	/// </summary>
	public class GridCell
	{
		private const int CONTROLL_TEXT_BORDER = 1;  //border at the top and bottom of each text item
		public HeaderCell headerCell;
		private object objectValue;
		private String formattedValue;   //also the value saved for later
		private String caption;
		private byte[] imgbytes;
		public int width;
		public int height;
		private int xpos;
		private int ypos;
		private int drawX;
		private int drawY;
		private WeakReference wrRowManager;
		private String fieldname;
		private bool expanded;
		private ColumnDef coldef;
		private String[] values; //holds the string values for the text cell
		private int wordWrapHeight;
		private Image bmp;
		private Font font;
		private Action backgroundAction;
		
		#region Colors
		protected mapColorsCType colors = new mapColorsCType();
		#endregion

		#region constructor
		/// <summary>
		/// Constructor that determines the inital values of the GridCell (text-based)
		/// </summary>
		/// <param name="row">The BravinixDataRow containing the data to populate the grid with</param>
		/// <param name="coldef">The ColumnDef for the column to use when populating the GridCell</param>
		/// <param name="caption">the caption displaying at the left of the grid cell</param>
		/// <param name="height">the height of the cell (note: this is overridden for certain textalign property)</param>
		/// <param name="rowManager">the MultilineCellsRowManager that manages the row this cell is in</param>
		/// <param name="expanded">whether the cell is expanded (not supported)</param>
		public GridCell(BravinixDataRow row, ColumnDef coldef, String  caption,  int height, MultilineCellsRowManager rowManager, bool expanded,Font cellFont, bool horiz )
		{
			this.coldef = coldef;
			this.caption = caption;
			xpos = coldef.mapColumn.xpos_int;
			width = coldef.getCalcWidth();
			// formattedValue is still null at this point, so values always has one entry.
			// wordWrapHeight therefore equals height, or 0 when the width is 0.
			values = new string[] { formattedValue };
			this.height = (horiz? height: FontUtilities.resizeHeight_X(height));
			if (width != 0) wordWrapHeight = (height * values.Length);  else wordWrapHeight = 0;

			ypos = (int)coldef.mapColumn.ypos_int;
			// Cells on the first line (ypos 0) and zero-width cells are not shifted by growth from
			// earlier cells.
			if (rowManager.getRowOffset() > 0 && width != 0 && ypos !=0) {
				ypos += rowManager.getRowOffset();
			}
			if (wordWrapHeight > height) {
				rowManager.addRowOffset(wordWrapHeight - height);
			}

			// Held weakly so the cell does not keep its row manager alive. setValue and drawing
			// assume Target is still set.
			wrRowManager = new WeakReference(rowManager);

			fieldname = coldef.mapColumn.field;
			this.expanded = expanded;
			font = cellFont;
			if (row != null)
			{
				setValue(row);
			}
		} //end constructor
		#endregion

		#region SetValue
		/// <summary>
		/// Populates the grid cell with data
		/// </summary>
		/// <param name="row">the data row to populate the grid cell with</param>
		public void setValue(BravinixDataRow row)
		{
			string colName = coldef.mapColumn.field;

			// Blob columns keep their raw bytes for image drawing. A value that is not a byte
			// array is treated as no image.
			if (coldef.getTableColumnType() == mapFieldDefType.blob)
			{
				if (bmp != null)
				{
					bmp.Dispose();
					bmp = null;
				}
				try
				{
					if (row.getCellData(colName) != null)
						imgbytes =  (byte[])row.getCellData(colName);
					else
						imgbytes = null;
				}
				catch(InvalidCastException)
				{
					imgbytes = null;
				}
			}
			else
			{
				formattedValue = getValueForGridDisplay(colName,row, coldef);
				objectValue = row.getCellData(colName);
			}
			
			// Recomputed from the column definition, so calling setValue again does not pile up
			// earlier offsets.
			ypos = (int)coldef.mapColumn.ypos_int;
            if (ypos == 0)
            {
                // Raises the height toward the touchscreen minimum. Cells below the first line
                // move down by the same amount so they do not overlap it.
                height = FontUtilities.getFocusHeight(FontUtilities.TOUCHSCREENMINHEIGHT, height); //because 1 in actual cases implies unique height property of cell, but not minheight 
            }
            else
            {
                ypos += FontUtilities.getFocusHeight(FontUtilities.TOUCHSCREENMINHEIGHT, height) - height; //because 1 in actual cases implies unique height property of cell, but not minheight 
            }

			MultilineCellsRowManager rowManager = (MultilineCellsRowManager)wrRowManager.Target;
			if (rowManager.getRowOffset() > 0 && width != 0 && ypos != 0)
				ypos += rowManager.getRowOffset();

			if (wordWrapHeight > height)
			{
					rowManager.addRowOffset(wordWrapHeight - height);
			}
			if (imgbytes != null)
			{
				
				BackgroundActionQueue queue = BackgroundActionQueue.getQueue();
				// Decoding runs on the background queue. The action clears its own field first, so
				// drawing stops raising its priority once decoding has started.
				backgroundAction = new Action(() =>
				{
					try
					{
						int proirity = backgroundAction.Priority;
						backgroundAction = null;
						IImage img = null;
						// Scaled two pixels smaller than the cell so the image, drawn at x+1, y+1,
						// stays inside the grid lines.
						bmp = ImageUtility.createImageFromBytes(imgbytes, out img,width-2, height-2); //trimm a little to be safe, make sure the rect we're putting the image in doesn't overlap the grid lines.
						if (img != null)
						{
							// Releases the COM image right away instead of waiting for the
							// finalizer.
							Marshal.FinalReleaseComObject(img);
						}
						img = null;
						// A priority of 0 means drawing has not asked for this cell, so no repaint
						// is requested. Invalidation uses the position from the last paint.
						if (proirity > 0) //0 means the crusor moved away and we should avoid to draw because of issues when drawing bitmap in the background thread.
							rowManager.invalidate(new Rectangle(drawX,drawY,width,height),false);
					}
					catch (Exception ex)
					{
						Logger.error("error loading image ",ex);
					}

				});
				queue.addAction(backgroundAction);
				
				
			}
		} //end setValue
		#endregion

		#region getValueForGridDisplay
		/// <summary>
		/// Takes the value from the specified column in the passed in BravinixDataRow and returns it as a string
		/// </summary>
		/// <param name="colname">the column to look for in the specified data row</param>
		/// <param name="currentBravinixDataRow">the BravinixDataRow to look in</param>
		/// <param name="coldef">the column definition for the column (used for display formatting)</param>
		/// <returns>the string value for the specified column</returns>
		protected String getValueForGridDisplay(string colname,
												BravinixDataRow currentBravinixDataRow,
												ColumnDef coldef)
		{
			string dateTimeFormatString = coldef.mapColumn.ModifiedFormatString;
			mapFieldDefType fieldType = coldef.getTableColumnType();

			object value = currentBravinixDataRow.getCellData(colname);
			// A null value gives an empty string for every type.
			if (value != null)
			{
				if (fieldType == mapFieldDefType.date ||
					fieldType == mapFieldDefType.datetime ||
					fieldType == mapFieldDefType.time)
				{
					// translate datetime format
					DateTimeFormat dateTimeFormat = DateTimeFormat.Medium;
					if (fieldType == mapFieldDefType.date || fieldType == mapFieldDefType.datetime)
					{
						// Format names map to the fixed styles. An empty string or "default" gives
						// Short for dates and DateTime for datetimes. Null gives DateTime or
						// Medium. Any other text is used as a custom format pattern.
						if (dateTimeFormatString == "full")
							dateTimeFormat = DateTimeFormat.Full;
						else if (dateTimeFormatString == "long")
							dateTimeFormat = DateTimeFormat.Long;
						else if (dateTimeFormatString == "medium")
							dateTimeFormat = DateTimeFormat.Medium;
						else if (dateTimeFormatString == "short")
							dateTimeFormat = DateTimeFormat.Short;
						else if (dateTimeFormatString == "default" || dateTimeFormatString == "")
							if (fieldType == mapFieldDefType.date)
								dateTimeFormat = DateTimeFormat.Short;
							else
								dateTimeFormat = DateTimeFormat.DateTime;
						else if (dateTimeFormatString == null)
						{	//means not set
							if (fieldType == mapFieldDefType.datetime)
								dateTimeFormat = DateTimeFormat.DateTime;
							else
								dateTimeFormat = DateTimeFormat.Medium;
						}
						else
							dateTimeFormat = DateTimeFormat.Custom;
					}
					else if (fieldType == mapFieldDefType.time)
					{
						dateTimeFormat = DateTimeFormat.Time;
					}
					
					long dateTimeAsLong = currentBravinixDataRow.getCellDataLong(colname);
					// Stored values are tick counts converted by Utils. Only time and datetime are
					// shifted to local time, so pure dates keep their calendar day.
					System.DateTime dateTime = Utils.javaDataTicksToDateTime(dateTimeAsLong);
					if (fieldType == mapFieldDefType.time || fieldType == mapFieldDefType.datetime)
						dateTime = dateTime.ToLocalTime();

					if (dateTimeFormat != DateTimeFormat.Custom)
						dateTimeFormatString = DateTimeFormatDictionary.getFormat(dateTimeFormat);

					String strDate = dateTime.ToString(dateTimeFormatString, System.Globalization.DateTimeFormatInfo.CurrentInfo);
					return strDate;
				}
				else if (fieldType == mapFieldDefType.real)
				{
					String strDate;
					if (value == null)
					{
						strDate = "";
					}
					else if (dateTimeFormatString == null || dateTimeFormatString == "")
					{
						strDate = value.ToString();
					}
					else
					{
						String tmp = value.ToString();
						// The number is rendered as text and then parsed again, so this depends on
						// both steps using the current culture. For example, 3.14159 with format
						// "0.00" gives "3.14".
						strDate = Double.Parse(tmp).ToString(dateTimeFormatString);
					}
					return strDate;
				}
				else
				{
					// Encoded line feeds and carriage returns are replaced with spaces so the text
					// stays on one line.
					String val = StringUtility.replaceAll(value == null ? "" : value.ToString(), "&#10;", " "); //remove new lines
					return StringUtility.replaceAll(val, "&#13;", " ");//remove carriage returns
				}
			}
			return "";
		} //end getValueForGridDisplay


		#endregion

		public String getFieldName()
		{
			return fieldname;
		}

		#region SetColors

		public void setColors(mapColorsCType color)
		{
			this.colors = color.clone();
		}

		public void setForeColor(mapColors color)
		{
			this.colors.ForeColor = color;
		}

		public void setFocusColor(mapColors color)
		{
			this.colors.FocusColor = color;
		}

		public void setBackColor(mapColors color)
		{
			this.colors.BackColor = color;
		}

		#endregion

		public String getText()
		{
			if (formattedValue == null)
				return "";
			else
				return formattedValue;
		} //end getText

		public Object getValue()
		{
			// Text cells return the formatted string. Blob cells return their bytes, or an empty
			// string when there is none.
			if (formattedValue == null)
			{
				if (imgbytes != null)
					return imgbytes;
				else return "";
			}
			else
				return (Object)formattedValue;
		}//end getValue
		public void setFocus()
		{
		} //end setFocus

		#region GetWidth

		public int getWidth()
		{
			return width;
		} //end getWidth
		#endregion

		#region GetTextHeight
		public int getTextHeight()
		{
			return height;
		} //end getTextHeight

		public int getCellHeight()
		{
            if (width == 0)
            {
                return 0;
            }
			return wordWrapHeight;
		} //end getTextHeight
		#endregion

		#region getYPos
		/// <summary>
		/// Returns the Y position from the controller
		/// </summary>
		/// <returns>the y position</returns>
		public int getYPos()
		{
			return ypos;
		} //end getYPos
		#endregion

		#region getXPos
		/// <summary>
		/// gets the X position from the controller
		/// </summary>
		/// <returns> the x position</returns>
		public int getXPos()
		{
			return xpos;
		} //end getXPos
		#endregion

		public ColumnDef getColumDef()
		{
			return coldef;
		}

		public object getRawValue() //unboxed value of data for callbacks
		{
			return objectValue;
		}

		public void paint(Graphics graphics, int x, int y)
		{
			drawing(graphics, x, y);
			
		}

		

		private void drawing(Graphics graphics, int x, int y)
		{
			// Remembered so the background image load can invalidate the same rectangle later.
			drawX = x;
			drawY = y;
			// One pixel is removed so the bottom and right border lines fall inside the cell's own
			// area.
			int cellHeight = height - 1;
			if (width == 0)
				return;
			int cellWidth = width - 1;
			MultilineCellsRowManager manager = (MultilineCellsRowManager)wrRowManager.Target; ;
			bool focussed = manager.isRowFocus();
			Color drawingColor = focussed && manager.gridFocussed() ?
																		mapColorConvert.mapColorToColor(colors.FocusColor) :
																		mapColorConvert.mapColorToColor(colors.BackColor);
			// With the Default back color nothing is filled, so whatever is behind shows through.
			if (colors.BackColor != mapColors.Default)
				graphics.FillRectangle(new SolidBrush(drawingColor), x, y, cellWidth, cellHeight);

			mapCellBorder col = focussed ? coldef.mapColumn.cellborderfocus : coldef.mapColumn.cellborder;
			Pen p = new Pen(mapColorConvert.mapColorToColor(colors.BorderColor));
			// A null border setting draws the top, bottom and right lines. The left line is never
			// drawn here.
			if (col == null || col.topborder)
				graphics.DrawLine(p, x, y, x + cellWidth, y);

			if (col == null || col.bottomborder)
				graphics.DrawLine(p, x, y + cellHeight, x + cellWidth, y + cellHeight);

			if (col == null || col.rightborder)
				graphics.DrawLine(p, x+cellWidth, y, x+cellWidth, y+cellHeight);

			if (coldef.getTableColumnType() == mapFieldDefType.blob)
			{
				if (bmp != null)
				{
					graphics.DrawImage(bmp, x + 1, y + 1);

				}
				else
				{
					Action action = backgroundAction;
					if (action != null) //once
					{
						// Marks that the cell is being shown, so the loader repaints it once the image
						// is ready.
						action.Priority = 1;
					}
				}
			}
			else
			{
				Size strsize = graphics.MeasureString(caption + formattedValue, font).ToSize();
				SolidBrush drawingBrush = new SolidBrush(mapColorConvert.mapColorToColor(colors.forecolor));

				if (coldef.mapColumn.textalign == mapAlign.center)
				{
					// Half the spare width. For example, a cell width of 99 and text width of 59
					// give 20. Text wider than the cell gives a negative value.
					int centeringadjust = (cellWidth - strsize.Width) / 2;
					RectangleF layoutRectangle = new RectangleF(x + centeringadjust + MapGlobal.textPadding - 1,y + MapGlobal.textPadding - 1,cellWidth - MapGlobal.textPadding,cellHeight - MapGlobal.textPadding + 1);
					graphics.DrawString( caption + formattedValue, font, drawingBrush, layoutRectangle);
				}
				else if (coldef.mapColumn.textalign == mapAlign.right)
				{
					int centeringadjust = cellWidth - MapGlobal.textPadding - 1 - strsize.Width;
					RectangleF layoutRectangle = new RectangleF(x + centeringadjust + MapGlobal.textPadding - 1, y + MapGlobal.textPadding - 1, cellWidth - MapGlobal.textPadding, cellHeight - MapGlobal.textPadding + 1);
					graphics.DrawString(caption + formattedValue, font, drawingBrush, layoutRectangle);
				}
				else
				{
					RectangleF layoutRectangle = new RectangleF(x + MapGlobal.textPadding - 1, y + MapGlobal.textPadding - 1, cellWidth - MapGlobal.textPadding, cellHeight - MapGlobal.textPadding + 1);
					graphics.DrawString(caption + formattedValue, font, drawingBrush,layoutRectangle);
				}
			}
		}
	}
}
