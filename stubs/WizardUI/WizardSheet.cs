// Stand-in for the Wizard.UI framework fork (outside code, not available): the wizard dialog,
// written from the designer's wizards (NewProjectWizard, DBDeployWizard, SimWizard) and their pages.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wizard.Controls;

namespace Wizard.UI
{
    /// <summary>
    /// Shows one page at a time above Back / Next / Finish / Cancel. Finish ends the dialog with
    /// OK and Cancel with Cancel.
    /// </summary>
    public class WizardSheet : Form
    {
        /// <summary>
        /// Set by a page's Finish handler before it calls nextButton_Click, so that the pages
        /// ahead can let the wizard pass on towards the last page.
        /// </summary>
        public bool finishPressed;

        protected Button nextButton;
        private Button backButton;
        private Button finishButton;
        private Button cancelButton;
        private Panel pagePanel;
        private Panel buttonPanel;

        private List<WizardPage> pages = new List<WizardPage>();
        private List<string> pageNames = new List<string>();
        private WizardPage activePage;

        public WizardSheet()
        {
            pagePanel = new Panel();

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Fill;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Padding = new Padding(4, 10, 4, 4);
            cancelButton = addButton(buttons, "Cancel", new EventHandler(cancelButton_Click));
            finishButton = addButton(buttons, "&Finish", new EventHandler(finishButton_Click));
            nextButton = addButton(buttons, "&Next >", new EventHandler(nextButton_Click));
            backButton = addButton(buttons, "< &Back", new EventHandler(backButton_Click));

            EtchedLine line = new EtchedLine();
            line.Dock = DockStyle.Top;
            line.Height = 2;

            buttonPanel = new Panel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 48;
            buttonPanel.Controls.Add(buttons);
            buttonPanel.Controls.Add(line);

            Controls.Add(pagePanel);
            Controls.Add(buttonPanel);
            SetWizardButtons(WizardButtons.None);
        }

        private Button addButton(FlowLayoutPanel buttons, string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Click += click;
            buttons.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Pages are shown in the order they are added. The sheet grows to hold the largest page; the pages
        /// keep that size when a window manager enlarges the dialog (as matchbox fills the screen with it).
        /// </summary>
        public void AddPage(WizardPage page, string name)
        {
            pages.Add(page);
            pageNames.Add(name);
            ClientSize = new Size(Math.Max(ClientSize.Width, page.Width), Math.Max(ClientSize.Height, page.Height + buttonPanel.Height));
            pagePanel.Size = new Size(ClientSize.Width, ClientSize.Height - buttonPanel.Height);
            page.Visible = false;
            page.Dock = DockStyle.Fill;
            pagePanel.Controls.Add(page);
        }

        public int getPageIndex(WizardPage page)
        {
            return pages.IndexOf(page);
        }

        /// <summary>
        /// A page is found by the name it was added under or by its control Name.
        /// </summary>
        private int findPage(string name)
        {
            for (int i = 0; i < pages.Count; i++)
            {
                if (pageNames[i] == name || pages[i].Name == name)
                    return i;
            }
            return -1;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (pages.Count > 0)
                showPage(0, true);
        }

        /// <summary>
        /// Moves to the next page without raising WizardNext on the current one.
        /// </summary>
        public void GotoNextPage()
        {
            moveTo(null, getPageIndex(activePage) + 1, true);
        }

        public void nextButton_Click(object sender, EventArgs e)
        {
            WizardPageEventArgs args = new WizardPageEventArgs();
            activePage.OnWizardNext(args);
            if (args.Cancel)
                return;
            moveTo(args.NewPage, getPageIndex(activePage) + 1, true);
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            WizardPageEventArgs args = new WizardPageEventArgs();
            activePage.OnWizardBack(args);
            if (args.Cancel)
                return;
            moveTo(args.NewPage, getPageIndex(activePage) - 1, false);
        }

        private void finishButton_Click(object sender, EventArgs e)
        {
            WizardFinishEventArgs args = new WizardFinishEventArgs();
            activePage.OnWizardFinish(args);
            if (args.Cancel || args.Next || !activePage.CheckDataValid())
                return;
            DialogResult = DialogResult.OK;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();
            if (activePage != null)
                activePage.OnQueryCancel(args);
            if (!args.Cancel)
                DialogResult = DialogResult.Cancel;
        }

        private void moveTo(string newPage, int index, bool movingForward)
        {
            if (newPage != null)
                index = findPage(newPage);
            if (index >= 0 && index < pages.Count)
                showPage(index, movingForward);
        }

        /// <summary>
        /// Each page on the way may name another page or let the wizard pass it by; the first
        /// page that keeps the wizard becomes the active one.
        /// </summary>
        private void showPage(int index, bool movingForward)
        {
            while (true)
            {
                WizardPage page = pages[index];
                bool gotoprev = false;
                bool gotonext = false;
                string redirect = page.getRedirectPage(ref gotoprev, ref gotonext, finishPressed, movingForward);
                if (redirect == null && !gotonext && !gotoprev)
                    redirect = page.getPostRedirectPage(finishPressed, movingForward);
                int target = redirect == null ? -1 : findPage(redirect);

                if (target >= 0 && target != index)
                    index = target;
                else if (gotonext && index < pages.Count - 1)
                    index++;
                else if (gotoprev && index > 0)
                    index--;
                else
                    break;
            }

            if (activePage != null)
                activePage.Visible = false;
            activePage = pages[index];
            activePage.Visible = true;
            // The page's SetActive handler usually sets its own buttons over these.
            SetWizardButtons((index > 0 ? WizardButtons.Back : WizardButtons.None) | (index < pages.Count - 1 ? WizardButtons.Next : WizardButtons.Finish));
            activePage.OnSetActive(new WizardSetActiveEventArgs());
        }

        internal void SetWizardButtons(WizardButtons buttons)
        {
            backButton.Enabled = (buttons & WizardButtons.Back) != 0;
            nextButton.Enabled = (buttons & WizardButtons.Next) != 0;
            finishButton.Enabled = (buttons & WizardButtons.Finish) != 0;
            if ((buttons & WizardButtons.Cancel) != 0)
                cancelButton.Enabled = true;
        }

        internal void EnableCancelButton(bool enable)
        {
            cancelButton.Enabled = enable;
        }
    }
}
