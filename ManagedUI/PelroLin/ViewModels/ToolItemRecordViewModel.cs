using System;
using System.Collections.Generic;
using System.ComponentModel;
using ManagedUI.Interop;
using System.Windows;

namespace PelroLin.ViewModels
{
	/// <summary>
	/// This view-model type is a wrapper around a ToolItemRecord interop object.
	/// </summary>
	public class ToolItemRecordViewModel : ToolItemRecordBaseViewModel
	{
		public enum ToolItemType
		{
			Tool,
			Holder,
			TurnHolder,
			Insert,
			Accessory,
			Assembly
		};

		public enum RecordState
		{
			Success,
			Information,
			Warning,
			Invalid,
			Failure
		};

		/// <summary>
		/// Wraps the host's record: its messages, its preview images, and the assembly record it
		/// belongs to, whose changes are reported as changes of Assembly.
		/// </summary>
		public unsafe ToolItemRecordViewModel(IToolItemRecord* record)
			: base(record)
		{
			global::NativeHost.HostModel host = global::NativeHost.Native.Of(record);
			AssignResultMessages(ref m_ResultMessages, global::NativeHost.Native.Wrap<IResultMessageCollection>(host.Child("ResultMessages")));
			RegisterPropertyDestroyer(DestroyResultMessagesProperty);
			ImageFiles = host.Get<IList<byte[]>>("ImageFiles") ?? new List<byte[]>();
			m_AssemblyRefPropertyChangedHandler = OnToolAssemblyRecordPropertyChanged;
			Assembly = new ToolAssemblyRecordViewModel(global::NativeHost.Native.Wrap<IToolAssemblyRecord>(host.Child("Assembly")));
			Assembly.PropertyChanged += m_AssemblyRefPropertyChangedHandler;
		}

		/// <summary>
		/// Gets the ToolAssemblyRecord interop object as a view-model object.
		/// </summary>
		public ToolAssemblyRecordViewModel Assembly
		{
			get
			{
				return m_Assembly;
			}

			private set
			{
				if (m_Assembly != value)
				{
					m_Assembly = value;
					RaisePropertyChanged("Assembly");
				}
			}
		}

		/// <summary>
		/// Destroys the Assembly property.
		/// </summary>
		private void DestroyAssemblyProperty()
		{
			// The field is copied to a local so the unhook, dispose and clear all act on the same
			// instance.
			ToolAssemblyRecordViewModel assembly = m_Assembly;
			if (assembly != null)
			{
				// Unhook before disposing so the assembly cannot call back into this wrapper while
				// it is being torn down.
				assembly.PropertyChanged -= m_AssemblyRefPropertyChangedHandler;
				if (assembly != null)
				{
					assembly.Dispose();
				}

				m_Assembly = null;
			}
		}

		/// <summary>
		/// Gets the result messages for this node and its children.
		/// </summary>
		public ResultMessageCollection ResultMessages
		{
			get
			{
				return m_ResultMessages;
			}
		}

		/// <summary>
		/// Destroys the ResultMessages property.
		/// </summary>
		private void DestroyResultMessagesProperty()
		{
			// The flag stays set after this method returns.
			m_InPropertyDestroyer = true;
			ResultMessageCollection resultMessages = m_ResultMessages;
			// The field is cleared before raising the notification, so listeners that read
			// ResultMessages see null rather than a collection about to be disposed.
			m_ResultMessages = null;
			RaisePropertyChanged("ResultMessages");
			if (resultMessages != null)
			{
				// Disposal comes last, after listeners have dropped the old collection.
				resultMessages.Dispose();
			}
			// Keeps this object reachable until the native-backed collection has been released.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Gets the files containing preview images.
		/// </summary>
		public IList<byte[]> ImageFiles
		{
			get
			{
				return m_ImageFiles;
			}

			private set
			{
				if (value != m_ImageFiles)
				{
					m_ImageFiles = value;
					RaisePropertyChanged("ImageFiles");
				}
			}
		}

		/// <summary>
		/// Gets the represented message.
		/// </summary>
		public string Status
		{
			get
			{
				String message;
				// ResultMessages must be non-null here; after DestroyResultMessagesProperty has
				// run this getter throws.
				if (ResultMessages.Count > 0)
				{
					message = ResultMessages[0].Message;
				}
				else
				{
					// An empty collection yields an empty string rather than null, so bindings
					// always get text.
					message = "";
				}
				GC.KeepAlive(this);
				return message;
			}
		}

		/// <summary>
		/// Indicates if there are any result messages to display.
		/// </summary>
		public bool ShowMessagePopup
		{
			get
			{
				bool show = ResultMessages.Count > 0;
				GC.KeepAlive(this);
				return show;
			}
		}

		/// <summary>
		/// Indicates if there are any images to display.
		/// </summary>
		public bool ShowImagePopup
		{
			get
			{
				// ImageFiles must be non-null here; this getter does not check it.
				bool show = ImageFiles.Count > 0;
				GC.KeepAlive(this);
				return show;
			}
		}

		/// <summary>
		/// Gets the first image associated with the record.
		/// </summary>
		public byte[] FirstImage
		{
			get
			{
				byte[] image;
				if (ImageFiles.Count > 0)
				{
					image = ImageFiles[0];
				}
				else
				{
					// With no images a zero-length array is returned instead of null, so bindings
					// get a value either way.
					image = new byte[0];
				}
				GC.KeepAlive(this);
				return image;
			}
		}

		/// <summary>
		/// Handles the OnToolAssemblyRecordPropertyChanged event.
		/// </summary>
		private void OnToolAssemblyRecordPropertyChanged(object sender,
			PropertyChangedEventArgs e)
		{
			// Any change inside the assembly is reported as a change to Assembly itself, so
			// bindings on the whole assembly refresh.
			RaisePropertyChanged("Assembly");
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// Managed members are only touched when disposing explicitly; from a finalizer they
			// may already be gone.
			if (disposing)
			{
				try
				{
					DestroyAssemblyProperty();
				}
				finally
				{
					// The base always runs, even if tearing down the assembly throws.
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

		private bool m_IsDisposed;
		private ToolAssemblyRecordViewModel m_Assembly;
		private ResultMessageCollection m_ResultMessages;
		private IList<byte[]> m_ImageFiles;
		private PropertyChangedEventHandler m_AssemblyRefPropertyChangedHandler;
	}
}
