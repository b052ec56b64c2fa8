namespace Main.ViewModel
{
    /// <summary>
    /// Handler for close requests; the CloseEventArgs type carries the details.
    /// </summary>
    public delegate void CloseEventHandler(object sender, CloseEventArgs e);
}
