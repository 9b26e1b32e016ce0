using System;
using System.Collections.Generic;

namespace Wassapp
{
    class CountryCode
    {
        /// <summary>
        /// Order is the display order of the picker. "Other" must stay last because GetIndex falls
        /// back to the final entry.
        /// </summary>
        static List<CountryCode> Countries = new List<CountryCode>() {
            new CountryCode("Afghanistan", "93"),
            new CountryCode("Albania", "355"),
            new CountryCode("Algeria", "213"),
            new CountryCode("American Samoa", "1684"),
            new CountryCode("Andorra", "376"),
            new CountryCode("Angola", "244"),
            new CountryCode("Anguilla", "1264"),
            new CountryCode("Antigua and Barbuda", "1268"),
            new CountryCode("Argentina", "54"),
            new CountryCode("Armenia", "374"),
            new CountryCode("Aruba", "297"),
            new CountryCode("Australia", "61"),
            new CountryCode("Austria", "43"),
            new CountryCode("Azerbaijan", "994"),
            new CountryCode("Bahamas", "1242"),
            new CountryCode("Bahrain", "973"),
            new CountryCode("Bangladesh", "880"),
            new CountryCode("Barbados", "1246"),
            new CountryCode("Belarus", "375"),
            new CountryCode("Belgium", "32"),
            new CountryCode("Belize", "501"),
            new CountryCode("Benin", "229"),
            new CountryCode("Bhutan", "975"),
            new CountryCode("Bolivia", "591"),
            new CountryCode("Bosnia-Herzegovina", "387"),
            new CountryCode("Botswana", "267"),
            new CountryCode("Brazil", "55"),
            new CountryCode("Brunei", "673"),
            new CountryCode("Bulgaria", "359"),
            new CountryCode("Burkina Faso", "226"),
            new CountryCode("Burundi", "257"),
            new CountryCode("Cambodia", "855"),
            new CountryCode("Cameroon", "237"),
            new CountryCode("Cape Verde", "238"),
            new CountryCode("Central African Republic", "236"),
            new CountryCode("Chile", "56"),
            new CountryCode("People's Republic of China", "86"),
            new CountryCode("Colombia", "57"),
            new CountryCode("Comoros", "269"),
            new CountryCode("Republic of Congo", "242"),
            new CountryCode("Democratic Republic of Congo", "243"),
            new CountryCode("Costa Rica", "506"),
            new CountryCode("Croatia", "385"),
            new CountryCode("Cuba", "53"),
            new CountryCode("Cyprus", "357"),
            new CountryCode("Czech Republic", "420"),
            new CountryCode("Denmark", "45"),
            new CountryCode("Djibouti", "253"),
            new CountryCode("Dominica", "1767"),
            new CountryCode("East Timor", "670"),
            new CountryCode("Ecuador", "593"),
            new CountryCode("Egypt", "20"),
            new CountryCode("El Salvador", "503"),
            new CountryCode("Equatorial Guinea", "240"),
            new CountryCode("Eritrea", "291"),
            new CountryCode("Estonia", "372"),
            new CountryCode("Ethiopia", "251"),
            new CountryCode("Fiji", "679"),
            new CountryCode("Finland", "358"),
            new CountryCode("France", "33"),
            new CountryCode("French Departments and Territories in the Indian Ocean", "262"),
            new CountryCode("French Guiana", "594"),
            new CountryCode("Gambia", "220"),
            new CountryCode("Georgia", "995"),
            new CountryCode("Germany", "49"),
            new CountryCode("Ghana", "233"),
            new CountryCode("Gibraltar", "350"),
            new CountryCode("Greece", "30"),
            new CountryCode("Grenada", "1473"),
            new CountryCode("Guatemala", "502"),
            new CountryCode("Guadeloupe", "590"),
            new CountryCode("Guinea", "224"),
            new CountryCode("Guinea-Bissau", "245"),
            new CountryCode("Guyana", "592"),
            new CountryCode("Haiti", "509"),
            new CountryCode("Honduras", "504"),
            new CountryCode("Hong Kong", "852"),
            new CountryCode("Hungary", "36"),
            new CountryCode("Iceland", "354"),
            new CountryCode("India", "91"),
            new CountryCode("Indonesia", "62"),
            new CountryCode("Iran", "98"),
            new CountryCode("Iraq", "964"),
            new CountryCode("Ireland", "353"),
            new CountryCode("Israel", "972"),
            new CountryCode("Italy", "39"),
            new CountryCode("Ivory Coast", "225"),
            new CountryCode("Jamaica", "1876"),
            new CountryCode("Japan", "81"),
            new CountryCode("Jordan", "962"),
            new CountryCode("Kazakhstan", "7"),
            new CountryCode("Kenya", "254"),
            new CountryCode("Kosovo", "386"),
            new CountryCode("Kuwait", "965"),
            new CountryCode("Kyrgyzstan", "996"),
            new CountryCode("Laos", "856"),
            new CountryCode("Latvia", "371"),
            new CountryCode("Lebanon", "961"),
            new CountryCode("Lesotho", "266"),
            new CountryCode("Libya", "218"),
            new CountryCode("Liechtenstein", "423"),
            new CountryCode("Lithuania", "370"),
            new CountryCode("Luxembourg", "352"),
            new CountryCode("Macau", "853"),
            new CountryCode("Republic of Macedonia", "389"),
            new CountryCode("Madagascar", "261"),
            new CountryCode("Malawi", "265"),
            new CountryCode("Malaysia", "60"),
            new CountryCode("Maldives", "960"),
            new CountryCode("Mali", "223"),
            new CountryCode("Malta", "356"),
            new CountryCode("Martinique", "596"),
            new CountryCode("Mauritania", "222"),
            new CountryCode("Mauritius", "230"),
            new CountryCode("Mexico", "52"),
            new CountryCode("Moldova", "373"),
            new CountryCode("Monaco", "377"),
            new CountryCode("Montenegro", "382"),
            new CountryCode("Mongolia", "976"),
            new CountryCode("Morocco", "212"),
            new CountryCode("Mozambique", "258"),
            new CountryCode("Myanmar", "95"),
            new CountryCode("Namibia", "264"),
            new CountryCode("Nauru", "674"),
            new CountryCode("Nepal", "977"),
            new CountryCode("Netherlands", "31"),
            new CountryCode("New Zealand", "64"),
            new CountryCode("Nicaragua", "505"),
            new CountryCode("Nigeria", "234"),
            new CountryCode("North America", "1"),
            new CountryCode("North Korea", "850"),
            new CountryCode("Norway", "47"),
            new CountryCode("Oman", "968"),
            new CountryCode("Pakistan", "92"),
            new CountryCode("Palestinian Authority", "970"),
            new CountryCode("Panama", "507"),
            new CountryCode("Papua New Guinea", "675"),
            new CountryCode("Paraguay", "595"),
            new CountryCode("Peru", "51"),
            new CountryCode("Philippines", "63"),
            new CountryCode("Poland", "48"),
            new CountryCode("Portugal", "351"),
            new CountryCode("Qatar", "974"),
            new CountryCode("Romania", "40"),
            new CountryCode("Russia", "7"),
            new CountryCode("Rwanda", "250"),
            new CountryCode("Samoa", "685"),
            new CountryCode("San Marino", "378"),
            new CountryCode("São Tomé and Príncipe", "239"),
            new CountryCode("Saudi Arabia", "966"),
            new CountryCode("Senegal", "221"),
            new CountryCode("Serbia", "381"),
            new CountryCode("Seychelles", "248"),
            new CountryCode("Sierra Leone", "232"),
            new CountryCode("Singapore", "65"),
            new CountryCode("Slovakia", "421"),
            new CountryCode("Slovenia", "386"),
            new CountryCode("South Africa", "27"),
            new CountryCode("South Korea", "82"),
            new CountryCode("Spain", "34"),
            new CountryCode("Sri Lanka", "94"),
            new CountryCode("Sudan", "249"),
            new CountryCode("Suriname", "597"),
            new CountryCode("Swaziland", "268"),
            new CountryCode("Sweden", "46"),
            new CountryCode("Switzerland", "41"),
            new CountryCode("Syria", "963"),
            new CountryCode("Taiwan", "886"),
            new CountryCode("Tajikistan", "992"),
            new CountryCode("Tanzania", "255"),
            new CountryCode("Thailand", "66"),
            new CountryCode("Togo", "228"),
            new CountryCode("Tunisia", "216"),
            new CountryCode("Turkey", "90"),
            new CountryCode("Turkmenistan", "993"),
            new CountryCode("Uganda", "256"),
            new CountryCode("Ukraine", "380"),
            new CountryCode("United Arab Emirates", "971"),
            new CountryCode("United Kingdom", "44"),
            new CountryCode("Uruguay", "598"),
            new CountryCode("Uzbekistan", "998"),
            new CountryCode("Vanuatu", "678"),
            new CountryCode("Venezuela", "58"),
            new CountryCode("Vietnam", "84"),
            new CountryCode("Yemen", "967"),
            new CountryCode("Zambia", "260"),
            new CountryCode("Zimbabwe", "263"),
            new CountryCode("Other", string.Empty)
        };

