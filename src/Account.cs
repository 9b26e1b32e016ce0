namespace Wassapp
{
    /// <summary>
    /// Plain holder for one sign-in identity.
    /// </summary>
    public class Account
    {
        public string Prefix;
        public string Number;
        public string Password;
        public string Platform;
        public bool AutoLogin;

        public string GetFullNumber()
        {
            // Number is appended straight after Prefix with no separator or normalisation.
            return Prefix + Number;
        }
    }
}
