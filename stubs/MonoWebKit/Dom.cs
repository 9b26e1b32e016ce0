// Stand-in for the page document of the browser engine behind System.Windows.Forms.WebBrowser
// under Mono (see WebBrowser.cs); nothing is drawn. Elements hold child elements and raw HTML
// strings, and their HTML is built by concatenation: nothing is parsed.
using System;
using System.Collections.Generic;
using System.Text;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    internal abstract class Node : INode
    {
        internal Element parent;

        // Null for the html root: the wrapper casts a parent to an element.
        public INode Parent
        {
            get { return parent; }
        }

        // Equals and GetHashCode come from object: a node is equal only to itself.

        // Nothing is drawn, so a node never gets a click, key or focus event.
        public event NodeEventHandler Click { add { } remove { } }
        public event NodeEventHandler DoubleClick { add { } remove { } }
        public event NodeEventHandler KeyDown { add { } remove { } }
        public event NodeEventHandler KeyPress { add { } remove { } }
        public event NodeEventHandler KeyUp { add { } remove { } }
        public event NodeEventHandler MouseDown { add { } remove { } }
        public event NodeEventHandler MouseEnter { add { } remove { } }
        public event NodeEventHandler MouseLeave { add { } remove { } }
        public event NodeEventHandler MouseMove { add { } remove { } }
        public event NodeEventHandler MouseOver { add { } remove { } }
        public event NodeEventHandler MouseUp { add { } remove { } }
        public event NodeEventHandler OnFocus { add { } remove { } }
        public event NodeEventHandler OnBlur { add { } remove { } }

        // Not used by the wrapper on this program's path.
        public INode InsertBefore(INode newChild, INode refChild) => throw new NotSupportedException();
        public INode ReplaceChild(INode newChild, INode oldChild) => throw new NotSupportedException();
        public INode RemoveChild(INode child) => throw new NotSupportedException();
        public INode AppendChild(INode child) => throw new NotSupportedException();
        public void FireEvent(string eventName) => throw new NotSupportedException();
        public void AttachEventHandler(string eventName, EventHandler handler) => throw new NotSupportedException();
        public void DetachEventHandler(string eventName, EventHandler handler) => throw new NotSupportedException();
        public void AttachEventHandler(string eventName, Delegate handler) => throw new NotSupportedException();
        public void DetachEventHandler(string eventName, Delegate handler) => throw new NotSupportedException();
        public IAttributeCollection Attributes => throw new NotSupportedException();
        public INodeList ChildNodes => throw new NotSupportedException();
        public INode FirstChild => throw new NotSupportedException();
        public INode LastChild => throw new NotSupportedException();
        public string LocalName => throw new NotSupportedException();
        public INode Next => throw new NotSupportedException();
        public IDocument Owner => throw new NotSupportedException();
        public INode Previous => throw new NotSupportedException();
        public NodeType Type => throw new NotSupportedException();
        public string Value { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IntPtr AccessibleObject => throw new NotSupportedException();
    }

    internal sealed class Element : Node, IElement
    {
        private readonly Document owner;
        private readonly string tagName;
        // Child elements and raw HTML strings, in document order.
        private readonly List<object> content = new List<object>();

        public Element(Document owner, string tagName)
        {
            this.owner = owner;
            this.tagName = tagName;
        }

        /// <summary>
        /// Moves the child here from wherever it was and returns it: the wrapper re-points its
        /// HtmlElement to the returned element.
        /// </summary>
        public IElement AppendChild(IElement child)
        {
            Element element = (Element)child;
            if (element.parent != null)
                element.parent.content.Remove(element);
            element.parent = this;
            content.Add(element);
            return element;
        }

        /// <summary>
        /// The getter gives the stored strings back exactly as they were set, where an engine would
        /// serialize the nodes it parsed them into.
        /// </summary>
        public string InnerHTML
        {
            get
            {
                StringBuilder html = new StringBuilder();
                foreach (object item in content)
                {
                    Element element = item as Element;
                    html.Append(element != null ? element.OuterHTML : (string)item);
                }
                return html.ToString();
            }
            set
            {
                foreach (object item in content)
                {
                    Element element = item as Element;
                    if (element != null)
                        element.parent = null;
                }
                content.Clear();
                if (!string.IsNullOrEmpty(value))
                    content.Add(value);
            }
        }

        /// <summary>
        /// Only the html root takes a new value: Mono's DocumentText setter writes the page there.
        /// </summary>
        public string OuterHTML
        {
            get { return "<" + tagName + ">" + InnerHTML + "</" + tagName + ">"; }
            set
            {
                if (this != owner.DocumentElement)
                    throw new NotSupportedException();
                owner.Rewrite(value);
            }
        }

        public void ScrollIntoView(bool alignWithTop)
        {
            // Nothing is drawn, so there is nothing to scroll.
        }

        // Not used by the wrapper on this program's path.
        public void Blur() => throw new NotSupportedException();
        public void Focus() => throw new NotSupportedException();
        public bool HasAttribute(string name) => throw new NotSupportedException();
        public string GetAttribute(string name) => throw new NotSupportedException();
        public IElementCollection GetElementsByTagName(string id) => throw new NotSupportedException();
        public void SetAttribute(string name, string value) => throw new NotSupportedException();
        public IElementCollection All => throw new NotSupportedException();
        public IElementCollection Children => throw new NotSupportedException();
        public int ClientWidth => throw new NotSupportedException();
        public int ClientHeight => throw new NotSupportedException();
        public int ScrollHeight => throw new NotSupportedException();
        public int ScrollWidth => throw new NotSupportedException();
        public int ScrollLeft { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int ScrollTop { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int OffsetHeight => throw new NotSupportedException();
        public int OffsetWidth => throw new NotSupportedException();
        public int OffsetLeft => throw new NotSupportedException();
        public int OffsetTop => throw new NotSupportedException();
        public IElement OffsetParent => throw new NotSupportedException();
        public string InnerText { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string OuterText { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string Style { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int TabIndex { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string TagName => throw new NotSupportedException();
        public bool Disabled { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public System.IO.Stream ContentStream => throw new NotSupportedException();
    }

    internal sealed class Document : Node, IDocument
    {
        private readonly WebBrowser browser;
        private readonly string url;
        private readonly Element root;
        private readonly Element head;
        private readonly Element body;

        /// <summary>
        /// A blank page: &lt;html&gt;&lt;head&gt;&lt;/head&gt;&lt;body&gt;&lt;/body&gt;&lt;/html&gt;.
        /// </summary>
        public Document(WebBrowser browser, string url)
        {
            this.browser = browser;
            this.url = url;
            root = new Element(this, "html");
            head = new Element(this, "head");
            body = new Element(this, "body");
            root.AppendChild(head);
            root.AppendChild(body);
        }

        public IElement DocumentElement
        {
            get { return root; }
        }

        public IElement Body
        {
            get { return body; }
        }

        public string Url
        {
            get { return url; }
        }

        public IElement CreateElement(string tagName)
        {
            return new Element(this, tagName);
        }

        /// <summary>
        /// The text set as DocumentText is kept whole in head, and body is emptied. The program
        /// sets only a style block there.
        /// </summary>
        internal void Rewrite(string text)
        {
            head.InnerHTML = text;
            body.InnerHTML = string.Empty;
            browser.Rewritten(url);
        }

        /// <summary>
        /// LoadStopped is never raised here, unlike an engine, which raises it when a page finishes
        /// loading; Rewrite reports a new page by calling the browser's Rewritten instead.
        /// </summary>
        public event EventHandler LoadStopped { add { } remove { } }

        // Not used by the wrapper on this program's path.
        public IAttribute CreateAttribute(string name) => throw new NotSupportedException();
        public IElement GetElementById(string id) => throw new NotSupportedException();
        public IElement GetElement(int x, int y) => throw new NotSupportedException();
        public IElementCollection GetElementsByTagName(string id) => throw new NotSupportedException();
        public void Write(string text) => throw new NotSupportedException();
        public string InvokeScript(string script) => throw new NotSupportedException();
        public IElement Active => throw new NotSupportedException();
        public string ActiveLinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IElementCollection Anchors => throw new NotSupportedException();
        public IElementCollection Applets => throw new NotSupportedException();
        public string Background { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string BackColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string Charset { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string Cookie { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IDocumentType DocType => throw new NotSupportedException();
        public string Domain => throw new NotSupportedException();
        public string ForeColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IElementCollection Forms => throw new NotSupportedException();
        public IElementCollection Images => throw new NotSupportedException();
        public IDOMImplementation Implementation => throw new NotSupportedException();
        public string LinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IElementCollection Links => throw new NotSupportedException();
        public IStylesheetList Stylesheets => throw new NotSupportedException();
        public string Title { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string VisitedLinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IWindow Window => throw new NotSupportedException();
    }
}
