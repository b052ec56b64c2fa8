/*
 * Holds label settings as properties over private fields; each getter returns its field and each
 * setter stores the value unchecked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Main.ViewModel
{
    public class CISLabel
    {
        private string _content;
        /// <summary>
        /// MinValues and MaxValues are stored independently and both start at 0; neither setter
        /// compares one with the other.
        /// </summary>
        private int _minValues;
        private int _maxValues;
        private Thickness _margin;
        /// <summary>
        /// Brush is a reference type, so this field keeps the caller's own brush object, not a
        /// copy.
        /// </summary>
        private Brush _foreground;

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
        public int MinValues
        {
            get { return _minValues; }
            set { _minValues = value; }
        }
        public int MaxValues
        {
            get { return _maxValues; }
            set { _maxValues = value; }
        }
        public Thickness Margin
        {
            get { return _margin; }
            set { _margin = value; }
        }
        public Brush Foreground
        {
            get { return _foreground; }
            set { _foreground = value; }
        }
    }
}
