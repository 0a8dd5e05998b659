/*
 * A full-screen picker that shows the Choices strings in a list, narrows them to those starting
 * with the text-box text (ignoring case) and reports the pick through selectedIndex and the
 * callBack delegate. Letters and digits typed while the list has focus are appended to the text
 * box, whose TextChanged handler rebuilds the list. Enter or a list selection maps the chosen text
 * back to its index in Choices, while Escape or the button sets selectedIndex to -1. Every exit
 * path stops full screen, hides the form and then invokes callBack, so callBack must be set first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MAPClient
{
    public class ObjChoiceForm : Form
    {
        public ObjChoiceForm()
        {
            InitializeComponent();
        }
        public string[] Choices;
        public int selectedIndex;
        public bool done;
        public Del callBack;

        EventHook eventHook;

        /// <summary>
        /// Holds the list index seen at key-down, so the Right-arrow key-up handler can tell
        /// whether the selection stayed put.
        /// </summary>
        int sind = -1;

        private IContainer components;
        private Button button1;
        public Label Title;
        public ListView listView1;
        public TextBox textBox1;

        public delegate void Del();

        private void ObjChoiceForm_Load(object sender, EventArgs e)
        {

            // Lays controls out from the form size; with height 455 the title gets 455 / 15 = 30
            // pixels.
            Title.Location = new Point(0, 0);
            Title.Width = Width;
            Title.Height = Height / 15;
            textBox1.Text = "";
            textBox1.Width = Width;
            textBox1.Location = new Point(0, Title.Location.Y + Title.Height + 2);
            button1.Location = new Point(Width - button1.Width, 0);
            button1.Height = Title.Height;
            listView1.Location = new Point(0, textBox1.Location.Y + textBox1.Height + 2);
            listView1.Width = Width;
            listView1.Height = Height - listView1.Location.Y - 2;

        }

        private void button1_Click(object sender, EventArgs e)
        {
        	FullScreen.StopFullScreen(this);
        	this.Hide();
        	// A selectedIndex of -1 tells callBack the choice was cancelled.
        	selectedIndex = -1;
            callBack();
        }
        void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int sind = -1;
            for (int i = 0; i < this.listView1.Items.Count; i++)
            {

                if (this.listView1.Items[i].Selected)
                {
                    sind = i;
                    break;
                }
            }
            if (sind >= 0)
            {
                // The list may be filtered, so its index is mapped back by text; with duplicate
                // strings the first match in Choices wins, and with no selection selectedIndex
                // keeps its old value.
                for (int i = 0; i < Choices.Length; i++)
                {
                    if (Choices[i] == this.listView1.Items[sind].Text)
                    {
                        this.selectedIndex = i;
                        break;
                    }
                }
            }
            // Rebuilds of the list set typing, so selection changes they cause do not close the
            // form.
            if (!typing)
            {
            	done=true;
            FullScreen.StopFullScreen(this);
            this.Hide();
            this.textBox1.Text = "";
            callBack();
            }
        }

	private void KeyPressed(object  sender, KeyPressEventArgs e)
	{
	// Appends the key to the filter and keeps the caret at the end of the text.
	if (Char.IsLetterOrDigit(e.KeyChar)) {
	    this.textBox1.Text=this.textBox1.Text+e.KeyChar.ToString();
	    textBox1.Focus();
	    textBox1.SelectionStart = textBox1.Text.Length;
	    return ;
	}
	// Backspace only moves focus and the caret to the text box; this handler does not change its
	// text.
	if(e.KeyChar == '\b')
	{
	this.textBox1.Focus();
		textBox1.SelectionStart = textBox1.Text.Length;
		 return ;
	}
	if(e.KeyChar == ' ')
	{
	this.textBox1.Focus();
	textBox1.SelectionStart = textBox1.Text.Length;
		 return ;
	}
	if (e.KeyChar == '\r') {
	    int sind = -1;
	    for (int i = 0; i < this.listView1.Items.Count; i++) {
		if (this.listView1.Items[i].Selected) {
		    sind = i;
		    break;
		}
	    }
	    if (sind >= 0) {
	    for (int i = 0; i < Choices.Length; i++) {
		if (Choices[i] == this.listView1.Items[sind].Text) {
		    this.selectedIndex = i;
		    break;
		}
	    }
	    }  
	     done = true;
	    FullScreen.StopFullScreen(this);
	    this.Hide();

	    // Restores the full, unfiltered list with the last pick selected, with typing set so that
	    // reselecting does not fire the close path.
	    this.textBox1.Text = "";
	    typing = true;
	    listView1.Items.Clear();
	    for (int i = 0; i < Choices.Length; i++) {
		listView1.Items.Add(new ListViewItem(Choices[i]));
	    }
	    if (selectedIndex >= 0 && selectedIndex < listView1.Items.Count) {
		listView1.Items[selectedIndex].Selected = true;
	    }
	    typing = false;
	    callBack();
	    
	    return;
	}

	// Key code 27 is Escape, which cancels.
	if (e.KeyChar == 27) {
		FullScreen.StopFullScreen(this);
		this.Hide();
		selectedIndex = -1;
		callBack();
		}
	}

	/// <summary>
	/// Keeps only the choices whose lowercase form starts with the lowercase filter, so "ab" keeps
	/// "Abc" but drops "xab", then reselects the earlier item if it survived.
	/// </summary>
	private void texchng(object sender, EventArgs e) {
		typing = true;
		String selected = "";
		if (listView1.SelectedIndices.Count > 0) {
			selected = listView1.Items[listView1.SelectedIndices[0]].Text;
		}
		listView1.Items.Clear();
		for (int i = 0; i < Choices.Length; i++) {
			if (Choices[i].ToLower().StartsWith(textBox1.Text.ToLower())) {
				listView1.Items.Add(new ListViewItem(Choices[i]));
			}
		}
		for (int i = 0; i < listView1.Items.Count; i++) {
			if (selected == listView1.Items[i].Text) {
				listView1.Items[i].Selected = true;
				listView1.Items[i].Focused = true;
				break;
			}
		}
		typing = false;
	}


	private void textBox1_Keypress(object sender, KeyPressEventArgs e) {
			if (e.KeyChar == 27) {
			FullScreen.StopFullScreen(this);
			this.Hide();
			selectedIndex = -1;
			callBack();
			}
	}

	private void button1_keypress(object sender, KeyPressEventArgs e)
	{
	}

	/// <summary>
	/// True while the list is being rebuilt by code.
	/// </summary>
	bool typing = false;
	private void listView1_KeyDown(object sender, KeyEventArgs e) {
	if (listView1.SelectedIndices.Count == 1) {
	sind = listView1.SelectedIndices[0];
	}
	}

	private void textBox1_KeyUp(object sender, KeyEventArgs e) {

		// Down arrow passes focus from the filter box to the list.
		if (e.KeyCode == Keys.Down) {
			listView1.Focus();
		}
	}

	private void listView1_KeyUp(object sender, KeyEventArgs e) {
		if (e.KeyCode == Keys.Right) {
			// Right arrow jumps to the last item only when the selection did not change since
			// key-down.
			if (listView1.SelectedIndices.Count == 1 && sind == listView1.SelectedIndices[0]) {
				int newind = listView1.Items.Count - 1;
				if (newind >= 0 && newind < listView1.Items.Count) {
					listView1.Items[newind].Selected = true;
					listView1.Items[newind].Focused = true;				
				}
				listView1.Focus();
			}
		}
	}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.Title = new Label();
            this.button1 = new Button();
            this.listView1 = new ListView();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(3, 27);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(630, 23);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyUp += new KeyEventHandler(this.textBox1_KeyUp);
            this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_Keypress);
            this.textBox1.TextChanged += new EventHandler(this.texchng);
            // 
            // Title
            // 
            this.Title.BackColor = Color.Maroon;
            this.Title.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.Title.ForeColor = Color.White;
            this.Title.Location = new Point(3, 0);
            this.Title.Name = "Title";
            this.Title.Size = new Size(632, 24);
            // 
            // button1
            // 
            this.button1.BackColor = Color.White;
            this.button1.Location = new Point(620, 2);
            this.button1.Name = "button1";
            this.button1.Size = new Size(13, 20);
            this.button1.TabIndex = 2;
            this.button1.Text = "!";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button1.KeyPress += new KeyPressEventHandler(this.button1_keypress);
            // 
            // listView1
            // 
            this.listView1.Location = new Point(3, 56);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(630, 174);
            this.listView1.TabIndex = 1;
            this.listView1.View = View.List;
            this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.KeyDown += new KeyEventHandler(this.listView1_KeyDown);
            this.listView1.KeyPress += new KeyPressEventHandler(this.KeyPressed);
            this.listView1.KeyUp += new KeyEventHandler(this.listView1_KeyUp);
            // 
            // ObjChoiceForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.textBox1);
            this.Name = "ObjChoiceForm";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.ObjChoiceForm_Load);
            this.ResumeLayout(false);
        }
    }
}
