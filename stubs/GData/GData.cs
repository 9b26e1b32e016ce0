// Stands in for the Google GData contacts library: the sign-in and the contacts feed answer from
// google-contacts.xml beside this assembly instead of from the Google service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Xml.Linq;

namespace Google.GData.Client
{
    public class RequestSettings
    {
        internal readonly string User;
        internal readonly string Password;

        public bool AutoPaging { get; set; }

        /// <summary>
        /// The application name is dropped here; the library sends it with each request to the
        /// service.
        /// </summary>
        public RequestSettings(string application, string user, string password)
        {
            User = user;
            Password = password;
        }
    }

    public class Feed<T>
    {
        /// <summary>
        /// Entries is a list filled before the feed is returned, where the library's Entries
        /// fetches further pages while it is enumerated if AutoPaging is on.
        /// </summary>
        public IEnumerable<T> Entries { get; private set; }

        internal Feed(IEnumerable<T> entries)
        {
            Entries = entries;
        }
    }
}

namespace Google.GData.Extensions
{
    public class Name
    {
        public string FullName { get; set; }
    }

    public class Organization
    {
        public string Name { get; set; }
    }

    public class PhoneNumber
    {
        public string Value { get; set; }
    }
}

namespace Google.Contacts
{
    using Google.GData.Client;
    using Google.GData.Extensions;

    public class Contact
    {
        public Name Name { get; private set; }
        public List<Organization> Organizations { get; private set; }
        public List<PhoneNumber> Phonenumbers { get; private set; }

        internal Contact(XElement element)
        {
            // An entry without a name element has no Name at all, as in the service's feed.
            Name = element.Attribute("name") != null ? new Name { FullName = (string)element.Attribute("name") } : null;
            Organizations = element.Attributes("organization").Select(a => new Organization { Name = a.Value }).ToList();
            Phonenumbers = element.Elements("phone").Select(p => new PhoneNumber { Value = p.Value }).ToList();
        }
    }

    public class ContactsRequest
    {
        // One page of the feed; the rest comes only with AutoPaging.
        const int PageSize = 25;

        readonly RequestSettings settings;

        public ContactsRequest(RequestSettings settings)
        {
            this.settings = settings;
        }

        public Feed<Contact> GetContacts()
        {
            string dir = Path.GetDirectoryName(typeof(ContactsRequest).Assembly.Location);
            XElement account = XDocument.Load(Path.Combine(dir, "google-contacts.xml")).Root.Elements("account")
                .FirstOrDefault(a => string.Equals((string)a.Attribute("user"), settings.User, StringComparison.OrdinalIgnoreCase));

            if (account == null || string.IsNullOrEmpty(settings.Password) || settings.Password != (string)account.Attribute("password"))
                throw new AuthenticationException("Sign-in refused for " + settings.User);

            var entries = account.Elements("contact").Select(c => new Contact(c)).ToList();
            return new Feed<Contact>(settings.AutoPaging ? entries : entries.Take(PageSize).ToList());
        }
    }
}
