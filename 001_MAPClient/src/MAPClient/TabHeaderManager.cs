using System;
using System.Windows.Forms;
using System.Drawing;
using MAPClient;

namespace MAPClient{
	/// <summary>
	/// A strip of tabs that can be wider than the screen. A tapped tab takes the focus, and
	/// BravinixPanelScreen.tabheader_GotFocus then shows its page.
	/// </summary>
	class TabHeaderManager : UserControl{
		private Color borderColor;
		private int tabWidths = 0;
		private int headerWidth = 0;
		private TextTab activeTab = null;

		public TextTab ActiveHeader{
			get{return activeTab;}
		}

		public TabHeaderManager(Color borderColor, int tabheight){
			Width = Screen.PrimaryScreen.WorkingArea.Width;
			Height = tabheight;
			this.borderColor = borderColor;
			// Stores the visible width before add() widens the control, so shiftTabs can compare
			// against the screen edge.
			headerWidth = Width;
		}

		public float getTextSize(String text, Font font, ref int charheight){
			using (Graphics graphics = CreateGraphics()) {
				SizeF sf = graphics.MeasureString(text, font);
				charheight = (int)sf.Height;

				return sf.Width;
			}
		}

		public TextTab getField(int index){
			if (index >= 0 && index < Controls.Count){
				return (TextTab)Controls[index];
			}
			
			return null;
		}

		/// <summary>
		/// Focuses the tapped tab; its GotFocus handler hides the previous page and shows this one.
		/// </summary>
		private void header_Click(object sender, EventArgs e){
			
			TextTab textwin = (TextTab)sender;
			textwin.Focus();
			activeTab = textwin;
		}

		protected override void OnPaint(PaintEventArgs e){
			Brush bk = new SolidBrush(Color.White);
			e.Graphics.FillRectangle(bk, new Rectangle(0, 0, Width, Height));
			Pen borderln = new Pen(borderColor);
			e.Graphics.DrawLine(borderln, 0, Height -1, Width, Height-1);
		}


		/// <summary>
		/// Grows the strip to the total tab width so that it can be scrolled by moving Left.
		/// </summary>
		public void add(TextTab tab){
			tabWidths += tab.Width;
			tab.Click += new EventHandler(header_Click);
			Controls.Add(tab);
			if (tabWidths > Width){
				Width = tabWidths;
			}

			if (tab.Height > this.Height){
				this.Height = tab.Height;
			}
		}

		/// <summary>
		/// Moves the strip so the tab stays on screen: left by one tab width when it runs past the
		/// right edge, right when it starts off the left edge, and back toward 0 when it sits at x
		/// = 0 while the strip is shifted.
		/// </summary>
		public void shiftTabs(TextTab tab){
			if (tab != null) {
				Point pt = tab.PointToScreen(new Point(0, 0));
				if (pt.X > 0){ //shifting to the left
					int pos = pt.X + tab.Width;
					if (pos > headerWidth){   //when the position of the tab at the right 
						this.Left -= tab.Width;
					}
				}				
				else if (pt.X < 0){
					this.Left -= pt.X;
				}
				else if (Left < 0){//the shifting had gone too far
					if ((this.Left + tab.Width) < 0){
						this.Left += tab.Width;
					}
					else{
						this.Left = 0;
					}
				}
			}
		}

		public void clear() {
			this.SuspendLayout();
			Controls.Clear();
			this.ResumeLayout(false);
		}
	}
}
