/*
 * Declares the event delegate types and option enums the HTML editor uses for alignment, headings,
 * measurement units, navigation actions, list types, image alignment and font sizes.
 */
namespace HtmlEditor
{
    public delegate void HtmlNavigationEventHandler(object sender, HtmlNavigationEventArgs e);
    public delegate void HtmlExceptionEventHandler(object sender, HtmlExceptionEventArgs e);

    public enum HorizontalAlignOption
    {
        Default, Left, Center, Right
    }

    public enum VerticalAlignOption
    {
        Default, Top, Bottom
    }

    public enum HtmlHeadingType
    {
        /// <summary>
        /// Each member's value is its heading level, so casting the int 3 gives H3.
        /// </summary>
        H1 = 1, H2 = 2, H3 = 3, H4 = 4, H5 = 5
    }

    public enum MeasurementOption
    {
        Pixel, Percent
    }

    public enum NavigateActionOption
    {
        Default,
        NewWindow,
        SameWindow
    }

    public enum HtmlListType
    {
        Ordered, Unordered
    }

    public enum ImageAlignOption
    {
        AbsBottom, AbsMiddle, Baseline, Bottom, Left, Middle, Right, TextTop, Top
    }

    public enum HtmlFontSize
    {
        /// <summary>
        /// Default is 0, and the sizes run from xxSmall (1) up to xxLarge (7).
        /// </summary>
        Default, xxSmall, xSmall, Small, Medium, Large, xLarge, xxLarge
    }
}
