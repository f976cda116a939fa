namespace PelroLin.Interop
{
    using global::System;


    /// <summary>
    /// The details pane of the lathe tree managers. Its users only hold it, and the holder designer
    /// manager disposes it; nothing in the code makes one or reads from it, so it holds nothing.
    /// </summary>
    public class DetailsPaneParametersViewModel : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
