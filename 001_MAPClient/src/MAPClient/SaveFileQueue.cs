/*
 * Writes text files and table data on one background thread so callers return at once.
 * addFileToQueue and addTableToQueue put work on two static queues under a shared lock, start the
 * thread on first use and signal a ManualResetEvent. On waking, the handler clears the event, then
 * drains the file queue before the table queue. Each file write first keeps the previous file as
 * path + ".bak", removing any older backup.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;
using System.Collections;

namespace MAPClient
{
    public class SaveFileQueue
    {
        private static bool loop = true;
        static Thread Handler = null;
        private static object locker = new object();
        /// <summary>
        /// Wakes the handler. The handler resets it right after waking, so an enqueue that arrives
        /// later sets it again and is picked up on the next pass.
        /// </summary>
        private static ManualResetEvent evt;
        private static Queue<Pathdata> datapathQueue = new Queue<Pathdata>();

        private static Queue<KeyValuePair<BravinixDataTable, AppData>> tableQueue = new Queue<KeyValuePair<BravinixDataTable, AppData>>();

        /// <summary>
        /// Queues the table for a background saveDataToFile call for its application. The handler
        /// thread starts on first use.
        /// </summary>
        public static void addTableToQueue(BravinixDataTable table, AppData appdata) {
            startHandler();
            lock (locker)
            {
                tableQueue.Enqueue(new KeyValuePair<BravinixDataTable, AppData>(table, appdata));
            }
            evt.Set();
        }

        public static void addFileToQueue(string path,string data)
        {
            startHandler();
            lock (locker)
            {
                datapathQueue.Enqueue(new Pathdata(path, data));
                

            }
            evt.Set();
        }

        private class Pathdata
        {
            public Pathdata(string path, string data)
            {
                this.path = path;
                this.data = data;
            }
            public String path;
            public String data;
        }

        public delegate void MyDelegate();

        /// <summary>
        /// Creates the event before starting the thread, since the handler waits on it straight
        /// away. The thread is a background thread, so it does not keep the process alive.
        /// </summary>
        private static void startHandler() {
            if (Handler == null)
            {
                Handler = new Thread(new ThreadStart(fileQueueHandler));

                Handler.IsBackground = true;
                Handler.Name = "savefilequeue";
                evt = new ManualResetEvent(false);
                Handler.Start();
            }
        }

        public static void fileQueueHandler()
        {
            while (loop)
            {
                evt.WaitOne();
                evt.Reset();
                int count=0;
                StreamWriter fout = null;
                lock (locker)
                {
                    // Only the items present at this moment are processed in this pass. Items
                    // queued meanwhile wait for the next wake, which their own Set call triggers.
                    count = datapathQueue.Count;
                }
                for (int i = 0; i < count; i++)
                {
                    fout = null;

                    String path;
                    String data;
                    lock (locker)
                    {
                        Pathdata pd = (Pathdata)datapathQueue.Dequeue();
                        path = pd.path;
                        data = pd.data;

                    }

                    // Failures while moving or writing are swallowed and that item is dropped; the
                    // finally block still closes the writer.
                    try
                    {
                        // The older backup is deleted and the current file renamed to .bak before
                        // the new content is written, so exactly one previous version is kept.
                        if (File.Exists(path))
                        {
                            if (File.Exists(path + ".bak"))
                            {
                                File.Delete(path + ".bak");
                            }

                            File.Move(path, path + ".bak");


                        }
                        fout = File.CreateText(path);
                        fout.Write(data);
                    }
                    catch (Exception)
                    {

                    }
                    finally
                    {
                        if (fout != null)
                        {
                            fout.Close();
                        }
                    }

                }
                count = 0;
                lock (locker)
                {
                    count = tableQueue.Count;
                }
                for (int i = 0; i < count;i++)
                {
                    KeyValuePair<BravinixDataTable, AppData> table;
                    lock (locker)
                    {
                        table = tableQueue.Dequeue();
                    }

                    // Saving runs outside the lock, so callers can keep enqueueing while a table
                    // is being written.
                    table.Key.saveDataToFile(table.Value);
                }
            }
        }



    }
}
