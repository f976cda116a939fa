/*
 * Presents one segment as three editable numbers, Top, Height and Bottom, each bound to the host
 * child of the same name. The proxy is passed to the base as the segment pointer, and the host
 * lookup also starts from it. Destroyers are registered in the order Top, Height, Bottom and run
 * in that order when the base is disposed; each clears its field, raises the change, then disposes
 * the old value.
 */
namespace PelroLin.ViewModels
{
    using Cnc.Tool.Applets.Observable;
    using ManagedUI.Interop;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using PelroLin;

    ///<summary>
    /// SegmentViewModel class
    ///</summary>
    public class SegmentViewModel : SegmentModelBase
    {

        private bool m_IsDisposed;
        private EditableDoubleViewModel m_Top;
        private EditableDoubleViewModel m_Height;
        private EditableDoubleViewModel m_Bottom;

        /// <summary>
        /// One row of the host's segment list, built from its proxy; its values are released by
        /// their destroyers.
        /// </summary>
        public unsafe SegmentViewModel(IObservableModelProxy* proxy)
            : base((ISegment*)proxy)
        {
            // The host handle is only needed here to fetch the three children; it is not kept in a
            // field.
            NativeHost.HostModel host = NativeHost.Native.Of(proxy);
            m_Top = new EditableDoubleViewModel(host.Child("Top"));
            RegisterPropertyDestroyer(DestroyTopProperty);
            m_Height = new EditableDoubleViewModel(host.Child("Height"));
            RegisterPropertyDestroyer(DestroyHeightProperty);
            m_Bottom = new EditableDoubleViewModel(host.Child("Bottom"));
            RegisterPropertyDestroyer(DestroyBottomProperty);
        }

        public EditableDoubleViewModel Top
        {
            get { return m_Top; }
        }

        public EditableDoubleViewModel Height
        {
            get { return m_Height; }
        }

        public EditableDoubleViewModel Bottom
        {
            get { return m_Bottom; }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Marks the instance on explicit disposal only; the destroyers themselves run inside
            // base.Dispose.
            if (disposing == true)
            {
                if (m_IsDisposed == false)
                {
                    m_IsDisposed = true;
                }
            }
            base.Dispose(disposing);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void DestroyTopProperty()
        {
            // Clearing the field before the event lets bound views see null rather than a value
            // that is being disposed; the null check skips disposal when nothing was held.
            m_InPropertyDestroyer = true;
            var pValue = m_Top;
            m_Top = default(EditableDoubleViewModel);
            RaisePropertyChanged("Top");
            if (pValue != null)
                ((IDisposable)pValue).Dispose();
            GC.KeepAlive(this);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void DestroyHeightProperty()
        {
            // Same clear, notify, dispose sequence as DestroyTopProperty, for Height.
            m_InPropertyDestroyer = true;
            var pValue = m_Height;
            m_Height = default(EditableDoubleViewModel);
            RaisePropertyChanged("Height");
            if (pValue != null)
                ((IDisposable)pValue).Dispose();
            GC.KeepAlive(this);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void DestroyBottomProperty()
        {
            // Same clear, notify, dispose sequence as DestroyTopProperty, for Bottom.
            m_InPropertyDestroyer = true;
            var pValue = m_Bottom;
            m_Bottom = default(EditableDoubleViewModel);
            RaisePropertyChanged("Bottom");
            if (pValue != null)
                ((IDisposable)pValue).Dispose();
            GC.KeepAlive(this);
        }

    }
}
