// Stand-in for OpenNETCF.Windows.Forms.Button2: a button with a border colour and its own look
// while disabled.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
    public class Button2 : Button
    {
        private Color disabledBackColor = Color.Empty;
        private Image disabledBackgroundImage;
        private bool transparentImage;
        private Color enabledBackColor;
        private Image enabledBackgroundImage;

        public Button2()
        {
            FlatStyle = FlatStyle.Flat;
        }

        public Color BorderColor
        {
            get { return FlatAppearance.BorderColor; }
            set { FlatAppearance.BorderColor = value; }
        }

        public Color DisabledBackColor
        {
            get { return disabledBackColor; }
            set { disabledBackColor = value; }
        }

        public Image DisabledBackgroundImage
        {
            get { return disabledBackgroundImage; }
            set { disabledBackgroundImage = value; }
        }

        // The images here are drawn as they are, with no colour keyed out.
        public bool TransparentImage
        {
            get { return transparentImage; }
            set { transparentImage = value; }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!Enabled) {
                enabledBackColor = BackColor;
                enabledBackgroundImage = BackgroundImage;
                if (!disabledBackColor.IsEmpty) {
                    BackColor = disabledBackColor;
                }
                if (disabledBackgroundImage != null) {
                    BackgroundImage = disabledBackgroundImage;
                }
            } else {
                BackColor = enabledBackColor;
                BackgroundImage = enabledBackgroundImage;
            }
            base.OnEnabledChanged(e);
        }
    }
}
