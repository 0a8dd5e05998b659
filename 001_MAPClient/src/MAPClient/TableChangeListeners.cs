using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MAPClient
{
    /// <summary>
    /// The listeners of one table (see Listeners). Held weakly, like the row listeners, so a
    /// closed screen's grid does not stay alive through its registration.
    /// </summary>
    public class TableChangeListeners
    {
        private List<WeakReference> listeners = new List<WeakReference>();

        public void addTableChangeListener(TableChangeListenerInterface listener)
        {
            for (int i = 0; i < listeners.Count; i++)
            {
                if (listeners[i].Target == listener)
                {
                    return;
                }
            }
            listeners.Add(new WeakReference(listener));
        }

        public void removeTableChangeListener(TableChangeListenerInterface listener)
        {
            for (int i = 0; i < listeners.Count; i++)
            {
                if (listeners[i].Target == listener)
                {
                    listeners.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Walks backwards so collected listeners can be dropped in place. Listeners are screen
        /// controls, so a call from another thread is run on the UI thread.
        /// </summary>
        public void notifyTableChanged(String tablename, String parentPkValue)
        {
            for (int i = listeners.Count - 1; i >= 0; i--)
            {
                TableChangeListenerInterface listener = (TableChangeListenerInterface)listeners[i].Target;
                if (listener == null)
                {
                    listeners.RemoveAt(i);
                    continue;
                }
                try
                {
                    if (((Control)MapApp.getApp()).InvokeRequired)
                    {
                        MapApp.getApp().Invoke(new System.Threading.ThreadStart(delegate {
                            listener.TableChanged(tablename, parentPkValue);
                        }));
                    }
                    else
                    {
                        listener.TableChanged(tablename, parentPkValue);
                    }
                }
                catch (Exception e)
                {
                    Logger.error("error in notifyTableChanged", e);
                }
            }
        }
    }
}
