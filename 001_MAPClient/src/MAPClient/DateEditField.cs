/*
 * Shows a labelled date, time or date-time editor on a screen. The constructor turns the field's
 * format text into a DateUserControl display format, lays out the label, editor and border side by
 * side, and stores a numeric default. Values come in and go out as numbers converted by Utils, or
 * as the word NOW, which means the current local time. Colors, focus and change listeners are
 * passed on to the inner control. Clock fields join a static list that one shared background
 * thread refreshes every minute until their control leaves its form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class DateEditField : HorizontalBorderLayoutManager, ScreenFieldInterface, RowChangeListenerInterface
    {
        /// <summary>
        /// Inner control that holds the date; every getter, setter and color call is passed on to
        /// it.
        /// </summary>
        private DateUserControl editField;
        private Size holdSize;
        /// <summary>
        /// Default parsed from the field's value in the constructor; null when that value is
        /// missing, empty, NOW or not a whole number.
        /// </summary>
        private long? defaultValue;

        public static DateEditField Create(mapField mapfield, mapFieldType type, ScreenInterface bravinixScreen, int containerWidth)
        {
            return new DateEditField(mapfield, type, bravinixScreen, containerWidth);
        }

        //Date (Date/time) field, given DateFormat scheme.
        public DateEditField(mapField mapfield, mapFieldType dateType, ScreenInterface bravinixScreen, int containerwidth) : base (mapfield, bravinixScreen, containerwidth)
        {

            string dateFormat = mapfield.format;
            string defaultValue_str = mapfield.value;
            defaultValue = null;
            // NOW is skipped here because resetField reads it from the field each time, so the
            // default follows the clock instead of one fixed moment.
            if (defaultValue_str != null && defaultValue_str != "" && defaultValue_str.ToUpper() !="NOW") 
            {
                try
                {
                    defaultValue = long.Parse(defaultValue_str);
                }
                catch (Exception)
                {
                    // A default that does not parse, such as "12/05/2020", is only logged, so
                    // defaultValue stays null and resetField leaves the control as it is.
                    Logger.error("invalid date " + defaultValue_str);
                }
            }

            // Long stays in effect for any field type other than date, datetime or time.
            DateTimeFormat controlFormat = DateTimeFormat.Long;
            string customFormatString = "";
            // Named formats are matched ignoring case. An empty or "default" format, or no format
            // at all, gives Short for a date and DateTime for a datetime. Any other text, for
            // example "dd.MM.yyyy", becomes a Custom format that uses that text as its pattern.
            if (dateType == mapFieldType.date || dateType == mapFieldType.datetime)
            {
                if (dateFormat != null)
                {
                    if (dateFormat.Equals("short", StringComparison.CurrentCultureIgnoreCase))
                    {
                        controlFormat = DateTimeFormat.Short;
                    }
                    else if (dateFormat.Equals("medium", StringComparison.CurrentCultureIgnoreCase))
                    {
                        controlFormat = DateTimeFormat.Medium;
                    }
                    else if (dateFormat.Equals("long", StringComparison.CurrentCultureIgnoreCase))
                    {
                        controlFormat = DateTimeFormat.Long;
                    }
                    else if (dateFormat.Equals("full", StringComparison.CurrentCultureIgnoreCase))
                    {
                        controlFormat = DateTimeFormat.Full;
                    }
                    else if (dateFormat.Equals("default", StringComparison.CurrentCultureIgnoreCase) || dateFormat=="")
                    {
                        if (dateType == mapFieldType.date)
                        {
                            controlFormat = DateTimeFormat.Short;
                        }
                        else
                        {
                            controlFormat = DateTimeFormat.DateTime;
                        }
                    }
                    else
                    {
                        controlFormat = DateTimeFormat.Custom;
                        customFormatString = dateFormat;
                    }
                }
                else
                {
                    if (dateType == mapFieldType.date)
                    {
                        controlFormat = DateTimeFormat.Short;
                    }
                    else
                    {
                        controlFormat = DateTimeFormat.DateTime;
                    }
                }
            }
            else if (dateType == mapFieldType.time)
            {
                // A time field always uses Time, whatever its format text says.
                controlFormat = DateTimeFormat.Time;
            }

            // The field width comes from the container and the label takes part of it. With 300
            // and a label of 100, the editor gets 190, and the border is placed at x = 290 in the
            // remaining 10.
            int myWidth = mapfield.getWidth(containerwidth);
            int labelWidth = mapfield.getTitleWidth(myWidth);

            editField = new DateUserControl();
            editField.DateFormat = controlFormat;
            editField.FormatText = customFormatString;
            editField.GotFocus += new EventHandler(gotFocusActionsHandler);

            Controls.Add(editField);
            setLabel(mapfield.title, mapfield.visible, labelWidth, Font);
            labelField.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            editField.Border = mapfield.border;
            // The editor accepts input only when the field is focusable and not read-only.
            editField.Enabled = mapfield.focusable && !mapfield.@readonly;
            editField.Left = labelWidth;

            editField.Width = myWidth - labelWidth - 10;
            border = new BorderField(labelField.Height);
            Controls.Add(border);
            border.Location = new System.Drawing.Point(labelWidth + editField.Width, 0);
            editField.Font = Font;
            editField.Tag = this;

            // The editor's height follows the font size plus padding on both sides, scaled by
            // FontUtilities. The whole field takes the label's height.
            editField.Height = FontUtilities.resizeHeight_X((int)Math.Round(Font.Size) + 1) + 2 * MapGlobal.textPadding + FontUtilities.resizeHeight_X(1);
            labelField.Top = FontUtilities.resizeHeight_X(2);
            this.Height = labelField.Height;
            this.Width = myWidth;
            // Clock fields are refreshed every minute by the shared update thread.
            if (mapfield.clock)
            {
                addUpdateField(editField);
            }
            editField.ContextMenu = ContextMenu;
           

        }

        public String getText()
        {
            // The text comes from DateTime.ToString, so it follows the current culture and not the
            // control's display format.
            return editField.PresentDateTime.ToString();
        }

        public override Object getValue()
        {
            // The local time shown is turned into UTC before Utils.DateTimeTojavaTicks, the
            // reverse of the conversion setValue does.
            return Utils.DateTimeTojavaTicks(editField.PresentDateTime.ToUniversalTime());
        }

        /// <summary>
        /// Sets the field value
        /// </summary>
        /// <param name="value">Can be "now" or a linux date value</param>
        public override void setValue(Object value)
        {
            // Starts as the current local time, which is used only for "now"; a null or blank
            // value leaves the control unchanged.
            DateTime setTime = System.DateTime.UtcNow.ToLocalTime();
            if (value != null && value.ToString().Trim()!="")
            {
                try
                {
                    // "now" in any case shows the current time. A value with no slash, such as
                    // "1500", is parsed as a number, converted by Utils and shown in local time. A
                    // value that contains a slash counts as already formatted and is only logged.
                    if (value.ToString().ToLower() == "now")
                    {
                        editField.PresentDateTime = setTime;
                    }
                    else if(value.ToString().IndexOf("/")==-1)
                    {
                        setTime = Utils.javaDataTicksToDateTime(long.Parse(value.ToString()));
                        editField.PresentDateTime = setTime.ToLocalTime();
                    }
                    else
                    {
                        Logger.log("Already formatted");
                    }
                }
                catch (FormatException)
                {
                    // A value that is not a number is logged, and the control keeps its previous
                    // date.
                    Logger.error("date/time value not a valid number " + value);
                }
            }
        }

        public override void setColors(mapColorsCType fieldcolors, mapColorsCType labelColor)
        {
            base.setColors(labelColor);
            editField.CalenderForegroundColor = mapColorConvert.mapColorToColor(fieldcolors.forecolor);
            editField.CalenderBackColor = mapColorConvert.mapColorToColor(fieldcolors.backcolor);
            editField.CalenderFocusColor = mapColorConvert.mapColorToColor(fieldcolors.focuscolor);
            editField.ForeColor = mapColorConvert.mapColorToColor(fieldcolors.forecolor);
            editField.BackColor = mapColorConvert.mapColorToColor(fieldcolors.backcolor);
            editField.FocusColor = mapColorConvert.mapColorToColor(fieldcolors.focuscolor);
        }

        public override void resetField()
        {
            Logger.monitor("dataBind");
            string value = getMapField().value;
            if (value != null && value.Equals("NOW", StringComparison.OrdinalIgnoreCase))
            {
                editField.PresentDateTime = System.DateTime.UtcNow.ToLocalTime(); 
            }
            else if(defaultValue != null)
            {
                // Here the stored number is read as Java ticks, as in setValue.
                editField.PresentDateTime = Utils.javaDataTicksToDateTime((long)defaultValue).ToLocalTime();
            }
            // After the value is set, colors return to the field's configured set and the row
            // listener is reset with null.
            setColors(getMapField().getColors(),getMapField().getDefaultColors());
            addRowListener(null);
        }


        //Overriding ScreenFieldInterface functions
        public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
        {
            // A non-empty holdSize is put back before the field joins the manager.
            if (holdSize != Size.Empty)
            {
                this.Size = holdSize;
            }
            mgr.Add(this);
            associatedManager = mgr;
            editField.Tag = this;
            // The manager's focus listener is added alongside the handler attached in the
            // constructor, so both run on focus.
            editField.GotFocus += focusListener;
            setChangeListener(changelistener);
        }

        public override void setChangeListener(EventHandler listener)
        {
            // A null listener is ignored; otherwise the listener fires on every TextChanged of the
            // editor.
            if (listener != null)
            {
                editField.TextChanged += listener;
            }
        }


        /// <summary>
        /// Sets the fore color, only ones being used from the color group.
        /// </summary>
        /// <param name="color"></param>
        public override void setForeColor(mapColors color)
        {
            // The editor and its calendar get the same color, so the two stay matched; the back
            // and focus setters below do the same.
            editField.ForeColor = mapColorConvert.mapColorToColor(color);
            editField.CalenderForegroundColor = mapColorConvert.mapColorToColor(color);            
        }

        /// <summary>
        /// Sets the back color, only ones being used from the color group.
        /// </summary>
        /// <param name="color"></param>
        public override void setBackColor(mapColors color)
        {
            editField.BackColor = mapColorConvert.mapColorToColor(color);
            editField.CalenderBackColor = mapColorConvert.mapColorToColor(color);            
        }

        /// <summary>
        /// Sets the focus color, only ones being used from the color group.
        /// </summary>
        /// <param name="color"></param>
        public override void setFocusColor(mapColors color)
        {
            editField.FocusColor = mapColorConvert.mapColorToColor(color);
            editField.CalenderFocusColor = mapColorConvert.mapColorToColor(color);            
        }

        public override void setEditable(bool value)
        {            
             editField.Enabled = value;
        }

        public void onUndisplay()
        {
            // Stops row notifications for this field once it leaves the screen; when no row is
            // attached, nothing happens.
            if (currentRow != null)
            {
                currentRow.removeListener(this);
            }
        }

        public override void RowFieldChanging(BravinixDataRow row,
               string fieldChanged, RowChangeListeners.ListenTypes type)
        {
            // The field name and listen type are not used; the field reloads from the row through
            // the two-argument setValue.
            setValue(row, false);                        
        }

        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {
            // Runs once after a batch of row changes so the field list can handle this field's new
            // value.
            getFieldList().processFieldChanged(this);
        }

        public int Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                // The height passes through calculateHeight with the editor before it reaches the
                // base control.
                base.Height = calculateHeight(editField, value);
            }
        }

        public void updateContainerWidth(int width, int height)
        {
            // Repeats the constructor's width split for a new container width; the height argument
            // is not used.
            this.containerWidth = width;
            this.Width = getPreferredWidth();
            labelField.Width = mapfield.getTitleWidth(this.Width);
            editField.Left = labelField.Width;
            editField.Width = getPreferredWidth() - labelField.Width - 10;
            this.Invalidate();
        }

        /// <summary>
        /// Shared by all DateEditField instances: the list of clock controls to refresh and the one
        /// thread that refreshes them.
        /// </summary>
        private static List<DateUserControl> fieldsToUpdate;
        private static Thread updateThread;
        private static Action.ActionDelegate fd;

        private static void addUpdateField(DateUserControl dateControl)
        {
            // The list and the thread are created the first time a clock field is added. Later
            // calls only add to the list, so one thread serves all clocks.
            if (fieldsToUpdate == null)
            {
                fieldsToUpdate = new List<DateUserControl>();
            }
            fieldsToUpdate.Add(dateControl);
            if (updateThread == null)
            {
                updateThread = new Thread(new ThreadStart(updateTimes));
                // A background thread does not keep the process running when the application
                // closes.
                updateThread.IsBackground = true;
                updateThread.Start();
            }
        }

        private static void updateTimes()
        {
            try
            {
                while (true)
                {
                    // Each pass is handed to MapApp's InvokeLater, so the controls are updated
                    // through the application rather than directly from this thread, which only
                    // sleeps between passes.
                    MapApp.getApp().InvokeLater(
                        new Action(
                            delegate()
                            {
                                // The loop walks backwards so that RemoveAt does not shift entries
                                // not yet visited. A control that is no longer inside a Form, or
                                // whose update throws, is dropped for good.
                                for (int i = fieldsToUpdate.Count - 1; i >= 0; i--)
                                {
                                    DateUserControl dateControl = fieldsToUpdate[i];
                                    if (!(dateControl.TopLevelControl is Form))
                                    {
                                        fieldsToUpdate.RemoveAt(i);
                                        continue;
                                    }
                                    try
                                    {
                                        dateControl.setPresentDate(DateTime.Now, false);
                                    }
                                    catch (Exception)
                                    {
                                        fieldsToUpdate.RemoveAt(i);
                                    }
                                }
                            }));
                    // 60 * 1000 ms is one minute; any exception ends the loop, and the thread
                    // stops without logging.
                    Thread.Sleep(60 * 1000);
                }
            }
            catch (Exception)
            {
            }
        }

        void ScreenFieldInterface.setValidationString(string validationstring)
        {
            // Explicit interface member that passes the call to the inherited setValidationString.
            setValidationString(validationstring);
        }
    }
}
