/*
 * Runs queued work items on one above-normal-priority background thread, and forwards raw window
 * messages of a control as managed events. BackgroundActionQueue is a lazily created singleton.
 * getQueue builds and starts it, and addAction appends under a list lock and signals a
 * ManualResetEvent. The worker thread wakes, picks an item, runs it outside the lock and only then
 * removes it. killThread clears the running flag, wakes the worker and drops the singleton, so the
 * next getQueue starts a fresh queue and thread. EventHook installs a message hook through
 * WndProcHooker the first time a handler is added to MouseDown or HScroll.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Threading;

namespace MAPClient
{
    public class BackgroundActionQueue
    {
        /// <summary>
        /// Guards backgroundActionList. The worker and addAction both take it, and it is not held
        /// while an action runs.
        /// </summary>
        private object backgroundActionQueueListLock = new object();

        /// <summary>
        /// Manual-reset, so it stays signalled after addAction until the worker resets it. A Set
        /// that arrives while the worker is busy is not lost, and the next empty check decides
        /// whether to sleep.
        /// </summary>
        private System.Threading.ManualResetEvent wait = new System.Threading.ManualResetEvent(false);
        private List<Action> backgroundActionList = new List<Action>();
        /// <summary>
        /// Written by killThread on another thread and read by the worker at each wake-up and
        /// before running a picked action.
        /// </summary>
        private bool queueRunning;


        private static BackgroundActionQueue instance = null;
        /// <summary>
        /// Separate from the list lock, so creating or killing the singleton does not wait on queue
        /// traffic.
        /// </summary>
        private static object backgroundActionQueueInstanceLock = new object();
        private System.Threading.Thread backgroundActionThread;

        /// <summary>
        /// Lazily creates and starts the queue on first use. After killThread, the next call builds
        /// a new instance with its own thread.
        /// </summary>
        public static BackgroundActionQueue getQueue()
        {
            lock (backgroundActionQueueInstanceLock)
            {
                if (instance == null)
                {
                    instance = new BackgroundActionQueue();
                    instance.start();
                }
                return instance;
            }
        }

        public void start()
        {
            backgroundActionThread = new System.Threading.Thread(run);
            backgroundActionThread.Priority = System.Threading.ThreadPriority.AboveNormal;
            backgroundActionThread.Start();
        }

        /// <summary>
        /// Worker loop: sleep while the list is empty, otherwise choose one action, run it and
        /// remove it, repeating until queueRunning is false.
        /// </summary>
        public void run()
        {
            queueRunning = true;
            Logger.log("image queue started");
            try
            {
                while (queueRunning)
                    {
                    Action action = null;
                    bool doWait = false;
                    lock (backgroundActionQueueListLock)
                    {
                        try
                        {

                            // Only the emptiness check happens under the lock. The wait itself
                            // comes after the lock is released, so addAction can get in.
                            if (backgroundActionList.Count == 0)
                            {
                                doWait = true;
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.error("image queue wait "+e.Message);
                        }
                    }
                    // wait here until we get notified by the thread adding a new action to the backlog
                    if (doWait)
                    {
                        wait.WaitOne();
                        // Reset after waking so the next empty check will block again. Anything
                        // added meanwhile is already in the list and is picked on this pass.
                        wait.Reset();
                    }

                    // killThread sets the event after clearing the flag, so this exit happens
                    // without touching the list.
                    if (!queueRunning)
                    {
                        return;
                    }
                    lock (backgroundActionQueueListLock)
                    {
                        try
                        {


                            // The first entry with Priority above zero wins, in insertion order.
                            // For example, with items of priority 0, 2, 1 the one with 2 runs
                            // first, then 1, and the 0 item waits until no prioritized item
                            // remains.
                            foreach (Action r in backgroundActionList)
                            {
                                // take this action when it has high prio
                                if (r.Priority > 0)
                                {

                                    action = r;
                                    break;
                                }
                            }
                            if (action == null)
                            {
                                // if no suitable element was found, pick the first element of the queue
                                if (backgroundActionList.Count > 0)
                                {
                                    action = backgroundActionList[0];
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            Logger.error("error in bg queue", e);
                            action = null;
                        }
                    }


                    // Rechecked because killThread may have run while the list was being scanned.
                    if (!queueRunning)
                    {
                        return;
                    }

                    if (action != null)
                    {
                        try
                        {

                            // Runs without the list lock, so other threads can keep adding actions
                            // while it executes. The action stays in the list until it finishes.
                            action.PerformAction();
                        }
                        catch (Exception e)
                        {
                            // A failing action is logged and still removed below, so it is not
                            // retried.
                            Logger.error("exception in action ", e);
                        }

                        lock (backgroundActionQueueListLock)
                        {
                            // Remove deletes one matching entry, so an action added twice runs
                            // twice.
                            backgroundActionList.Remove(action);
                        }
                    }

                }
            }
            finally
            {
                Logger.log("image queue stopped");
                // Also clears the flag if the loop ends with an exception.
                queueRunning = false;
            }
        }

        /// <summary>
        /// Does not join the thread. An action already running finishes, and actions still listed
        /// in the old instance are never run.
        /// </summary>
        public static void killThread()
        {
            lock (backgroundActionQueueInstanceLock)
            {
                if (instance != null)
                {
                    instance.queueRunning = false;
                    // Wakes a worker blocked in WaitOne so it can see the cleared flag and return.
                    instance.wait.Set();
                    instance = null;
                }
            }
        }

        /// <summary>
        /// The event is set after releasing the lock, so the worker can take the lock as soon as it
        /// wakes.
        /// </summary>
        public void addAction(Action action)
        {
            lock (backgroundActionQueueListLock)
            {

                backgroundActionList.Add(action);

            }

            wait.Set();
        }
    }

    /// <summary>
    /// Turns WM_LBUTTONDOWN and WM_HSCROLL messages of one control into MouseDown and HScroll
    /// events. Each hook is installed when its event goes from no handlers to one.
    /// </summary>
    public class EventHook
    {
        private const uint WM_LBUTTONDOWN = 0x0201;
        private const uint WM_HSCROLL = 0x0114;

        private MouseEventHandler mouseDownHandler;
        private HScrollEventHandler hScrollHandler;
        private Control m_control;

        /// <summary>
        /// Alternative accessors on the same backing delegates, with MethodImplOptions.Synchronized
        /// locking on this instance. The public events below use no lock.
        /// </summary>
        private event MouseEventHandler m_MouseDown
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                mouseDownHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                mouseDownHandler -= value;
            }
        }
        private event HScrollEventHandler m_HScroll
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                hScrollHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                hScrollHandler -= value;
            }
        }

        public delegate void HScrollEventHandler(object sender, EventArgs e);

        public EventHook(Control control)
        {
            m_control = control;
        }

        public event MouseEventHandler MouseDown
        {
            // The hook is installed only while the delegate is null. Removing the last handler
            // does not uninstall it, so adding again afterwards calls HookWndProc once more.
            add
            {
                if (mouseDownHandler == null)
                {
                    WndProcHooker.HookWndProc(m_control, new WndProcHooker.WndProcCallback(ButtonMouseDown), WM_LBUTTONDOWN);
                }
                mouseDownHandler += value;
            }
            remove
            {
                mouseDownHandler -= value;
            }
        }

        public event HScrollEventHandler HScroll
        {
            add
            {
                if (hScrollHandler == null)
                {
                    WndProcHooker.HookWndProc(m_control, new WndProcHooker.WndProcCallback(HScrollCallback), WM_HSCROLL);
                }
                hScrollHandler += value;
            }
            remove
            {
                hScrollHandler -= value;
            }
        }

        // Our own callback, which forwards the event to
        // the hooked control.
        private int ButtonMouseDown(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
        {
            // Raised with MouseButtons.Left, one click, position 0,0 and delta 1, because the
            // message's wParam and lParam are not read.
            if (mouseDownHandler != null)
            {
                mouseDownHandler(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 1));
            }
            // Reports the message as handled through the ref flag, unlike HScrollCallback, which
            // leaves the flag as it came in.
            handled = true;
            return 0;
        }

        private int HScrollCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
        {
            if (hScrollHandler != null)
            {
                // The sender is the hooked control, not this EventHook, and the event args are
                // null, so handlers must not read them.
                hScrollHandler(m_control, null);
            }
            return 0;
        }
    }


}
