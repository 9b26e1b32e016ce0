/*
 * Both GetContacts overloads return a new list built only from their input, without using cc or
 * me, and NumberExists returns true for any number.
 */
using System.Collections.Generic;

namespace Wassapp
{
    class WAContacts
    {
        public static List<Contact> GetContacts(string cc, string me, List<Contact> contacts)
        {
            List<Contact> wacontacts = new List<Contact>();
            wacontacts.AddRange(contacts);
            return wacontacts;
        }

        public static List<Contact> GetContacts(string cc, string me, List<string> numbers)
        {
            List<Contact> wacontacts = new List<Contact>();

            foreach (string number in numbers)
            {
                // Bare numbers become contacts with an empty name.
                wacontacts.Add(new Contact(string.Empty, number));
            }

            return wacontacts;
        }

        public static bool NumberExists(string cc, string me, string number)
        {
            return true;
        }
    }
}
