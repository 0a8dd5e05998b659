using System;
using System.Collections.Generic;
using System.Text;

namespace MAPClient
{

    /// <summary>
    /// A fixed-size ring buffer of logs. One slot always stays unused, so it holds at most capacity
    /// - 1 entries. When full, add drops the oldest entry.
    /// </summary>
    class CircularArrayLogList
    {

        private Log[] elementData;
        private int head;
        private int tail;
        private int size_;
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < size(); i++)
            {
                sb.Append(get(i).ToString());
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        public CircularArrayLogList()
        {
            this.elementData = new Log[20];
        }

        public CircularArrayLogList(int size)
        {
            this.elementData = new Log[size];
        }

        public string toString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < size(); i++)
            {
                sb.Append(get(i).ToString());
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Send the log list to the server.
        /// </summary>
        /// <param name="server"></param>
        ///         
        public void sendAll(string server)
        {
            // The whole buffer is drained first, and the logs are then sent oldest first.
            List<Log> failedLogs = new List<Log>();
            if (!isEmpty())
            {
                while (this.size() != 0)
                {
                    failedLogs.Add(get(0));
                    remove(0);
                }

            }

            if (failedLogs.Count != 0)
            {
                while (failedLogs.Count != 0)
                {
                    // On the first failed send, the failed log and all unsent ones after it are
                    // put back in their original order, and sending stops. If more come back than
                    // the buffer holds, the oldest are dropped again.
                    if (!failedLogs[0].send(server))
                    {
                        foreach (Log l in failedLogs)
                            add(l);
                        break; //at server issue or network issue, do not continue
                    }
                    else
                    {
                        //else sent ok, next
                        failedLogs.RemoveAt(0);
                    }
                }

            }
        }

        private int convert(int index)
        {
            // Maps a logical index to a slot. With head 18 and length 20, index 3 maps to slot 1.
            return (index + head) % elementData.Length;
        }

        /// <summary>
        /// Checks whether the list is empty or not.
        /// </summary>
        /// <returns>True iff the list is empty</returns>
        public bool isEmpty()
        {
            // Works because add never lets tail catch up with head while the buffer still holds
            // entries.
            return (head == tail) ? true : false;
        }

        /// <summary>
        /// Get the current size of the list.
        /// </summary>
        /// <returns>The size of the list.</returns>
        public int size()
        {
            return this.size_;
        }

        private void rangeCheck(int index)
        {
            if (index >= this.size() || index < 0)
                throw new IndexOutOfRangeException("Index: " + index
                                                + ", Size: " + this.size_);
        }

        public Log get(int index)
        {
            rangeCheck(index);
            return elementData[convert(index)];
        }

        // NOTE: Assume always remove head element
        public void remove(int pos)
        {
            int index = convert(pos);
            // Always advances head, so only removing the first element, pos 0, is handled.
            head = (head + 1) % elementData.Length;
            if (this.size_ == 0)
                this.size_ = 0;
            else
                this.size_--;
        }

        public bool add(Log o)
        {
            elementData[tail] = o;
            tail = (tail + 1) % elementData.Length;

            // With length 20, after 19 adds tail is 19 and head is 0. The 20th add wraps tail onto
            // head, so head moves on and the oldest log is lost while size stays 19.
            if (tail == head)
                head = (head + 1) % elementData.Length; //ensure the real "last" elem is not overwritten
            else
                this.size_++; //normal case, we can increase size, on overwrite size is not increased

            return true;
        }

        /// <summary>
        /// Clears the List by setting each index to null.
        /// </summary>
        public void clear()
        { // Clear to let GC do its work

            // Nulls only the occupied slots, from head up to tail, before resetting the indices.
            int oldPos = head;
            while (oldPos != tail)
            {
                elementData[oldPos] = null;
                oldPos = (oldPos + 1) % elementData.Length;
            }
            head = tail = 0;
            this.size_ = 0;
        }
    }

}
