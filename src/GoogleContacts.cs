/*
 * Fetches the signed-in account's Google contacts and flattens them into one Contact per phone
 * number, with numbers normalized through Utilities.ConvertNumber using the shared Prefix. Any
 * failure, including bad credentials, returns null instead of an empty list.
 */
using System.Collections.Generic;

using Google.Contacts;
using Google.GData.Client;

namespace Wassapp
{
    public class GoogleContacts
    {
        /// <summary>
        /// Static and read on every call, so it must be set before GetContacts.
        /// </summary>
        public static string Prefix = string.Empty;

        public static List<Contact> GetContacts(string account, string password)
        {
            List<Contact> contacts = new List<Contact>();

            try
            {
                RequestSettings rsettings = new RequestSettings("Ralnovia-Wassapp", account, password);
                // AutoPaging makes the feed return entries from all pages, not just the first.
                rsettings.AutoPaging = true;
                ContactsRequest cr = new ContactsRequest(rsettings);

                Google.GData.Client.Feed<Google.Contacts.Contact> feed = cr.GetContacts();

                foreach (Google.Contacts.Contact entry in feed.Entries)
                {
                    foreach (Google.GData.Extensions.PhoneNumber number in entry.Phonenumbers)
                    {
                        string cn = Utilities.ConvertNumber(number.Value, Prefix);

                        // Name falls back from full name to the first organization name, then to
                        // the converted number; a contact with two numbers yields two entries with
                        // the same name.
                        string name = cn;
                        if (entry.Name != null && entry.Name.FullName != null)
                            name = entry.Name.FullName;
                        else if (entry.Organizations.Count > 0)
                            name = entry.Organizations[0].Name;

                        contacts.Add(new Contact(name, cn));
                    }
                }
            }
            catch
            {
                return null;
            }

            return contacts;
        }
    }
}
