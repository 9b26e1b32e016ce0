namespace Wassapp.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Runtime.CompilerServices.CompilerGenerated]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Wassapp.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap attach { get { return (Bitmap)ResourceManager.GetObject("attach", Culture); } }
        internal static string ChangeName { get { return ResourceManager.GetString("ChangeName", Culture); } }
        internal static string ChangeNameMessage { get { return ResourceManager.GetString("ChangeNameMessage", Culture); } }
        internal static string ChatWindow { get { return ResourceManager.GetString("ChatWindow", Culture); } }
        internal static string ChatWith { get { return ResourceManager.GetString("ChatWith", Culture); } }
        internal static string DeleteAllLogs { get { return ResourceManager.GetString("DeleteAllLogs", Culture); } }
        internal static string DeleteCurrentLog { get { return ResourceManager.GetString("DeleteCurrentLog", Culture); } }
        internal static string DeleteLog { get { return ResourceManager.GetString("DeleteLog", Culture); } }
        internal static string DeleteLogs { get { return ResourceManager.GetString("DeleteLogs", Culture); } }
        internal static Bitmap emoticon { get { return (Bitmap)ResourceManager.GetObject("emoticon", Culture); } }
        internal static string Error { get { return ResourceManager.GetString("Error", Culture); } }
        internal static string ErrorSelected { get { return ResourceManager.GetString("ErrorSelected", Culture); } }
        internal static string Exit { get { return ResourceManager.GetString("Exit", Culture); } }
        internal static string ExitMessage { get { return ResourceManager.GetString("ExitMessage", Culture); } }
        internal static string GroupChat { get { return ResourceManager.GetString("GroupChat", Culture); } }
        internal static Bitmap icon_logo { get { return (Bitmap)ResourceManager.GetObject("icon_logo", Culture); } }
        internal static string IdentificationNotEmpty { get { return ResourceManager.GetString("IdentificationNotEmpty", Culture); } }
        internal static string IsTyping { get { return ResourceManager.GetString("IsTyping", Culture); } }
        internal static string LastSeen { get { return ResourceManager.GetString("LastSeen", Culture); } }
        internal static string LoggedOut { get { return ResourceManager.GetString("LoggedOut", Culture); } }
        internal static string LoggedOutMessage { get { return ResourceManager.GetString("LoggedOutMessage", Culture); } }
        internal static string LoginFailed { get { return ResourceManager.GetString("LoginFailed", Culture); } }
        internal static Bitmap logo { get { return (Bitmap)ResourceManager.GetObject("logo", Culture); } }
        internal static string Me { get { return ResourceManager.GetString("Me", Culture); } }
        internal static string MessageFrom { get { return ResourceManager.GetString("MessageFrom", Culture); } }
        internal static string Never { get { return ResourceManager.GetString("Never", Culture); } }
        internal static string NoStatus { get { return ResourceManager.GetString("NoStatus", Culture); } }
        internal static string NumberOnlyDigits { get { return ResourceManager.GetString("NumberOnlyDigits", Culture); } }
        internal static string NumberPasswordWrong { get { return ResourceManager.GetString("NumberPasswordWrong", Culture); } }
        internal static string RegisterError { get { return ResourceManager.GetString("RegisterError", Culture); } }
        internal static string RemoveContact { get { return ResourceManager.GetString("RemoveContact", Culture); } }
        internal static string SureRemoveContact { get { return ResourceManager.GetString("SureRemoveContact", Culture); } }
        internal static string UntitledChat { get { return ResourceManager.GetString("UntitledChat", Culture); } }
        internal static string WAVersionRequired { get { return ResourceManager.GetString("WAVersionRequired", Culture); } }
    }
}
