// Placeholder only until the catalog lists job brings 003's PelroLin/ViewModels/CatalogManufacturerListViewModel.2.cs
// into the build: the lathe center component tab declares a field of this type. Drop this file then.
namespace PelroLin.ViewModels
{
    public class CatalogManufacturerListViewModel : System.IDisposable
    {
        public void Dispose()
        {
        }
    }
}
