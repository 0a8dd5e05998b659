using System.Windows.Forms;

namespace AdvancedDataGridView
{
    /// <summary>
    /// Represents the method that will handle the Collapsed event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A CollapsedEventArgs that contains the event data.</param>
    public delegate void CollapsedEventHandler(object sender, CollapsedEventArgs e);

    /// <summary>
    /// Represents the method that will handle the Collapsing event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A CollapsingEventArgs that contains the event data.</param>
    public delegate void CollapsingEventHandler(object sender, CollapsingEventArgs e);

    /// <summary>
    /// Represents the method that will handle the Expanded event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An ExpandedEventArgs that contains the event data.</param>
    public delegate void ExpandedEventHandler(object sender, ExpandedEventArgs e);

    /// <summary>
    /// Represents the method that will handle the Expanding event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An ExpandingEventArgs that contains the event data.</param>
    public delegate void ExpandingEventHandler(object sender, ExpandingEventArgs e);
}
