// Stand-in for the browser engine behind System.Windows.Forms.WebBrowser under Mono, which loads
// it when MONO_BROWSER_ENGINE=webkit. It draws nothing and fetches nothing: every navigation gives
// a blank in-memory document (Dom.cs) and raises the load events, so the control's code runs.
using System;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private SynchronizationContext context;
        private Document document;
        private string url;

        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;

        public bool Load(IntPtr handle, int width, int height)
        {
            // Called from the control's constructor, on the UI thread, after Control's own
            // constructor has installed the Windows Forms context.
            context = SynchronizationContext.Current;
            return true;
        }

        public IDocument Document
        {
            get { return document; }
        }

        public INavigation Navigation
        {
            get { return this; }
        }

        public void Go(string url)
        {
            // Raised later, as a real engine does: the designer sets Url before it attaches
            // DocumentCompleted.
            context.Post(delegate
            {
                LoadStarted?.Invoke(this, new LoadStartedEventArgs(url, string.Empty));
                LoadCommited?.Invoke(this, new LoadCommitedEventArgs(url));
                document = new Document(this, url);
                this.url = url;
                LoadFinished?.Invoke(this, new LoadFinishedEventArgs(url));
            }, null);
        }

        /// <summary>
        /// Mono's DocumentText setter rewrites the page without a navigation. Windows raises
        /// DocumentCompleted after it all the same, so this does too.
        /// </summary>
        internal void Rewritten(string url)
        {
            context.Post(delegate
            {
                LoadFinished?.Invoke(this, new LoadFinishedEventArgs(url));
            }, null);
        }

        // Nothing is drawn, so showing, hiding, sizing and focus change nothing.
        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        public void Resize(int width, int height)
        {
        }

        public void FocusOut()
        {
        }

        public void Shutdown()
        {
        }

        // Nor is there ever a click, key, focus, dialog, menu or status to report.
        public event NodeEventHandler KeyDown { add { } remove { } }
        public event NodeEventHandler KeyPress { add { } remove { } }
        public event NodeEventHandler KeyUp { add { } remove { } }
        public event NodeEventHandler MouseClick { add { } remove { } }
        public event NodeEventHandler MouseDoubleClick { add { } remove { } }
        public event NodeEventHandler MouseDown { add { } remove { } }
        public event NodeEventHandler MouseEnter { add { } remove { } }
        public event NodeEventHandler MouseLeave { add { } remove { } }
        public event NodeEventHandler MouseMove { add { } remove { } }
        public event NodeEventHandler MouseUp { add { } remove { } }
        public event EventHandler Focus { add { } remove { } }
        public event CreateNewWindowEventHandler CreateNewWindow { add { } remove { } }
        public event AlertEventHandler Alert { add { } remove { } }
        public event ProgressChangedEventHandler ProgressChanged { add { } remove { } }
        public event StatusChangedEventHandler StatusChanged { add { } remove { } }
        public event SecurityChangedEventHandler SecurityChanged { add { } remove { } }
        public event ContextMenuEventHandler ContextMenuShown { add { } remove { } }
        public event NavigationRequestedEventHandler NavigationRequested { add { } remove { } }

        // Not used by the wrapper on this program's path.
        public bool Initialized => throw new NotSupportedException();
        public IWindow Window => throw new NotSupportedException();
        public bool Offline { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public void FocusIn(FocusOption focus) => throw new NotSupportedException();
        public void Render(byte[] data) => throw new NotSupportedException();
        public void Render(string html) => throw new NotSupportedException();
        public void Render(string html, string uri, string contentType) => throw new NotSupportedException();
        public void ExecuteScript(string script) => throw new NotSupportedException();

        public bool CanGoBack => throw new NotSupportedException();
        public bool CanGoForward => throw new NotSupportedException();
        public int HistoryCount => throw new NotSupportedException();
        public bool Back() => throw new NotSupportedException();
        public bool Forward() => throw new NotSupportedException();
        public void Home() => throw new NotSupportedException();
        // Showing or hiding the control reloads it: the wrapper drops its document until the load
        // finishes. The in-memory document stays as it is and is finished again at once.
        public void Reload()
        {
            if (document != null)
                LoadFinished?.Invoke(this, new LoadFinishedEventArgs(url));
        }

        public void Reload(ReloadOption option) => Reload();
        public void Stop() => throw new NotSupportedException();
        public void Go(int index) => throw new NotSupportedException();
        public void Go(int index, bool relative) => throw new NotSupportedException();
        public void Go(string url, LoadFlags flags) => throw new NotSupportedException();
    }
}
