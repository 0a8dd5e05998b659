using System;
using Bravinix.ProjectObjectModel;

using System.ComponentModel;
using System.Windows.Forms;

namespace MAPClient
{
  /// <summary>
  /// Pick-list backed by one ObjChoiceForm. The form persists, so selection and items survive
  /// between showings.
  /// </summary>
  public class CustomChoiceField : Component
  {
    private System.ComponentModel.IContainer components;
    ObjChoiceForm objChoiceForm;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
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
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion

    SimpleObjectChoiceField parent;
    // Constructor with no title and no choices.
    public CustomChoiceField()
    {
      objChoiceForm = new ObjChoiceForm();
      // With no choices given, its done before it begins
      objChoiceForm.done = true;
      // While Choices is null, getChoice, getSize, getSelectedText and setSelectedIndex throw
      // NullReferenceException until setChoices is called.
      objChoiceForm.Choices = null;
      objChoiceForm.selectedIndex = -1;
      InitializeComponent();
    }

    // Constructor with title, no choices
    public CustomChoiceField(string title)
    {
      objChoiceForm = new ObjChoiceForm();
      objChoiceForm.done = true;
      objChoiceForm.selectedIndex = -1;
      objChoiceForm.Title.Text = title;
      objChoiceForm.Choices = null;
      InitializeComponent();
    }

    // Constructor with a title and an array
    public CustomChoiceField(string title, string[] inputCh)
    {
      objChoiceForm = new ObjChoiceForm();
      objChoiceForm.done = true;
      objChoiceForm.selectedIndex = -1;
      objChoiceForm.Title.Text = title;
      // List items and Choices are filled in the same order, so an index names the same entry in
      // both.
      objChoiceForm.listView1.Items.Clear();

      for (int i = 0; i < inputCh.Length; i++)
      {
        objChoiceForm.listView1.Items.Add(new ListViewItem(inputCh[i]));
      }

      objChoiceForm.Choices = inputCh;
      InitializeComponent();
    }

    // Constructor with no title and no choices.
    public CustomChoiceField(IContainer container)
    {
      // Registering with the container means this field is disposed along with it.
      container.Add(this);
      objChoiceForm = new ObjChoiceForm();

      // With no choices given, its done before it begins
      objChoiceForm.done = true;
      objChoiceForm.selectedIndex = -1;
      objChoiceForm.Choices = null;
      InitializeComponent();
    }

    // Constructor with title, no choices
    public CustomChoiceField(IContainer container, string title)
    {
      container.Add(this);
      objChoiceForm = new ObjChoiceForm();
      objChoiceForm.done = true;
      objChoiceForm.selectedIndex = -1;
      objChoiceForm.Title.Text = title;
      objChoiceForm.Choices = null;
      InitializeComponent();
    }
    // Constructor with a title and an array
    public CustomChoiceField(IContainer container, string title, string[] inputCh)
    {
      container.Add(this);
      objChoiceForm = new ObjChoiceForm();
      objChoiceForm.done = true;
      objChoiceForm.selectedIndex = -1;
      objChoiceForm.Title.Text = title;
      objChoiceForm.listView1.Items.Clear();
      for (int i = 0; i < inputCh.Length; i++)
      {
        objChoiceForm.listView1.Items.Add(new ListViewItem(inputCh[i]));
      }
      
      objChoiceForm.Choices = inputCh;
      InitializeComponent();
    }

    public void setParent(SimpleObjectChoiceField parent)
    {
      this.parent = parent;
    }
    // sets the callback function
    public void setCallback(ObjChoiceForm.Del func)
    {
      objChoiceForm.callBack = func;
    }

    // sets the title of this choice
    public void setTitle(string title)
    {
      objChoiceForm.Title.Text = title;
    }
    public string getTitle()
    {
      return objChoiceForm.Title.Text;
    }

    /// <summary>
    /// A null array throws before the list is cleared. Otherwise the old items are replaced.
    /// </summary>
    public void setChoices(string[] inputCh)
    {
      // Clear the list-view to remove the existing items.
      objChoiceForm.listView1.Items.Clear();
      for (int i = 0; i < inputCh.Length; i++)
      {
        objChoiceForm.listView1.Items.Add(new ListViewItem(inputCh[i]));
      }

      objChoiceForm.Choices = inputCh;
    }

