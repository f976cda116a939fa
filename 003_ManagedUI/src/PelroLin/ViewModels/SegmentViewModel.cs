namespace PelroLin.ViewModels
{
    using CNCSoftware.Controls.Selectors;
    using CNCSoftware.Controls.Validation;
    using CNCSoftware.MVVM.Commands;
    using Cnc.Tool.Applets.Base;
    using Cnc.Tool.Applets.Common;
    using Cnc.Tool.Applets.Observable;
    using Cnc.Tool.Base.Commands;
    using ManagedUI.Interop;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using PelroLin;
    using CNCSoftware.Controls;
    using Cnc.Tool.Applets.Observable.ViewModels;
    using XamlAnimatedGif.Extensions;

    ///<summary>
    /// SegmentViewModel class
    ///</summary>
    public class SegmentViewModel : SegmentModelBase
    {

        /// <summary>
        /// Set by the first disposing call; base disposal still runs on every call.
        /// </summary>
        private bool m_IsDisposed;
        private EditableDoubleViewModel m_Top;
        private EditableDoubleViewModel m_Height;
        private EditableDoubleViewModel m_Bottom;

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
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
            // Marks that a destroyer is running; it is not reset here.
            m_InPropertyDestroyer = true;
            var pValue = m_Top;
            m_Top = default(EditableDoubleViewModel);
            // Top is cleared before notification so bindings read null, and the old value is
            // disposed only after listeners are told.
            RaisePropertyChanged("Top");
            if (pValue != null)
                ((IDisposable)pValue).Dispose();
            GC.KeepAlive(this);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void DestroyHeightProperty()
        {
            m_InPropertyDestroyer = true;
            var pValue = m_Height;
            m_Height = default(EditableDoubleViewModel);
            // Same clear, notify, dispose order as DestroyTopProperty.
            RaisePropertyChanged("Height");
            if (pValue != null)
                ((IDisposable)pValue).Dispose();
            GC.KeepAlive(this);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void DestroyBottomProperty()
        {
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
