using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Wassapp.Tests
{
    /// <summary>
    /// Starts the stand-in server of stubs/ on the ports of this assembly's config, with a fresh
    /// data folder, for the tests of the "Server" collection, and stops it afterwards.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public static string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);

        private Process Server;
        private List<string> Lines = new List<string>();
        private int Accounts;

        public ServerFixture()
        {
            string config = ApplySettings();
            string data = Path.Combine(Path.GetTempPath(), "wassapp-server-" + Guid.NewGuid().ToString("N"));
            var info = new ProcessStartInfo("python3", string.Format("\"{0}\" \"{1}\" \"{2}\"",
                Path.Combine(Root, "stubs", "server.py"), config, data));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Server = Process.Start(info);
            Server.OutputDataReceived += (s, e) => { lock (Lines) if (e.Data != null) Lines.Add(e.Data); };
            Server.BeginOutputReadLine();
            WaitForLine("^listening");
        }

        /// <summary>
        /// Mono reads the settings from the runner's config, not this assembly's; they are set
        /// from it here.
        /// </summary>
        public static string ApplySettings()
        {
            string config = typeof(ServerFixture).Assembly.Location + ".config";
            foreach (XElement setting in XDocument.Load(config).Descendants("setting"))
            {
                string name = setting.Attribute("name").Value;
                Properties.Settings.Default[name] = Convert.ChangeType(setting.Value.Trim(), Properties.Settings.Default[name].GetType());
            }
            return config;
        }

        public void Dispose()
        {
            SocketManager.GetInstance().Close();
            Server.Kill();
        }

        public string WaitForLine(string pattern)
        {
            for (int i = 0; i < 100; i++)
            {
                lock (Lines)
                {
                    foreach (string line in Lines)
                    {
                        Match m = Regex.Match(line, pattern);
                        if (m.Success)
                            return m.Groups[m.Groups.Count - 1].Value;
                    }
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("server never printed " + pattern);
        }

        /// <summary>
        /// A new account registered as a user does it: request a code, type the one the server
        /// printed. Returns the account with the password registration gave.
        /// </summary>
        public Account Register(string identification = "356938035643809")
        {
            string number = "60011" + Interlocked.Increment(ref Accounts).ToString("0000");
            string id = WAPassword.Generate(identification);
            Assert.Equal("sent", WARegister.RequestCode("34", number, id).GetKey("status"));
            string code = WaitForLine("code for 34" + number + " by sms: (.*)$");
            WARegResult result = WARegister.Register("34", number, code, id);
            Assert.Equal("ok", result.GetKey("status"));
            return new Account() { Prefix = "34", Number = number, Password = result.GetKey("pw") };
        }

        /// <summary>
        /// Logs this process in, as FormLogin does for the platform New.
        /// </summary>
        public static Account Login(Account account)
        {
            Wassapi.GetInstance().Connect();
            return new WALogin().Login(account.Prefix, account.Number, Convert.FromBase64String(account.Password));
        }

        public static T Take<T>(BlockingCollection<EventArgs> events) where T : EventArgs
        {
            EventArgs e;
            Assert.True(events.TryTake(out e, 10000), "no event within 10 s");
            return Assert.IsType<T>(e);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>
        /// Runs the window messages until done() holds, for at most 10 s.
        /// </summary>
        public static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Runs action and answers the message box it shows, then or while the window messages
        /// run; returns the box's text.
        /// </summary>
        public static string AnswerMessageBox(DialogResult answer, Action action)
        {
            string text = null;
            var timer = new System.Windows.Forms.Timer() { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms)
                {
                    if (box.GetType().Name != "MessageBoxForm")
                        continue;
                    timer.Stop();
                    text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.DialogResult = answer;
                    return;
                }
            };
            timer.Start();
            action();
            Pump(() => text != null);
            timer.Dispose();
            return text;
        }

        private static string FindRoot(string dir)
        {
            while (!File.Exists(Path.Combine(dir, "stubs", "server.py")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>
    /// A second account in an AppDomain of its own, so that it has its own connection and keys:
    /// the other side of a chat.
    /// </summary>
    public class Peer : MarshalByRefObject
    {
        private ListenThread Listener = new ListenThread();
        private BlockingCollection<string> Messages = new BlockingCollection<string>();

        public static Peer Create()
        {
            AppDomain domain = AppDomain.CreateDomain("peer" + Guid.NewGuid(), null, AppDomain.CurrentDomain.SetupInformation);
            return (Peer)domain.CreateInstanceAndUnwrap(typeof(Peer).Assembly.FullName, typeof(Peer).FullName);
        }

        public bool Login(string prefix, string number, string password)
        {
            ServerFixture.ApplySettings();
            if (ServerFixture.Login(new Account() { Prefix = prefix, Number = number, Password = password }) == null)
                return false;

            Listener.MessageReceived += (s, e) => Messages.Add(((WAMessage)e).Body);
            Listener.Start();
            return true;
        }

        public void SendMessage(string number, string text)
        {
            Wassapi.GetInstance().SendMessage(number, "s.whatsapp.net", text);
        }

        public void SendTyping(string number, bool typing)
        {
            Wassapi.GetInstance().SendTyping(number, typing);
        }

        public string TakeMessage()
        {
            string body;
            return Messages.TryTake(out body, 10000) ? body : null;
        }

        public void Stop()
        {
            Listener.Stop();
        }
    }
}