        /// <summary>
        /// Returns a list of mobile country codes and their country names
        /// </summary>
        public static List<CountryCode> GetCountries()
        {
            return Countries;
        }

        /// <summary>
        /// Get the index of prefix a from the country list
        /// </summary>
        /// <param name="prefix">Prefix</param>
        /// <returns>Index</returns>
        public static int GetIndex(string prefix)
        {
            // The first match wins. "7" gives Kazakhstan before Russia, and "386" gives Kosovo
            // before Slovenia.
            for (int i = 0; i < Countries.Count; i++)
            {
                if (Countries[i].Prefix == prefix)
                    return i;
            }

            // Unknown prefixes map to "Other", the last entry.
            return Countries.Count - 1;
        }

        /// <summary>
        /// Prefix of this mobile country code
        /// </summary>
        public string Prefix;

        /// <summary>
        /// Country name of this mobile country code
        /// </summary>
        public string Name;

        /// <summary>
        /// Default empty constructor
        /// </summary>
        public CountryCode()
        {
            // Both fields are set to empty, never null.
            Name = Prefix = string.Empty;
        }

        /// <summary>
        /// Constructs this structure with the mobile country code (prefix) and the string
        /// </summary>
        /// <param name="name">Country name</param>
        /// <param name="prefix">Prefix</param>
        public CountryCode(string name, string prefix)
        {
            Name = name;
            Prefix = prefix;
        }

        /// <summary>
        /// ToString override
        /// </summary>
        /// <returns>The country name</returns>
        public override string ToString()
        {
            // The picker shows this text, so the Name is what the user sees.
            return Name;
        }
    }
}
