// Stand-in for Microsoft.WindowsMobile.PocketOutlook: the device's contacts and calendar, kept in
// memory for the life of the process and shared by every OutlookSession. This device has no e-mail
// account.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class ItemId
    {
        private int id;

        public ItemId(int id)
        {
            this.id = id;
        }

        public override bool Equals(object obj)
        {
            return obj is ItemId && ((ItemId)obj).id == id;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return id.ToString();
        }
    }

    public abstract class PimItem
    {
        private static int lastId = 0;
        private ItemId itemId = new ItemId(0);

        // 0 until the item is added to a folder.
        public ItemId ItemId
        {
            get { return itemId; }
        }

        internal void assignId()
        {
            itemId = new ItemId(System.Threading.Interlocked.Increment(ref lastId));
        }

        // The store holds the item itself, so its changes are already saved.
        public void Update()
        {
        }
    }

    public class Contact : PimItem
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email1Address { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
    }

    public class Appointment : PimItem
    {
        public string Subject { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
        public string Body { get; set; }
    }

    public class PimCollection<T> : IEnumerable where T : PimItem
    {
        private List<T> items = new List<T>();

        public int Count
        {
            get { lock (items) { return items.Count; } }
        }

        public T this[int index]
        {
            get { lock (items) { return items[index]; } }
        }

        public void Add(T item)
        {
            lock (items) {
                item.assignId();
                items.Add(item);
            }
        }

        public bool Contains(T item)
        {
            lock (items) { return items.Contains(item); }
        }

        // Index of the first item whose property equals value, or -1.
        public int Find(PropertyDescriptor property, object value)
        {
            lock (items) { return items.FindIndex(i => Equals(property.GetValue(i), value)); }
        }

        public IEnumerator GetEnumerator()
        {
            lock (items) { return items.ToArray().GetEnumerator(); }
        }
    }

    public class PimItemCollection : PimCollection<Contact>
    {
    }

    public class AppointmentCollection : PimCollection<Appointment>
    {
    }

    public class ContactFolder
    {
        internal static readonly PimItemCollection store = new PimItemCollection();

        public PimItemCollection Items
        {
            get { return store; }
        }
    }

    public class AppointmentFolder
    {
        internal static readonly AppointmentCollection store = new AppointmentCollection();

        public AppointmentCollection Items
        {
            get { return store; }
        }
    }

    public class EmailAccount
    {
    }

    public class EmailAccountCollection
    {
        private List<EmailAccount> accounts = new List<EmailAccount>();

        public int Count
        {
            get { return accounts.Count; }
        }

        public EmailAccount this[int index]
        {
            get { return accounts[index]; }
        }
    }

    public class OutlookSession : IDisposable
    {
        private ContactFolder contacts = new ContactFolder();
        private AppointmentFolder appointments = new AppointmentFolder();
        private EmailAccountCollection emailAccounts = new EmailAccountCollection();

        public ContactFolder Contacts
        {
            get { return contacts; }
        }

        public AppointmentFolder Appointments
        {
            get { return appointments; }
        }

        public EmailAccountCollection EmailAccounts
        {
            get { return emailAccounts; }
        }

        /// <summary>
        /// Empty here, as this stub holds no connection; the real session releases its link to the
        /// device's store on Dispose.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Recipient
    {
        private string address;

        public Recipient(string address)
        {
            this.address = address;
        }
    }

    public class EmailMessage
    {
        private List<Recipient> to = new List<Recipient>();

        public List<Recipient> To
        {
            get { return to; }
        }
    }

    public class MessagingApplication
    {
        // Reached only through an e-mail account, and this device has none.
        public static void DisplayComposeForm(EmailAccount account, EmailMessage message)
        {
            throw new InvalidOperationException("No email account");
        }
    }
}
