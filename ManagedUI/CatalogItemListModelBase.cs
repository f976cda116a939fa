/*
 * Wraps a native catalog item list so it can be bound in the UI. The constructor takes ownership
 * of the list through a handle and hands RaisePropertyChanged to Module1.Observe, so host changes
 * reach PropertyChanged subscribers. Derived view models build their properties in their own
 * constructors and give each one a destroyer through RegisterPropertyDestroyer. Dispose runs those
 * destroyers once, resets and frees the list handle, and frees the observer handle. RawNativeModel
 * and m_pModelProxy show the same native pointer through two different types.
 */
using System;
using System.ComponentModel;

namespace ManagedUI
{
    namespace Interop
    {
        /// Base class for view models that wrap a native catalog item list.
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public partial class CatalogItemListModelBase : IViewModelBase, IDisposable
        {
            public static string IsInvalidPropertyName;
            public static string ErrorSeverity;
            public static string WarningSeverity;
            public static string InformationSeverity;

            protected readonly global::CatalogItemListHandle nativeModel;
            /// <summary>
            /// The same pointer the constructor received, cast to IObservableModelProxy; it is not
            /// cleared when the list handle is reset.
            /// </summary>
            protected unsafe global::IObservableModelProxy* m_pModelProxy;
            /// <summary>
            /// Derived destroyers set this to true while they tear down their property; nothing in
            /// this class reads it.
            /// </summary>
            protected bool m_InPropertyDestroyer;
            private readonly global::CatalogItemListObserverHandle m_spModelObserver;
            private bool m_IsDisposed;
            private Action m_PropertyDestroyer;

            public virtual event PropertyChangedEventHandler PropertyChanged;

            protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // Copying the event to a local means a subscriber removed on another thread
                // between the null test and the call cannot make the call fail on null.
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
            public unsafe global::Cnc.Tool.Applets.Observable.ICatalogItemList* RawNativeModel
            {
                get
                {
                    // Reads the pointer through the handle on each access rather than caching it.
                    return nativeModel.GetItemList();
                }
            }

            /// <summary>
            /// Holds the native list and observes it: each change of a host value is raised under
            /// its name.
            /// </summary>
            protected unsafe CatalogItemListModelBase(global::Cnc.Tool.Applets.Observable.ICatalogItemList* model)
            {
                nativeModel = new global::CatalogItemListHandle(model);
                // The observer gets its own handle so Dispose can free it apart from the list:
                // after the destroyers have run and before the list handle is freed.
                m_spModelObserver = new global::CatalogItemListObserverHandle(global::Module1.Observe<IntPtr>(model, RaisePropertyChanged));
                m_pModelProxy = (global::IObservableModelProxy*)model;
            }

            /// <summary>
            /// Releases every registered property, then lets go of the native list.
            /// </summary>
            private void DestroyModel()
            {
                // Taking the delegate and clearing the field before invoking it means a second
                // DestroyModel, or a destroyer that registers another, cannot run the same
                // destroyers twice.
                Action propertyDestroyer = m_PropertyDestroyer;
                m_PropertyDestroyer = null;
                // A multicast delegate calls its targets in the order they were added, so
                // properties are torn down in the order the constructors registered them; with
                // none registered the null check skips the call.
                propertyDestroyer?.Invoke();
                // The reset comes only after every destroyer has run, so destroyers can still
                // reach the native list.
                nativeModel.reset();
                m_IsDisposed = true;
            }

            /// Dispose pattern implementation
            /// @param disposing
            protected virtual void Dispose(bool disposing)
            {
                // With disposing false nothing is released here, so the native handles are freed
                // only through an explicit Dispose.
                if (disposing)
                {
                    // The nested finally blocks make each later step run even if an earlier one
                    // throws: the observer handle is freed when a destroyer fails, and the list
                    // handle is freed when freeing the observer fails.
                    try
                    {
                        DestroyModel();
                    }
                    finally
                    {
                        try
                        {
                            m_spModelObserver.Dispose();
                        }
                        finally
                        {
                            nativeModel.Dispose();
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
                OnErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }

            protected void RegisterPropertyDestroyer(Action destroyer)
            {
                // Registering the same destroyer twice adds it only once, because delegates with
                // the same target and method compare equal; two calls with
                // this.DestroyItemsProperty leave one entry. The null test covers the first
                // registration, when there is no invocation list yet.
                if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
                {
                    m_PropertyDestroyer += destroyer;
                }
            }

            protected unsafe void InitializeCollection(ref CatalogItemReferenceCollection field, global::ICatalogItemReferenceCollection* collection)
            {
                // Assigns through ref so the caller's own field holds the new collection; the
                // pointer is cast to NativeStub51*, the type the collection constructor takes.
                field = new CatalogItemReferenceCollection((global::NativeStub51*)collection);
            }
        }  // class CatalogItemListModelBase
    }  // namespace Interop
}  // namespace ManagedUI
