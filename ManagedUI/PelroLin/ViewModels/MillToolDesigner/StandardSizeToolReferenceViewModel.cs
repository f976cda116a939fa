/*
 * Exposes one standard-size tool reference from the host to the UI, reading its two sizes by name
 * from the native model that ToolReferenceModelBase holds. The proxy pointer is cast to the
 * reference interface and handed to the base, which owns the native handle and the observer.
 * Dispose hands every release on to the base.
 */
namespace PelroLin.ViewModels.MillToolDesigner
{
    using System.Runtime.ExceptionServices;

    using Cnc.Tool.Applets.MillToolDesigner.Observable;
    using ManagedUI.Interop;

    using MillToolDesignerObservable = Cnc.Tool.Applets.MillToolDesigner.Observable;

    public class StandardSizeToolReferenceViewModel : ToolReferenceModelBase
    {
        private bool m_IsDisposed = false;

        public unsafe StandardSizeToolReferenceViewModel(IObservableModelProxy* proxy)
            : base((IStandardSizeToolReference*)proxy)
        {

        }

        /// <summary>
        /// The sizes the list sorts by: the host's values (drill, brad point and tap rows have a
        /// Diameter, spot and center drill rows a DrillDiameter).
        /// </summary>
        public unsafe double Diameter
        {
            get { return NativeHost.Native.Of(RawNativeModel).Get<double>("Diameter"); }
        }

        public unsafe double DrillDiameter
        {
            get { return NativeHost.Native.Of(RawNativeModel).Get<double>("DrillDiameter"); }
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The base is called in a finally, so the native model and observer are released even
            // if the flag update throws. With disposing false, the base does nothing.
            if (disposing)
            {
                try
                {
                    if (!this.m_IsDisposed)
                    {
                        this.m_IsDisposed = true;
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }

        }

    }

}
