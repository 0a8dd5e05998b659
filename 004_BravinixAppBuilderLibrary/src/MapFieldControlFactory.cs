/*
 * Picks the designer control class that previews a field, based on the field's type. Most
 * text-like types, including currency, date, time, number, password, audio and any type not
 * listed, share the text box control. Note and html share the note control, image and imagelink
 * share the image control, and check and checkbox share the check box control. Panel fields also
 * get the edit panel and width, since they hold their own nested layout.
 */
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapFieldControlFactory 
    {

        
        /// <summary>
        /// Returns a new control each call and never returns null, because the default branch
        /// covers every unlisted type.
        /// </summary>
        public static MapControl CreateFieldControl(mapField mapField, MapEditPanel mapeditpanel, int width)
        {
            MapControl mapC = null;
            switch (mapField.type)
            {
                case mapFieldType.label:
                    mapC = new MapFieldLabelControl(mapField);
                    break;
                case mapFieldType.text:
                    mapC = new MapFieldTextBoxControl(mapField);
                    break;
                case mapFieldType.currency:
                    mapC = new MapFieldTextBoxControl(mapField);
                    break;
                case mapFieldType.date:
                    mapC = new MapFieldTextBoxControl(mapField);
                    break;
                case mapFieldType.time:
                    mapC = new MapFieldTextBoxControl(mapField);
                    break;
                case mapFieldType.number:
                    mapC = new MapFieldTextBoxControl(mapField);
                    break;
                case mapFieldType.note:
                    mapC = new MapFieldNoteFieldControl(mapField);
                    break;
                case mapFieldType.sender:
                    mapC = new MapFieldTextBoxControl(mapField);
                    break;
                case mapFieldType.language:
                    mapC = new MapFieldTextBoxControl(mapField);
                    break;
                case mapFieldType.image:
                    mapC = new MapFieldImageControl(mapField);
                    break;
                case mapFieldType.password:
                    mapC = new MapFieldTextBoxControl(mapField);
                    break;
                case mapFieldType.list:
                    mapC = new MapFieldListControl(mapField);
                    break;
                case mapFieldType.separator:
                    mapC = new MapFieldSeparatorControl(mapField);
                    break;
                // Audio has no control of its own, so it uses a text box captioned "Audio".
                case mapFieldType.audio:
                    mapC = new MapFieldTextBoxControl(mapField);
                    mapC.Text = "Audio";
                    break;
                case mapFieldType.button:
                    mapC = new MapFieldButtonControl(mapField);
                    mapC.Text = "Button";
                    break;
                case mapFieldType.panel:
                    mapC = new MapFieldPanelControl(mapField, mapeditpanel, width);
                    mapC.Text = "Panel";
                    break;
                case mapFieldType.check:
                case mapFieldType.checkbox:
                    mapC = new MapFieldCheckBoxControl(mapField);
                    mapC.Text = "CheckBox";
                    break;  
                case mapFieldType.video:
                    mapC = new MapFieldVideoControl(mapField);
                    mapC.Text = "Video";
                    break;
                case mapFieldType.html:
                    mapC = new MapFieldNoteFieldControl(mapField);
                    break;
                case mapFieldType.imagelink:
                    mapC = new MapFieldImageControl(mapField);
                    break;
                case mapFieldType.map:
                    mapC = new MapFieldMapControl(mapField);
                    break;
                default:
                    mapC = new MapFieldTextBoxControl(mapField);
                    break;


            }
            return mapC;
        }
    }
}
