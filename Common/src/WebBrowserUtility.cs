/*
 * Lets a WebBrowser's page be set through data binding by way of the attached string property
 * BindableSource. Setting it on a WebBrowser runs the change callback, which assigns the browser's
 * Source; on any other element the value is stored but has no effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Common
{
    public static class WebBrowserUtility
    {
        public static readonly DependencyProperty BindableSourceProperty =
            DependencyProperty.RegisterAttached("BindableSource", typeof(string), typeof(WebBrowserUtility), new UIPropertyMetadata(null, BindableSourcePropertyChanged));

        public static string GetBindableSource(DependencyObject obj)
        {
            return (string)obj.GetValue(BindableSourceProperty);
        }

        public static void SetBindableSource(DependencyObject obj, string value)
        {
            obj.SetValue(BindableSourceProperty, value);
        }

        public static void BindableSourcePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var browser = o as WebBrowser;
            if (browser != null)
            {
                var uri = e.NewValue as string;
                // A null, empty or whitespace string clears Source. Any other string is passed to
                // the Uri constructor, which throws if the string is not an absolute URI.
                browser.Source = string.IsNullOrWhiteSpace(uri) ? null : new Uri(uri);
            }
        }
    }
}
