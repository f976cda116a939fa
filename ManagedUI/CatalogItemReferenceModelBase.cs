/*
 * Wraps one native catalog item reference so it can be bound in the UI. The constructor owns the
 * reference through a handle and hooks RaisePropertyChanged into a native observer through
 * Module1.Observe. Dispose runs whatever destroyers m_PropertyDestroyer holds, once, then resets
 * and frees the reference handle and frees the observer handle. Each step runs in its own finally,
 * so a failure does not skip the rest. Error notifications are raised only when RaiseErrorsChanged
 * is called.
 */
using System;
using System.ComponentModel;

namespace ManagedUI
{
    namespace Interop
    {
        /// Base class for view models that wrap a native catalog item reference.
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public partial class CatalogItemReferenceModelBase : IViewModelBase, IDisposable
        {
            public static string IsInvalidPropertyName;
            public static string ErrorSeverity;
            public static string WarningSeverity;
            public static string InformationSeverity;

            protected readonly global::CatalogItemReferenceHandle m_spNativeModel;
            /// <summary>
            /// The same pointer passed to the constructor, cast to IObservableModelProxy.
            /// </summary>
            protected unsafe global::IObservableModelProxy* m_pModelProxy;
            /// <summary>
            /// Destroyers set this to mark teardown; it is never set back to false here.
            /// </summary>
            protected bool m_InPropertyDestroyer;
            /// <summary>
            /// Holds the observer that Module1.Observe returns in the constructor; Dispose frees it
            /// before the reference handle.
            /// </summary>
            private readonly global::CatalogItemReferenceCollectionHandle m_spModelObserver;
            private bool m_IsDisposed;
            private Action m_PropertyDestroyer;

            public virtual event PropertyChangedEventHandler PropertyChanged;

            protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // A local copy, so a concurrent unsubscribe cannot leave a null delegate between
                // the test and the call.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(sender, e);
                }
            }

            public virtual void RaisePropertyChanged(string propertyName)
            {
                OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

            protected virtual void OnErrorsChanged(object sender, DataErrorsChangedEventArgs e)
            {
                EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;
                if (handler != null)
                {
                    handler(sender, e);
                }
            }

            [Browsable(false)]
            public unsafe global::ICatalogItemReference* RawNativeModel
            {
                get
                {
                    // Reads through the handle each time instead of caching the pointer.
                    return m_spNativeModel.GetReference();
                }
            }

            /// <summary>
            /// Holds the native model and observes it: each change of a host value is raised under
            /// its name.
            /// </summary>
            protected unsafe CatalogItemReferenceModelBase(global::ICatalogItemReference* model)
            {
                m_spNativeModel = new global::CatalogItemReferenceHandle(model);
                // The observer is created only after the reference handle exists.
                m_spModelObserver = new global::CatalogItemReferenceCollectionHandle(global::Module1.Observe<IntPtr>(model, RaisePropertyChanged));
                m_pModelProxy = (global::IObservableModelProxy*)model;
            }

            /// <summary>
            /// Releases every registered property, then lets go of the native model.
            /// </summary>
            private void DestroyModel()
            {
                // Snapshot and clear first, so destroyers run at most once even if Dispose is
                // called again.
                Action propertyDestroyer = m_PropertyDestroyer;
                m_PropertyDestroyer = null;
                propertyDestroyer?.Invoke();
                // The reset follows the destroyers so they still see a live native reference.
                m_spNativeModel.reset();
                m_IsDisposed = true;
            }

            /// Dispose pattern implementation
            /// @param disposing
            protected virtual void Dispose(bool disposing)
            {
                // With disposing false nothing is released; the native handles are freed only
                // through Dispose().
                if (disposing)
                {
                    try
                    {
                        DestroyModel();
                    }
                    finally
                    {
                        // If DestroyModel throws, these inner finally blocks still free the
                        // observer handle and then the reference handle.
                        try
                        {
                            m_spModelObserver.Dispose();
                        }
                        finally
                        {
                            m_spNativeModel.Dispose();
                        }
                    }
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            public void RaiseErrorsChanged(string propertyName)
            {
                // Tells subscribers that the validation errors for the named property changed; no
                // error event is raised any other way in this class.
                OnErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }  // class CatalogItemReferenceModelBase
    }  // namespace Interop
}  // namespace ManagedUI
