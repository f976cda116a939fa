using QuameFen.MVVM;
using MCCoreBase.ViewModels;
using ManagedUI.Interop;

namespace PelroLin.ViewModels
{
	/// <summary>
    /// <para>ToolAssemblyConnectionViewModel</para>
    /// <para><c>Summary:</c></para>
    /// <para>Access to Tool Connection object</para>
	/// </summary>    
    public partial class ToolAssemblyConnectionViewModel : NativeViewModelBase2
    {

        public partial class StringValueViewModel : NativeModelViewModel
		{		
		}		
    }
}
