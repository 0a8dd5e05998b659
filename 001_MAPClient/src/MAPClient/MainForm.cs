/*
 * A test form that builds a CustomChoiceField from a fixed list of strings, opens it from the
 * "Show Field" menu item, and writes the chosen text into a label through the callback. The label
 * resizes itself whenever its text changes, and "Exit" closes the form.
 */
using Bravinix.ProjectObjectModel; 
using System; 
using System.Drawing; 
using System.Windows.Forms; 

namespace MAPClient 
{ 
	public class MainForm : Form 
	{ 
		private System.ComponentModel.IContainer components; 

		private System.Windows.Forms.MainMenu mainMenu1; 
		private System.Windows.Forms.MenuItem menuItem1; 
		private System.Windows.Forms.MenuItem menuItem2; 
		private System.Windows.Forms.MenuItem menuItem3; 
		private System.Windows.Forms.Label label1; 

		private CustomChoiceField ch; 

		protected override void Dispose(bool disposing) 
		{ 
			if (disposing && (components != null)) 
			{ 
				components.Dispose(); 
			} 
			base.Dispose(disposing); 
		} 

		#region Windows Form Designer generated code 

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor. 
		/// </summary> 
		private void	InitializeComponent() 
		{ 
			this.mainMenu1 = new System.Windows.Forms.MainMenu(); 
			this.menuItem1 = new System.Windows.Forms.MenuItem(); 
			this.menuItem2 = new System.Windows.Forms.MenuItem(); 
			this.menuItem3 = new System.Windows.Forms.MenuItem(); 
			this.label1 = new System.Windows.Forms.Label(); 
			this.SuspendLayout(); 
			// 
			// mainMenu1 
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1); 
			// 
			// menuItem1 
			// 
			this.menuItem1.MenuItems.Add(this.menuItem2); 
			this.menuItem1.MenuItems.Add(this.menuItem3); 
			this.menuItem1.Text = "Main Menu"; 
			// 
			// menuItem2 
			// 
			this.menuItem2.Text = "Show Field"; 
			this.menuItem2.Click+=new System.EventHandler(menuItem2_Click);
			// 
			// menuItem3 
			// 
			this.menuItem3.Text = "Exit"; 
			this.menuItem3.Click+=new System.EventHandler(menuItem3_Click);
			// 
			// label1 
			// 
			this.label1.Location = new System.Drawing.Point(3, 39); 
			this.label1.Name = "label1"; 
			this.label1.Size = new System.Drawing.Size(95, 20); 
			this.label1.Text = "No Selection"; 
			this.label1.TextChanged+=new System.EventHandler(labeltxtchng);
			// 
			// MainForm 
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F); 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi; 
			this.AutoScroll = true; 
			this.ClientSize = new System.Drawing.Size(638, 455); 
			this.ControlBox = false; 
			this.Controls.Add(this.label1); 
			this.Menu = this.mainMenu1; 
			this.Name = "MainForm"; 
			this.Text = "MainForm"; 
			this.ResumeLayout(false); 

		} 
		#endregion 
		

		public MainForm() 
		{ 
			string[] Choices = new string[] { "a", "b", "dfhjhghgihguiyuyguyuygu", "hdgksj","gdfkgkda","gskgfs","ghdfhd","fjhfldks","fhashgfk","dgfkdgfd","gfkdhgfkhd","gfdkhgfkd","hgfkdggg","jkl;jl","werwq","asdf","abdefgh","abdef","aaaaadfasdf","asdfasdfwewer","ioweurwiou","abc","aaa","aee","ww","qqq","adad" }; 
			// The title and all 27 strings are loaded into the field's list view here.
			ch = new CustomChoiceField("Testing...",Choices); 
			InitializeComponent(); 
		} 

		private void	menuItem3_Click(object sender, EventArgs e) 
		{ 
			this.Close (); 
		} 

		private void	menuItem2_Click(object sender, EventArgs e) 
		{ 
			ch.show(); 
			ch.setCallback(new ObjChoiceForm.Del(run)); 
		} 

		public void run() 
		{ 
			// getSelectedText gives null when the selected index is out of range, for example
			// still -1.
			label1.Text = ch.getSelectedText(); 
		} 

		private void labeltxtchng(System.Object sender, System.EventArgs e) 
		{ 
			// Ten pixels per character, so "No Selection" (12 characters) gives a width of 120.
			label1.Width = (label1.Text.Length)*10; 
		} 
	} 
} 
