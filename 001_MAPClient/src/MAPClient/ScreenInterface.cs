/*
 * Declares the calls other code makes on a screen without depending on its class: showing and
 * hiding it relative to a previous screen, binding its data, driving its tabs, menu items and
 * focus, and reaching its field list, header and footer managers and parent grid.
 */
using System;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// A screen as the app, the actions and the scripts see it. BravinixPanelScreen is the one
    /// implementation.
    /// </summary>
    public interface ScreenInterface
    {
        void Close();
        void Hide();
        void dataBind_OnPanelShow(mapDataBindType databindtype, bool fromScript);
        void enableTab(int index, bool active);
        void selectTab(int index);
        AppInstance getAppInstance();
        ScreenFieldList getFieldList();
        PanelHorizFieldManager getHeaderManager();
        PanelHorizFieldManager getFooterManager();
        BravinixGrid getParentGrid();
        void InitFocus();
        void interruptShowScreen(bool value);
        void runMenuItem(string fieldName, string menuItemId, string pk);
        void runOnDisplays();
        /// <summary>
        /// The previous screen is typed as ScreenInterface, so any implementation can be passed in
        /// as the screen shown before this one.
        /// </summary>
        void showme(ScreenInterface prev, bool updatePreviousScreen);
        void hideme();
        void getContextMenu(Menu menu);
        String getFindData();
    }
}
