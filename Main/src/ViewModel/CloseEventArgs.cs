using System;

namespace Main.ViewModel
{
    /// <summary>
    /// Handler for close requests; the CloseEventArgs type carries the details.
    /// </summary>
    public delegate void CloseEventHandler(object sender, CloseEventArgs e);

    /// <summary>
    /// Carries the value handed to OnRequestClose; null when the view was simply closed.
    /// </summary>
    public class CloseEventArgs : EventArgs
    {
        public object args;

        public CloseEventArgs(object args)
        {
            this.args = args;
        }
    }
}
