// Stand-in for the Wizard.UI framework fork (outside code, not available): the button flags, the
// event arguments and delegates the designer's wizard pages handle.
using System;
using System.ComponentModel;

namespace Wizard.UI
{
    [Flags]
    public enum WizardButtons
    {
        None = 0,
        Back = 1,
        Prev = Back,
        Previous = Back,
        Next = 2,
        Finish = 4,
        Cancel = 8
    }

    public class WizardSetActiveEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Cancel keeps the wizard on the page; NewPage names the page to go to instead of the
    /// neighbouring one.
    /// </summary>
    public class WizardPageEventArgs : CancelEventArgs
    {
        private string newPage;

        public string NewPage
        {
            get { return newPage; }
            set { newPage = value; }
        }
    }

    /// <summary>
    /// Next tells the sheet that the handler moved on itself (through nextButton_Click), so the
    /// wizard is not closed.
    /// </summary>
    public class WizardFinishEventArgs : CancelEventArgs
    {
        private bool next;

        public bool Next
        {
            get { return next; }
            set { next = value; }
        }
    }

    public delegate void WizardSetActiveEventHandler(object sender, WizardSetActiveEventArgs e);
    public delegate void WizardPageEventHandler(object sender, WizardPageEventArgs e);
    public delegate void WizardFinishEventHandler(object sender, WizardFinishEventArgs e);
}
