/*
 * Keeps one encrypted XML file of contact lists, one entry per account, and reads or replaces a
 * single account's list in it. SaveContacts decrypts and deserializes the whole AddressBook, swaps
 * in the account's list through SetContacts, truncates the file and writes everything back
 * encrypted. LoadContacts decrypts the same file and picks the account's list out with
 * GetContacts. Both paths share the static file path and serializer, and the file must be readable
 * with the decryptor matching the encryptor that wrote it.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Wassapp
{
    public class AddressBook
        : List<ContactList>
    {
        /// <summary>
        /// Linear search by exact, case-sensitive Account match: returns the first match, or null
        /// when none matches; account itself must not be null.
        /// </summary>
        public ContactList GetContacts(string account)
        {
            foreach (ContactList list in this)
            {
                if (account.Equals(list.Account))
                    return list;
            }

            return null;
        }

        /// <summary>
        /// Only the Contacts of the first list with the same Account are replaced, keeping that
        /// object in place; with no match the list is appended.
        /// </summary>
        public void SetContacts(ContactList list)
        {
            for (int i = 0; i < Count; i++)
            {
                ContactList l = this[i];
                if (list.Account.Equals(l.Account))
                {
                    this[i].Contacts = list.Contacts;
                    return;
                }
            }

            Add(list);
        }
    }

    public class ContactList
    {
        private static string Filename = AppData.GetPath("contacts.xml");

        private static XmlSerializer Serializer = new XmlSerializer(
            typeof(AddressBook),
            new Type[] { typeof(ContactList), typeof(Contact) });

        public string Account;
        public List<Contact> Contacts = new List<Contact>();

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild lists from the
        /// file.
        /// </summary>
        public ContactList()
        {
            Account = string.Empty;
        }

        public ContactList(string account)
        {
            Account = account;
        }

        public ContactList(string account, IEnumerable<Contact> list)
        {
            Account = account;
            Contacts.AddRange(list);
        }

        public static void SaveContacts(string account, IEnumerable<Contact> contacts)
        {
            // OpenOrCreate means a missing file gives an empty stream, deserializing it throws,
            // and the catch starts a fresh AddressBook.
            FileStream fileStream = File.Open(Filename, FileMode.OpenOrCreate);

            AddressBook list;
            try
            {
                CryptoStream input = new CryptoStream(fileStream, Crypto.GetDecryptor(), CryptoStreamMode.Read);
                list = Serializer.Deserialize(input) as AddressBook;
            }
            catch
            {
                list = new AddressBook();
            }

            if (list == null)
                list = new AddressBook();

            // Truncating after the read keeps no leftover bytes from a longer earlier file behind
            // the new data.
            fileStream.SetLength(0);
            fileStream.Flush();

            CryptoStream stream = new CryptoStream(fileStream, Crypto.GetEncryptor(), CryptoStreamMode.Write);

            list.SetContacts(new ContactList(account, contacts));
            Serializer.Serialize(stream, list);
            // Closing the CryptoStream writes the final block and closes fileStream with it.
            stream.Close();
        }

        public static ContactList LoadContacts(string account)
        {
            if (!File.Exists(Filename))
                return null;

            FileStream fileStream = File.Open(Filename, FileMode.Open);
            CryptoStream stream = new CryptoStream(fileStream, Crypto.GetDecryptor(), CryptoStreamMode.Read);

            AddressBook list;
            try
            {
                list = Serializer.Deserialize(stream) as AddressBook;
            }
            catch
            {
                // A corrupt or unreadable file is treated the same as having no saved contacts.
                fileStream.Close();
                return null;
            }

            stream.Close();
            // Null is also returned when the file is valid but holds no list for this account.
            return list.GetContacts(account);
        }
    }
}
