using System;
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// A field on a screen: the edit fields, ControlContainer and UserControlContainer, and the
    /// grids. setValue(row, reset) binds the field to a row; setValue(object) sets the shown value.
    /// </summary>
    public interface ScreenFieldInterface
    {
        void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener);
        void addToList(ScreenFieldList fieldList);
        void addToConstrainedListeners(ScreenFieldInterface field);
        List<ScreenFieldInterface> getConstrainedListeners();
        String getDataField();
        String getDataTableName();
        mapField getMapField();
        object getValue();
        void setValue(object value);
        void setValue(BravinixDataRow row, bool resetRequired);
        void resetField();
        void setEditable(bool editable);
        bool isControlVisible();
        bool isControlReadOnly();
        void showField(bool show);
        void runItem(String menuid);
        void runMenu(String menuid, String pk);
        void ScreenInit();
        void setForeColor(mapColors color);
        int getForeColor();
        void setBackColor(mapColors color);
        int getBackColor();
        void setFocusColor(mapColors color);
        string getValidationString();
        void setValidationString(string val);
        void updateContainerWidth(int width, int height);
        int Height { get; }
    }
}
