using ManagedUI.Interop;
using System;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using QuameFen.MVVM;
using QuameFen.Controls;

namespace PelroLin.ViewModels
{
    /// <summary>
    /// A view model class that contains the properties required for selecting insert definitions
    /// <threadsafety static="true" instance="false"/>
    /// </summary>
    public class SelectInsertDefinitionManagerViewModel : SelectInsertDefinitionViewModelBase
    {
        /// <summary>
        /// Kept separate from the base class's private flag of the same name.
        /// </summary>
        private bool m_IsDisposed = false;
        private ToolAssemblyTreeItemReferenceCollection m_ToolAssemblyTreeItemReferences = default;
        private EditableBoolViewModel m_IsSolidModelVisible = default;
        private EditableBoolViewModel m_IsBoundaryVisible = default;

        /// <summary>
        /// Returns the ToolAssemblyTreeItemReferences instance of the property that
        /// has been wrapped by this class. 
        /// </summary>
        public ToolAssemblyTreeItemReferenceCollection ToolAssemblyTreeItemReferences { get { return m_ToolAssemblyTreeItemReferences; } }

        /// <summary>
        /// Destroys the ToolAssemblyTreeItemReferences property of this class instance.
        /// </summary>
        private void DestroyToolAssemblyTreeItemReferencesProperty()
        {
            // Flags teardown before the field is cleared, so handlers raised by the notification
            // below can skip work.
            m_InPropertyDestroyer = true;
            ToolAssemblyTreeItemReferenceCollection destroyValue = m_ToolAssemblyTreeItemReferences;
            m_ToolAssemblyTreeItemReferences = default;
            // Bindings see null before the old collection is disposed, so they never read a
            // released collection.
            RaisePropertyChanged("ToolAssemblyTreeItemReferences");
            destroyValue?.Dispose();
        }
        /// <summary>
        /// Returns the IsSolidModelVisible instance of the property that
        /// has been wrapped by this class. 
        /// </summary>
        public EditableBoolViewModel IsSolidModelVisible { get { return m_IsSolidModelVisible; } }

        /// <summary>
        /// Destroys the IsSolidModelVisible property of this class instance.
        /// </summary>
        private void DestroyIsSolidModelVisibleProperty()
        {
            m_InPropertyDestroyer = true;
            EditableBoolViewModel destroyValue = m_IsSolidModelVisible;
            m_IsSolidModelVisible = default;
            RaisePropertyChanged("IsSolidModelVisible");
            destroyValue?.Dispose();
        }
        /// <summary>
        /// Returns the IsBoundaryVisible instance of the property that
        /// has been wrapped by this class. 
        /// </summary>
        public EditableBoolViewModel IsBoundaryVisible { get { return m_IsBoundaryVisible; } }

        /// <summary>
        /// Destroys the IsBoundaryVisible property of this class instance.
        /// </summary>
        private void DestroyIsBoundaryVisibleProperty()
        {
            m_InPropertyDestroyer = true;
            EditableBoolViewModel destroyValue = m_IsBoundaryVisible;
            m_IsBoundaryVisible = default;
            RaisePropertyChanged("IsBoundaryVisible");
            destroyValue?.Dispose();
        }

        private DetailsPaneParametersViewModel m_DetailsPaneParameters;
        public DetailsPaneParametersViewModel DetailsPaneParameters
        {
            get { return m_DetailsPaneParameters; }
            // The private setter raises a change only when a different instance is assigned, not
            // when the same one is set again.
            private set
            {
                if (!ReferenceEquals(m_DetailsPaneParameters, value))
                {
                    m_DetailsPaneParameters = value;
                    RaisePropertyChanged("DetailsPaneParameters");
                }
            }
        }

        public override void RaisePropertyChanged(string propertyName)
        {
            base.RaisePropertyChanged(propertyName);
        }
        #region Collection Changed Handlers

        private NotifyCollectionChangedEventHandler m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;
        /// <summary>
        /// Only Add is handled: each newly added tree item starts expanded, while Remove, Replace,
        /// Move and Reset are ignored.
        /// </summary>
        private void OnToolAssemblyTreeItemReferencesPropertyChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // NewItems holds every item of the batch; an item of any other type would throw an
                // invalid cast here.
                foreach (ToolAssemblyTreeItemReferenceViewModel item in e.NewItems)
                {
                    item.IsExpanded = true;
                }
            }

        }
        #endregion

        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Unhooks the handler before the base disposes the native model, so no
                    // collection change reaches this disposed object.
                    if (ToolAssemblyTreeItemReferences != null)
                    {
                        // Removing a null handler or one never added is a no-op, so this is
                        // harmless when nothing was subscribed.
                        INotifyCollectionChanged oldValues = (INotifyCollectionChanged)ToolAssemblyTreeItemReferences;
                        oldValues.CollectionChanged -= m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    // Do nothing yet
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        #endregion

    }
}
