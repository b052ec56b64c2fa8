/*
 * Holds text box settings (Margin, Width and Text) as properties that read and write private
 * fields.
 */
using System.Windows;
using System.Windows.Controls;

namespace Main.ViewModel
{
    public class CISTextBox : CISEditControl
    {
        private Thickness _margin;
        /// <summary>
        /// Width is an int, so it cannot hold fractional widths; it starts at 0.
        /// </summary>
        private int _width;
        private string _text;

        public Thickness Margin
        {
            get { return _margin; }
            set { _margin = value; }
        }
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
