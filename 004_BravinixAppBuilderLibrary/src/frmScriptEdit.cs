/*
 * Edits one mapScript in a code text box with Lua keywords, comments and strings, beside a narrow
 * margin panel. Breakpoints are not held here: the margin reads them from the container and sends
 * clicks to it to toggle them, while this form holds only the debugger's current line. The margin
 * is repainted on each edit, scroll, breakpoint refresh and current-line change, because its
 * markers are placed from the text box's present line positions. The text is written back to the
 * script on close or when saveScript is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// One script in the script editor: the text, and a margin with its breakpoints and the line
    /// the debugger stopped at. The text goes back to the script when the window closes.
    /// </summary>
    public class frmScriptEdit : Form
    {
        private System.ComponentModel.IContainer components;
        Bravinix.CodeTextBox.CodeTextBox txtScript;
        Panel pnlMargin;

        /// <summary>
        /// Owner of the breakpoint lists; each paint and click goes through it with this form's
        /// script.
        /// </summary>
        ScriptEditorMdiContainer mdiParent;
        public mapScript script;
        /// <summary>
        /// 1-based line the debugger is stopped at in this script, 0 when it is not.
        /// </summary>
        int currentLine = 0;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region " Windows Form Designer generated code "

        private void InitializeComponent()
        {
            this.txtScript = new Bravinix.CodeTextBox.CodeTextBox();
            this.pnlMargin = new Panel();
            this.SuspendLayout();

            this.txtScript.AcceptsTab = true;
            this.txtScript.BorderStyle = BorderStyle.None;
            this.txtScript.Dock = DockStyle.Fill;
            this.txtScript.Font = new Font("Courier New", 9.75F);
            this.txtScript.HideSelection = false;
            this.txtScript.Name = "txtScript";
            this.txtScript.WordWrap = false;
            this.txtScript.CodeWords_Comments = new List<string>(new string[] { "--" });
            this.txtScript.CodeWords_Keywords = new List<string>(new string[] { "and", "break", "do", "else", "elseif", "end", "false", "for", "function", "if", "in", "local", "nil", "not", "or", "repeat", "return", "then", "true", "until", "while" });
            this.txtScript.StringSeparator = "\"";
            this.txtScript.VScroll += new EventHandler(txtScript_Changed);
            this.txtScript.TextChanged += new EventHandler(txtScript_Changed);

            this.pnlMargin.BackColor = Color.WhiteSmoke;
            this.pnlMargin.Dock = DockStyle.Left;
            this.pnlMargin.Name = "pnlMargin";
            this.pnlMargin.Width = 18;
            this.pnlMargin.Paint += new PaintEventHandler(pnlMargin_Paint);
            this.pnlMargin.MouseClick += new MouseEventHandler(pnlMargin_MouseClick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.txtScript);
            this.Controls.Add(this.pnlMargin);
            this.Name = "frmScriptEdit";
            this.ShowIcon = false;

            this.ResumeLayout(false);
        }

        #endregion

        public frmScriptEdit(ScriptEditorMdiContainer mdiParent, mapScript script)
        {
            InitializeComponent();

            this.mdiParent = mdiParent;
            this.script = script;
            this.Text = script.ToString();
            // A null script shows as empty text; saveScript then leaves it null unless the user
            // types something.
            this.txtScript.Text = script.script == null ? "" : script.script;
        }

        /// <summary>
        /// The 1-based line of the caret, as the debugger counts lines.
        /// </summary>
        public int caretLine
        {
            // GetLineFromCharIndex is 0-based, hence the +1.
            get { return txtScript.GetLineFromCharIndex(txtScript.SelectionStart) + 1; }
        }

        /// <summary>
        /// Marks the line the debugger stopped at and selects it; 0 clears the mark.
        /// </summary>
        public void setCurrentLine(int line)
        {
            currentLine = line;
            int start = txtScript.GetFirstCharIndexFromLine(line - 1);
            if (line > 0 && start >= 0)
            {
                int end = txtScript.Text.IndexOf('\n', start);
                txtScript.Select(start, (end < 0 ? txtScript.TextLength : end) - start);
                txtScript.ScrollToCaret();
            }
            pnlMargin.Invalidate();
        }

        public void refreshMargin()
        {
            pnlMargin.Invalidate();
        }

        /// <summary>
        /// Writes the text back to the script when it was changed.
        /// </summary>
        public void saveScript()
        {
            string text = txtScript.Text;
            // Assigns only on a real change, so an unchanged script, or a null one left empty, is
            // not touched.
            if (text != (script.script == null ? "" : script.script))
                script.script = text;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Runs before the base call, so the text is stored however the window is closed.
            saveScript();
            base.OnFormClosed(e);
        }

        void txtScript_Changed(object sender, EventArgs e)
        {
            pnlMargin.Invalidate();
        }

        void pnlMargin_MouseClick(object sender, MouseEventArgs e)
        {
            // Takes the character at the left edge at the click's height, so a click anywhere on a
            // line's row picks that line, numbered from 1 to match the breakpoint lists.
            int line = txtScript.GetLineFromCharIndex(txtScript.GetCharIndexFromPosition(new Point(1, e.Y))) + 1;
            mdiParent.toggleBreakpoint(script, line);
        }

        /// <summary>
        /// A red dot for each breakpoint, a yellow arrow at the line the debugger stopped at.
        /// </summary>
        void pnlMargin_Paint(object sender, PaintEventArgs e)
        {
            int lineHeight = txtScript.Font.Height;
            foreach (int line in mdiParent.getBreakpoints(script))
            {
                // A breakpoint beyond the last line gives no character index and is not drawn.
                int index = txtScript.GetFirstCharIndexFromLine(line - 1);
                if (index >= 0)
                {
                    int y = txtScript.GetPositionFromCharIndex(index).Y;
                    // The 11-pixel dot is centred in the line; with a font height of 15 it starts
                    // 2 pixels below the line's top.
                    e.Graphics.FillEllipse(Brushes.Red, 3, y + (lineHeight - 11) / 2, 11, 11);
                }
            }
            int current = currentLine > 0 ? txtScript.GetFirstCharIndexFromLine(currentLine - 1) : -1;
            if (current >= 0)
            {
                int y = txtScript.GetPositionFromCharIndex(current).Y + lineHeight / 2;
                // A triangle pointing right, 12 pixels wide and 10 high, centred on the middle of
                // the current line.
                e.Graphics.FillPolygon(Brushes.Gold, new Point[] { new Point(2, y - 5), new Point(14, y), new Point(2, y + 5) });
            }
        }
    }
}
