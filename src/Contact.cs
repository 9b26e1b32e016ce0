using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Wassapp
{
    /// <summary>
    /// One chat partner of an account. Contacts are ordered by Name; the log is kept in a file of
    /// its own per account, not in contacts.xml.
    /// </summary>
    public class Contact : IComparable<Contact>
    {
        private static XmlSerializer LogSerializer = new XmlSerializer(typeof(List<WAMessage>));

        public string Name;
        public string Number;
        public string Server = "s.whatsapp.net";
        public string Status;
        /// <summary>
        /// Seconds since the contact was last online; negative means never.
        /// </summary>
        public int LastSeen = -1;

        [XmlIgnore]
        public List<WAMessage> Log = new List<WAMessage>();

        public Contact()
        {
        }

        public Contact(string name, string number)
        {
            Name = name;
            Number = number;
        }

        public Contact(string name, string number, string server)
            : this(name, number)
        {
            Server = server;
        }

        public string DisplayName
        {
            get { return string.IsNullOrEmpty(Name) ? Number : Name; }
        }

        /// <summary>
        /// The one image of the contact list marks a log with unread messages; -1 shows none.
        /// </summary>
        public int IconIndex
        {
            get { return Log.Exists(m => !m.Read) ? 0 : -1; }
        }

        public bool IsSame(Contact contact)
        {
            return contact != null && Number == contact.Number && Server == contact.Server;
        }

        public bool IsGroupChat()
        {
            return "g.us".Equals(Server);
        }

        public int CompareTo(Contact other)
        {
            return string.Compare(DisplayName, other.DisplayName, StringComparison.CurrentCultureIgnoreCase);
        }

        private string GetLogPath(Account account)
        {
            return Path.Combine(AppData.GetDirectory("logs", account.GetFullNumber()), Number + ".xml");
        }

        public void LoadLog(Account account)
        {
            string path = GetLogPath(account);
            if (!File.Exists(path))
                return;

            using (FileStream stream = File.OpenRead(path))
                Log = LogSerializer.Deserialize(stream) as List<WAMessage>;
        }

        public void SaveLog(Account account)
        {
            using (FileStream stream = File.Create(GetLogPath(account)))
                LogSerializer.Serialize(stream, Log);
        }
    }
}
