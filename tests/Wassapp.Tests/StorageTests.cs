/*
 * Checks the per-account storage of contact lists and message logs, and the ordering kept by
 * SortList. Lists are saved and loaded by account number through ContactList. Logs are saved and
 * loaded through Contact, for the Account passed in. The sorting test counts ListChanged events to
 * show that renaming alone does not reorder the list.
 */
using System.Linq;
using Xunit;

namespace Wassapp.Tests
{
    public class StorageTests
    {
        [Fact]
        public void ContactListsOfTwoAccountsAreKeptApart()
        {
            // The first account is saved twice, and the second save must replace the first rather
            // than add to it, while the other account's list stays separate.
            ContactList.SaveContacts("3460001", new[] { new Contact("Ann", "3460101") });
            // The third argument g.us makes Cid a group chat, as checked below.
            ContactList.SaveContacts("3460002", new[] { new Contact("Bob", "3460202"), new Contact("Cid", "3460303", "g.us") });
            ContactList.SaveContacts("3460001", new[] { new Contact("Ann", "3460101"), new Contact("Dan", "3460404") });

            Assert.Equal(new[] { "Ann", "Dan" }, ContactList.LoadContacts("3460001").Contacts.Select(c => c.Name));
            ContactList second = ContactList.LoadContacts("3460002");
            Assert.Equal(new[] { "3460202", "3460303" }, second.Contacts.Select(c => c.Number));
            Assert.True(second.Contacts[1].IsGroupChat());
            // An account with nothing saved gives null rather than an empty list.
            Assert.Null(ContactList.LoadContacts("3460003"));
        }

        [Fact]
        public void AContactsLogIsKeptPerAccount()
        {
            var me = new Account() { Prefix = "34", Number = "600000001" };
            var contact = new Contact("Ann", "34600000002");
            contact.Log.Add(new WAMessage() { Body = "first", Timestamp = "1400000000", Read = true });
            contact.Log.Add(new WAMessage() { Body = "second", Timestamp = "1400000001" });
            // IconIndex is expected to be 0 for this log both before saving and after loading, and
            // -1 when nothing was loaded.
            Assert.Equal(0, contact.IconIndex);
            contact.SaveLog(me);

            var loaded = new Contact("Ann", "34600000002");
            loaded.LoadLog(me);
            Assert.Equal(new[] { "first", "second" }, loaded.Log.Select(m => m.Body));
            Assert.Equal(0, loaded.IconIndex);

            // The same contact under a different account finds no log.
            var other = new Contact("Ann", "34600000002");
            other.LoadLog(new Account() { Prefix = "34", Number = "600000003" });
            Assert.Empty(other.Log);
            Assert.Equal(-1, other.IconIndex);
        }

        [Fact]
        public void TheContactListStaysSortedByNameAfterAddAndRename()
        {
            var list = new SortList<Contact>();
            int changes = 0;
            list.ListChanged += (s, e) => changes++;
            list.Add(new Contact("Otto", "1"));
            list.Add(new Contact("anna", "2"));
            list.Add(new Contact("", "3"));
            list.Add(new Contact("Bea", "4"));
            // An empty name falls back to the number for DisplayName, and the order ignores case:
            // "3" comes before letters and "anna" before "Bea".
            Assert.Equal(new[] { "3", "anna", "Bea", "Otto" }, list.Select(c => c.DisplayName));

            // Renaming fires no ListChanged and moves nothing by itself; Sort must be called to
            // reorder, and the count of five (four adds and one sort) shows this.
            list[3].Name = "Al";
            list.Sort();
            Assert.Equal(new[] { "3", "Al", "anna", "Bea" }, list.Select(c => c.DisplayName));
            Assert.Equal(5, changes);
        }
    }
}