    // gets a choice
    public Object getChoice(int index)
    {
      // Out-of-range indexes return null instead of throwing.
      if (index >= 0 && index < objChoiceForm.Choices.Length)
      {
        return objChoiceForm.Choices[index];
      }
      return null;
    }

    // sets the Selected index
    public void setSelectedIndex(int index,bool closing)
    {
      // mostly because when index is -1 and we enter this if statement 
      // then the choice is already done and we shouldn't be resetting the index
      if (!closing)
      {
        // Bounds are checked separately against the array and the list. An index past either one
        // is ignored for that one.
        if (index >= 0 && index < objChoiceForm.Choices.Length) 
        {
          objChoiceForm.selectedIndex = index;      
        }     
        if (index >= 0 && index < objChoiceForm.listView1.Items.Count)
        {
          objChoiceForm.listView1.Items[index].Selected = true;
        }
      }
    }

    // gets the Selected index
    public int getSelectedIndex()
    {
      return objChoiceForm.selectedIndex;
    }

    // gets Selected text (or the text of the 'selected index')
    public string getSelectedText()
    {
      if (objChoiceForm.selectedIndex >= 0 && objChoiceForm.selectedIndex < objChoiceForm.Choices.Length)
      {
        return objChoiceForm.Choices[objChoiceForm.selectedIndex];
      }
      return null;
    }

    // gets size of the Choices array
    public int getSize()
    {
      return objChoiceForm.Choices.Length;
    }

    // Since the choice form goes through clean up in its method, it can be shown multiple 
    // times (which is good for repeat fields with choices).
    public void show()
    {
      objChoiceForm.done = false;
      // Reselects the saved index so a reopened list shows the previous pick.
      if (objChoiceForm.selectedIndex >= 0 && objChoiceForm.selectedIndex < objChoiceForm.listView1.Items.Count)
      {
        objChoiceForm.listView1.Items[objChoiceForm.selectedIndex].Selected = true;
      }
      objChoiceForm.Show();
      FullScreen.StartFullScreen(objChoiceForm);
      
    }

    // since done will not be true, we need to handle it in this function (by setting the index. etc.)
    public void hide()
    {
      // as per above comment. We hide it the same way that the run does upon finishing
      objChoiceForm.done = true;
      FullScreen.StopFullScreen(objChoiceForm);
      objChoiceForm.Hide();
      objChoiceForm.textBox1.Text = ""; //reset the search in the text box since the object persists
      setSelectedIndex(objChoiceForm.selectedIndex, true);
      // Requires setParent to have been called. The parent gets the index and then context 1.
      fieldChangeNotify(1); 
    }

    // returns whether the Choice has finished or not (set a callback function though if you want to use
    // this outside of the choice form).
    public bool isDone()
    {
      return objChoiceForm.done;
    }

    // returns our Form for the other class to manipulate on its own.
    public Control getField()
    {
      return objChoiceForm;
    }

    // sets the index to a value. given a value with the object.
    public void setSelectedIndex(Object val)
    {
      // An empty value selects index 0. A null val throws.
      if (val.ToString() == String.Empty)
      {
        objChoiceForm.selectedIndex = 0;
        return;
      }
      // With no match the index falls back to 0. With duplicate entries the last match wins.
      int index = 0;
      for (int i = 0; i < objChoiceForm.Choices.Length; i++)
      {
        if (objChoiceForm.Choices[i] == val.ToString()
          || objChoiceForm.Choices[i] == val.ToString())
        {
          index = i;
        }
      }
      objChoiceForm.selectedIndex = index;
    }
    public void fieldChangeNotify(int context)
    {
      // The index is pushed to the parent before the parent is notified.
      parent.setSelectedIndex(getSelectedIndex());
      parent.fieldChangeNotify(context);
    }
    public void setColors(mapColorsCType color)
    {

    }
    public void setChoices(object[] choices)
    {
    }

  }  
}
