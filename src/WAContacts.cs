using System.Collections.Generic;

namespace Wassapp
{
    /// <summary>
    /// No server lookup happens here. Every number counts as registered, and lists come back copied
    /// or wrapped with empty names.
    /// </summary>
    class WAContacts
    {
        public static List<WAContact> GetContacts(string cc, string me, List<WAContact> contacts)
        {
            List<WAContact> wacontacts = new List<WAContact>();
            wacontacts.AddRange(contacts);
            return wacontacts;
        }

        public static List<WAContact> GetContacts(string cc, string me, List<string> numbers)
        {
            List<WAContact> wacontacts = new List<WAContact>();

            foreach (string number in numbers)
            {
                wacontacts.Add(new WAContact(string.Empty, number));
            }

            return wacontacts;
        }

        public static bool NumberExists(string cc, string me, string number)
        {
            return true;
        }
    }
}
