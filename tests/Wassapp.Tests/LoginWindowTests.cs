/*
 * Drives the login form through its private controls and handlers, reached by name with
 * ServerFixture.Field and ServerFixture.Call, mostly without showing the window. The tests check
 * four things. Choosing a country fills the prefix box. The help label opens a password window. A
 * saved login round-trips through account.xml without the number appearing in clear text. A login
 * against a closed port reports a wrong number or password and enables the button again.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace Wassapp.Tests
{
    public class LoginWindowTests
    {
        [Fact]
        public void ThePrefixFollowsTheCountryAndIsTypedInForOther()
        {
            var form = new FormLogin();
            var countries = ServerFixture.Field<ComboBox>(form, "comboCountry");
            var prefix = ServerFixture.Field<TextBox>(form, "textPrefix");
            Assert.Equal(CountryCode.GetCountries().Count, countries.Items.Count);
            // A new form starts on the first country in the list, whose prefix is expected to be
            // 93.
            Assert.Equal("93", prefix.Text);

            countries.SelectedIndex = CountryCode.GetIndex("34");
            Assert.Equal("34", prefix.Text);
            Assert.True(prefix.ReadOnly);

            // An unknown prefix is expected to map to the Other entry, which clears the prefix and
            // makes it editable so a code not in the list can be typed.
            countries.SelectedIndex = CountryCode.GetIndex("no such prefix");
            Assert.Equal("Other", countries.Text);
            Assert.Equal("", prefix.Text);
            Assert.False(prefix.ReadOnly);
            form.Dispose();
        }

        [Fact]
        public void WhatIsThisOpensThePasswordHelp()
        {
            var form = new FormLogin();
            ServerFixture.Call(form, "labelWhat_Click", null, System.EventArgs.Empty);
            Form help = Application.OpenForms.OfType<FormPassword>().Single();
            Assert.True(help.Visible);
            help.Close();
            form.Dispose();
        }

        [Fact]
        public void TheSavedLoginIsEncryptedAndFillsTheNextLoginWindow()
        {
            var form = new FormLogin();
            // The country is set through the combo box, so the prefix box is filled by the same
            // handler the first test checks.
            ServerFixture.Field<ComboBox>(form, "comboCountry").SelectedIndex = CountryCode.GetIndex("34");
            ServerFixture.Field<TextBox>(form, "textNumber").Text = "600111222";
            ServerFixture.Field<MaskedTextBox>(form, "textPassword").Text = "c2VjcmV0";
            ServerFixture.Field<RadioButton>(form, "radioNew").Checked = true;
            ServerFixture.Call(form, "SaveLogin");
            form.Dispose();

            // The file is read as raw text: the number must not appear in it, which is how the
            // test checks that the saved login is not stored in the clear.
            Assert.DoesNotContain("600111222", File.ReadAllText(AppData.GetPath("account.xml")));

            // A fresh form loads account.xml when it is built, and every field, including the
            // checked save box, must come back.
            form = new FormLogin();
            Assert.Equal("34", ServerFixture.Field<TextBox>(form, "textPrefix").Text);
            Assert.Equal("600111222", ServerFixture.Field<TextBox>(form, "textNumber").Text);
            Assert.Equal("c2VjcmV0", ServerFixture.Field<MaskedTextBox>(form, "textPassword").Text);
            Assert.True(ServerFixture.Field<RadioButton>(form, "radioNew").Checked);
            Assert.True(ServerFixture.Field<DevExpress.XtraEditors.CheckEdit>(form, "checkSave").Checked);
            form.Dispose();
            // Deleting the file keeps later runs and other tests from starting with a saved login.
            File.Delete(AppData.GetPath("account.xml"));
        }

        [Fact]
        public void ALoginThatCannotConnectFailsAndGivesTheFormBack()
        {
            // Binding to port 0 lets the system pick a free port, and stopping the listener right
            // away leaves a port that refuses connections.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closed = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The old ChatPort is kept as an object so the finally block can put it back whatever
            // its type.
            object port = Properties.Settings.Default["ChatPort"];
            Properties.Settings.Default["ChatPort"] = closed;

            var form = new FormLogin();
            form.Show();
            ServerFixture.Field<TextBox>(form, "textNumber").Text = "600111222";
            ServerFixture.Field<MaskedTextBox>(form, "textPassword").Text = "c2VjcmV0";
            ServerFixture.Field<RadioButton>(form, "radioNew").Checked = true;
            try
            {
                // AnswerMessageBox closes the box the click raises with OK and returns its text; a
                // failed connection is expected to show the same message as a wrong number or
                // password.
                Assert.Equal(Properties.Resources.NumberPasswordWrong, ServerFixture.AnswerMessageBox(DialogResult.OK,
                    () => ServerFixture.Call(form, "buttonLogin_Click", null, System.EventArgs.Empty)));
                // The button must be enabled again after the failure so the user can retry.
                Assert.True(ServerFixture.Field<Button>(form, "buttonLogin").Enabled);
            }
            finally
            {
                Properties.Settings.Default["ChatPort"] = port;
                form.Dispose();
            }
        }
    }
}
