/*
 * Test form whose button runs a short Lua script against .NET objects. The form's GetContext
 * method is exposed as a Lua global function, and the same Context and a Person named global are
 * exposed as globals. The script greets through both routes, then goes through the context's
 * persons, greeting each one, renaming it and greeting it again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LuaInterfaceLite;

namespace LuaTest1
{
    public class Form2 : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Created once per form, so every button click works on the same two Person objects.
        /// </summary>
        Context context = new Context(new Person[] { new Person() { Name = "Person1" }, new Person() { Name = "Person2" } });
        public Form2()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The interpreter lives only for this click and is disposed afterwards;
                // registration and script errors go to the message box below.
                using (Lua lua = new Lua())
                {
                    // GetMethod finds only public methods by default, so GetContext must stay
                    // public or it returns null; this form instance is the target the call binds
                    // to.
                    lua.RegisterGlobalFunction("GetContext", this, typeof(Form2).GetMethod("GetContext"));
                    lua.registerGlobalObject("context", GetContext());
                    Person pers = new Person();
                    pers.Name = "global";
                    lua.registerGlobalObject("Pers", pers);
                    String script = "GetContext().WriteGreeting(Pers.Name); \n" +
                    "context.WriteGreeting(Pers.Name); \n"+
                    "persons = GetContext().persons;\n "+
                    "for pers in persons.all() do "+
                    "GetContext().WriteGreeting(pers.Name);\n"+
                    "pers.Name = \"test\"; \n"+
                   " GetContext().WriteGreeting(pers.Name)\n"+
                  "end;";

                    lua.ExecuteScript(script, "testscript");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Script error");
            }
        }

        public Context GetContext()
        {
            return this.context;
        }

        public int PrintSimpleTypes(string str, int i, double d, bool b)
        {
            
            MessageBox.Show(String.Format("{0}; {1}; {2}; {3}", str, i, d, b), "SimpleTypes");
            // For example, i = 3 shows the four values and then returns 6.
            return i * 2;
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(122, 116);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 27);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.button1);
            this.Menu = this.mainMenu1;
            this.Name = "Form2";
            this.Text = "Form2";
            this.ResumeLayout(false);
        }
    }
}
