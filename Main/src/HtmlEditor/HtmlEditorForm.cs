using System;
using System.Reflection;
using System.Windows.Forms;

namespace HtmlEditor
{
    /// <summary>
    /// Arguments of HtmlNavigationEventHandler.
    /// </summary>
    public class HtmlNavigationEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Arguments of HtmlExceptionEventHandler.
    /// </summary>
    public class HtmlExceptionEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Dialog that edits an HTML fragment in the browser control switched to design mode. OK
    /// closes it with DialogResult.OK; the edited fragment is then read with GetFinalHTML.
    /// </summary>
    public class HtmlEditorForm : Form
    {
        private readonly WebBrowser _webBrowser = new WebBrowser();

        public HtmlEditorForm()
        {
            Text = "Description Designer";
            Width = 900;
            Height = 650;

            Button btnOk = new Button() { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttons = new Panel() { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            _webBrowser.Dock = DockStyle.Fill;
            _webBrowser.DocumentCompleted += OnDocumentCompleted;
            Controls.Add(_webBrowser);
            Controls.Add(buttons);
        }

        public void SetInitialHTML(string html)
        {
            _webBrowser.DocumentText = html ?? string.Empty;
        }

        public string GetFinalHTML()
        {
            if (_webBrowser.Document == null || _webBrowser.Document.Body == null)
                return string.Empty;
            return _webBrowser.Document.Body.InnerHtml;
        }

        private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The MSHTML document object is a COM object: designMode is set through late binding.
            // Switching it on reloads the document, so it is only set once.
            object domDocument = _webBrowser.Document.DomDocument;
            if ("On".Equals(domDocument.GetType().InvokeMember("designMode", BindingFlags.GetProperty, null, domDocument, null)))
                return;
            domDocument.GetType().InvokeMember("designMode", BindingFlags.SetProperty, null, domDocument, new object[] { "On" });
        }
    }
}
