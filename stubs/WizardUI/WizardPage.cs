// Stand-in for the Wizard.UI framework fork (outside code, not available): the pages a WizardSheet
// shows, written from the designer's pages that derive from them.
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.Controls;

namespace Wizard.UI
{
    public class WizardPage : UserControl
    {
        public event WizardSetActiveEventHandler SetActive;
        public event WizardPageEventHandler WizardNext;
        public event WizardPageEventHandler WizardBack;
        public event WizardFinishEventHandler WizardFinish;
        public event CancelEventHandler QueryCancel;

        /// <summary>
        /// Pages whose designer code sets no size get the size most pages are laid out at.
        /// </summary>
        public WizardPage()
        {
            Size = new System.Drawing.Size(710, 474);
        }

        /// <summary>
        /// The sheet the page was added to, or null before AddPage.
        /// </summary>
        public WizardSheet GetWizard()
        {
            return ParentForm as WizardSheet;
        }

        public void SetWizardButtons(WizardButtons buttons)
        {
            WizardSheet wizard = GetWizard();
            if (wizard != null)
                wizard.SetWizardButtons(buttons);
        }

        public void EnableCancelButton(bool enable)
        {
            WizardSheet wizard = GetWizard();
            if (wizard != null)
                wizard.EnableCancelButton(enable);
        }

        public virtual void OnWizardNext(WizardPageEventArgs e)
        {
            if (WizardNext != null)
                WizardNext(this, e);
        }

        /// <summary>
        /// Finish closes the wizard only while this is true.
        /// </summary>
        public virtual bool CheckDataValid()
        {
            return true;
        }

        /// <summary>
        /// Asked before the page is shown. A page name sends the wizard there; gotonext or gotoprev
        /// pass this page by; null with neither shows it.
        /// </summary>
        public virtual string getRedirectPage(ref bool gotoprev, ref bool gotonext, bool finishPressed, bool movingForward)
        {
            return null;
        }

        /// <summary>
        /// Asked after getRedirectPage has kept the page; a page name sends the wizard there.
        /// </summary>
        public virtual string getPostRedirectPage(bool finishPressed, bool movingForward)
        {
            return null;
        }

        internal void OnSetActive(WizardSetActiveEventArgs e)
        {
            if (SetActive != null)
                SetActive(this, e);
        }

        internal void OnWizardBack(WizardPageEventArgs e)
        {
            if (WizardBack != null)
                WizardBack(this, e);
        }

        internal void OnWizardFinish(WizardFinishEventArgs e)
        {
            if (WizardFinish != null)
                WizardFinish(this, e);
        }

        internal void OnQueryCancel(CancelEventArgs e)
        {
            if (QueryCancel != null)
                QueryCancel(this, e);
        }
    }

    /// <summary>
    /// A page with a title banner along its top.
    /// </summary>
    public class InternalWizardPage : WizardPage
    {
        private WizardBanner banner;

        public InternalWizardPage()
        {
            banner = new WizardBanner();
            // not docked: it lies along the top over the page's padding (as high as the banner, which a page's
            // scaling may change), so the controls a page docks stay below it whatever their order
            banner.SizeChanged += delegate { Padding = new Padding(0, banner.Height, 0, 0); };
            banner.Width = Width;
            banner.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(banner);
        }

        public WizardBanner Banner
        {
            get { return banner; }
        }
    }

    /// <summary>
    /// A page without a banner (welcome and completion pages).
    /// </summary>
    public class ExternalWizardPage : WizardPage
    {
    }
}
