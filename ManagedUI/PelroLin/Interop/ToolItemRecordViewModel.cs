/*
 * View model for one tool item record, exposing the owning assembly, the result messages for the
 * record, attached image data, and read-only values derived from them for status text and popups.
 * Setters raise PropertyChanged only when the reference changes. Each non-null ResultMessages
 * assignment registers a destroyer, so base disposal later sets the property to null and disposes
 * the last collection. Changes inside the assembly are re-raised as a change of Assembly, and
 * disposal unsubscribes that handler before it disposes the assembly.
 */
using ManagedUI.Interop;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PelroLin.Interop
{
    public class ToolItemRecordViewModel : ViewModelBase
    {
        #region Nested Class

        /// <summary>
        /// Numeric values follow declaration order, from Success = 0 up to Failure = 4.
        /// </summary>
        public enum RecordState : int
        {
            Success = 0,     //成功
            Information, //提示
            Warning, //警告
            Invalid, //无效
            Failure, //失败
        }


        public enum ToolItemType
        {
            Tool,
            Holder,
            Accessory,
            Assembly
        }
        #endregion

        #region Field

        private bool m_IsDisposed = false;
        private ToolAssemblyRecordViewModel m_Assembly = null;
        private ResultMessageCollection m_ResultMessages = null;
        private IList<byte[]> m_ImageFiles = null;

        private PropertyChangedEventHandler m_AssemblyRefPropertyChangedHandler;

        #endregion

        #region properties

        public ToolAssemblyRecordViewModel Assembly
        {
            get { return m_Assembly; }
            private set
            {
                if (m_Assembly != value)
                {
                    m_Assembly = value;
                    this.RaisePropertyChanged("Assembly");
                }
            }
        }

        
        public ManagedUI.Interop.ResultMessageCollection ResultMessages
        {
            get
            {
                return this.m_ResultMessages;
            }
            private set
            {
                // Every non-null assignment adds another destroyer. When the base later calls them
                // with null, the first one clears the field and disposes the collection, and the
                // rest find the field already null and change nothing.
                if (value != null)
                {
                    RegisterPropertyDestroyer(collection => ResultMessages = collection);
                }
                ResultMessageCollection oldValue = m_ResultMessages;
                if (this.m_ResultMessages != value)
                {
                    m_ResultMessages = value;
                    this.RaisePropertyChanged("ResultMessages");
                    // The replaced collection is disposed only after subscribers have been told
                    // about the new value, and only when the reference actually changed, so
                    // assigning the same collection again never disposes it.
                    if (oldValue != null)
                    {
                        oldValue.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public IList<byte[]> ImageFiles
        {
            get { return m_ImageFiles; }
            private set
            {
                if (m_ImageFiles != value)
                {
                    m_ImageFiles = value;
                    this.RaisePropertyChanged("ImageFiles");
                }
            }
        }

        public String Status
        {
            get
            {
                string result;
                if (this.m_ResultMessages.Count > 0)
                {
                    result = this.m_ResultMessages[0].Message;
                }
                else
                {
                    result = "";
                }
                GC.KeepAlive(this);
                return result;
            }
        }

        public bool ShowMessagePopup
        {
            get
            {
                bool result = this.m_ResultMessages.Count > 0;
                GC.KeepAlive(this);
                return result;
            }
        }

        public bool ShowImagePopup
        {
            get
            {
                bool result = this.m_ImageFiles.Count > 0;
                GC.KeepAlive(this);
                return result;
            }
        }

        public Byte[] FirstImage
        {
            get
            {
                Byte[] result;
                // With two images stored, this returns entry 0; with none, it returns a fresh
                // zero-length array rather than null.
                if (this.m_ImageFiles.Count > 0)
                {
                    result = this.m_ImageFiles[0];
                }
                else
                {
                    result = new Byte[0];
                }
                GC.KeepAlive(this);
                return result;
            }
        }

        #endregion

        #region functions

        /// <summary>
        /// Any property change inside the assembly is re-raised as a change of Assembly, so
        /// bindings on nested assembly values refresh.
        /// </summary>
        private void OnToolAssemblyRecordPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("Assembly");
        }


        #region Life-cycle functions

        /// <summary>
        /// Derived resources are released first and the base call sits in finally, so base
        /// teardown, which also clears ResultMessages, still runs if releasing the assembly throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResource();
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
                    DisposeUnManagedResource();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void DisposeManagedResource()
        {
            {
                if (m_Assembly != null)
                {
                    // Unsubscribing before disposal stops events raised while the assembly tears
                    // down from reaching this view model. The field is then cleared directly,
                    // bypassing the setter, so no Assembly notification is raised.
                    m_Assembly.PropertyChanged -= m_AssemblyRefPropertyChangedHandler;
                    ((IDisposable)m_Assembly).Dispose();
                    m_Assembly = null;
                }
            }
        }

        private void DisposeUnManagedResource()
        {
        }

        #endregion
        #endregion






    }
}
