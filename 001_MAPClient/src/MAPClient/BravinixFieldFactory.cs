/*
 * Turns each mapField type into a screen field by picking the matching field class's Create
 * factory, with several type names sharing one class. Only the text types look beyond the type, by
 * checking the column type of the table they are bound to. A separate builder makes tab title
 * lines, putting colour defaults on the mapField before the field is created. Unknown types fall
 * back to a plain text box.
 */
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// Builds the screen field for a mapField by its type, through the Create factory of the field
    /// class that shows that type.
    /// </summary>
    public class BravinixFieldFactory
    {
        /// <summary>
        /// A text field bound to a barcode column becomes a barcode field. Types with no field of
        /// their own are shown as a text box.
        /// </summary>
        public static ScreenFieldInterface buildField(mapField mapfield, ScreenInterface screen, int width)
        {
            // Where one class serves several type names and needs to tell them apart, the type is
            // passed on to its factory.
            switch (mapfield.type)
            {
                case mapFieldType.textbox:
                case mapFieldType.text:
                case mapFieldType.text_edit:
                    // Only the three text types are checked here; email, phone, password and
                    // gpslocation stay text boxes even when bound to a barcode column.
                    if (isBarcodeColumn(mapfield, screen))
                    {
                        return BarCodeField.Create(mapfield, screen, width);
                    }
                    return TextBoxField.Create(mapfield, mapfield.type, screen, width);
                case mapFieldType.email:
                case mapFieldType.phone:
                case mapFieldType.password:
                case mapFieldType.gpslocation:
                    return TextBoxField.Create(mapfield, mapfield.type, screen, width);
                case mapFieldType.integer:
                case mapFieldType.real:
                case mapFieldType.number:
                case mapFieldType.@decimal:
                case mapFieldType.currency:
                    return NumericEditField.Create(mapfield, mapfield.type, screen, width);
                case mapFieldType.date:
                case mapFieldType.datetime:
                case mapFieldType.time:
                    return DateEditField.Create(mapfield, mapfield.type, screen, width);
                case mapFieldType.notefield:
                case mapFieldType.note:
                    return NotesBoxField.Create(mapfield, screen, width);
                case mapFieldType.check:
                case mapFieldType.checkbox:
                    return BravinixCheckBoxField.Create(mapfield, screen, width);
                case mapFieldType.list:
                    return BravinixObjectChoiceField.Create(mapfield, screen, width);
                case mapFieldType.image:
                case mapFieldType.imagejpeg:
                case mapFieldType.imagelink:
                    return BravinixBitmapField.Create(mapfield, screen, width);
                case mapFieldType.audio:
                case mapFieldType.video:
                case mapFieldType.media:
                    return MediaPlayerField.Create(mapfield, mapfield.type, screen, width);
                case mapFieldType.html:
                    // The html field is built through its own buildField method, not a Create
                    // factory.
                    return BravinixBrowserField.buildField(mapfield, screen, width);
                case mapFieldType.signature:
                    return BravinixSignatureField.Create(mapfield, screen, width);
                case mapFieldType.button:
                    return ButtonField.Create(mapfield, screen, width);
                case mapFieldType.panel:
                case mapFieldType.horizpanel:
                    return PanelField.Create(mapfield, screen, width);
                case mapFieldType.label:
                case mapFieldType.para:
                    // Passes false here, while buildSubtitle passes true for a title line.
                    return RichTextFieldGeneral.Create(mapfield, screen, width, false);
                default:
                    // The type is replaced by textbox, so the text box never receives the unknown
                    // type.
                    return TextBoxField.Create(mapfield, mapFieldType.textbox, screen, width);
            }
        }

        /// <summary>
        /// The title line of a tab, in the screen's colours unless the title sets its own.
        /// </summary>
        public static ScreenFieldInterface buildSubtitle(mapField mapfield, ScreenInterface screen, int width, mapColorsCType colors)
        {
            // The defaults go on the mapField before Create; setColors then receives the title's
            // own colours together with those defaults.
            mapfield.setDefaultColors(colors);
            RichTextFieldGeneral subtitle = RichTextFieldGeneral.Create(mapfield, screen, width, true);
            subtitle.setColors(mapfield.getColors(), mapfield.getDefaultColors());
            return subtitle;
        }

        private static bool isBarcodeColumn(mapField mapfield, ScreenInterface screen)
        {
            // Without both a table name and a column name there is nothing to look up, so the
            // field is not treated as a barcode column.
            if (mapfield.datatable == null || mapfield.datasource == null)
            {
                return false;
            }
            BravinixDataTable table = screen.getAppInstance().getDataTable(mapfield.datatable);
            // A table the application instance does not have also gives false. Otherwise the
            // answer comes from the column type in the table's descriptor: a datasource column
            // typed barcode gives true, and any other column type gives false.
            return table != null && table.getDescriptor().getColumnType(mapfield.datasource) == mapFieldDefType.barcode;
        }
    }
}
