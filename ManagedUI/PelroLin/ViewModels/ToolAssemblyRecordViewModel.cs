using System;
using System.Collections.Generic;
using ManagedUI.Interop;

namespace PelroLin.ViewModels
{
    /// <summary>
    /// A view model class that contains the properties required for a tool assembly record
    /// <threadsafety static="true" instance="false"/>
    /// </summary>
    public class ToolAssemblyRecordViewModel : ToolAssemblyRecordViewModelBase
    {
        /// <summary>
        /// Declared in order from least to most severe.
        /// </summary>
        public enum RecordState
        {
            Success,
            Information,
            Warning,
            Invalid,
            Failure,
        }

        /// <summary>
        /// Set once in Dispose; nothing here reads it afterwards.
        /// </summary>
        private bool m_IsDisposed = false;
        private ResultMessageCollection m_ResultMessages = default;

        /// <summary>
        /// collection of image files
        /// </summary>
        private IList<byte[]> m_ImageFiles;

        /// <summary>
        /// Wraps the host's assembly record: its messages and its preview images.
        /// </summary>
        public unsafe ToolAssemblyRecordViewModel(IToolAssemblyRecord* record)
            : base(record)
        {
            global::NativeHost.HostModel host = global::NativeHost.Native.Of(record);
            AssignResultMessages(ref m_ResultMessages, global::NativeHost.Native.Wrap<IResultMessageCollection>(host.Child("ResultMessages")));
            RegisterPropertyDestroyer(DestroyResultMessagesProperty);
            ImageFiles = host.Get<IList<byte[]>>("ImageFiles") ?? new List<byte[]>();
        }

        /// <summary>
        /// Returns the ResultMessages instance of the property that
        /// has been wrapped by this class. 
        /// </summary>
        public ResultMessageCollection ResultMessages { get { return m_ResultMessages; } }

        /// <summary>
        /// Destroys the ResultMessages property of this class instance.
        /// </summary>
        private void DestroyResultMessagesProperty()
        {
            m_InPropertyDestroyer = true;
            ResultMessageCollection destroyValue = m_ResultMessages;
            m_ResultMessages = default;
            RaisePropertyChanged("ResultMessages");
            destroyValue?.Dispose();
        }

        #region Image Handling

        public IList<byte[]> ImageFiles
        {
            get
            {
                return m_ImageFiles;
            }
            private set
            {
                if (!ReferenceEquals(m_ImageFiles, value))
                {
                    m_ImageFiles = value;
                    RaisePropertyChanged("ImageFiles");
                }
            }
        }

        public bool ShowImagePopup
        {
            // Throws if ImageFiles is still null, since the field is never assigned in this class.
            get { return ImageFiles.Count > 0; }
        }

        public Byte[] FirstImage
        {
            // Returns an empty array rather than null when there are no images, so image bindings
            // always get a value.
            get { return (ImageFiles.Count > 0) ? ImageFiles[0] : new Byte[] { }; }
        }

        public bool ShowMessagePopup
        {
            // Reads ResultMessages directly, so this throws once DestroyResultMessagesProperty has
            // cleared the field.
            get { return ResultMessages.Count > 0; }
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
	                // Guards against marking the instance twice when Dispose runs more than once;
	                // the base Dispose still runs each time.
	                if (!m_IsDisposed)
	                {
	                    m_IsDisposed = true;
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
