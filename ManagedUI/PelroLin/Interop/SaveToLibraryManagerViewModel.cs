/*
 * Exposes the host's save-to-library manager to bindings on top of ManagedModelBase, which owns
 * the manager handle and the observer. The constructor wraps the pointer, builds commands that
 * call host operations by name, two commands that parse a string into the lathe or mill option,
 * and one bool child value. Each goes through a private setter that registers a destroyer with the
 * base. AfterInitialize runs once everything is set, and disposal runs BeforeDispose before the
 * base clears everything.
 */
using System;
namespace PelroLin.Interop
{
	public partial class SaveToLibraryManagerViewModel : ManagedUI.Interop.ManagedModelBase
	{
		/// <summary>
		/// These member names are the strings EnumLatheTypeOptionCommand accepts; for example
		/// "Holders" gives 2.
		/// </summary>
		public enum LatheType : int
		{
			LatheToolAssemblies = 0,
			Inserts = 1,
			Holders = 2,
		}

		/// <summary>
		/// EnumMillTypeOptionCommand parses these names the same way; "AdaptiveItems" gives 2.
		/// </summary>
		public enum MillType : int
		{
			MillToolAssemblies = 0,
			CuttingItems = 1,
			AdaptiveItems = 2,
		}

		private bool m_IsDisposed;

		/// <summary>
		/// Creates the commands and the value over the host's manager; each setter registers its
		/// destroyer.
		/// </summary>
		public unsafe SaveToLibraryManagerViewModel(ISaveToLibraryManager* model)
			: base(model)
		{
			NativeHost.HostModel host = NativeHost.Native.Of(model);
			OKCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("OK"));
			OKNewCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("OKNew"));
			CancelCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("Cancel"));
			HelpCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("Help"));
			SelectLibraryBrowseCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("SelectLibraryBrowse"));
			EnumLatheTypeOptionCommand = new ManagedUI.Controls.Commands.DelegateCommand<string>(OnEnumLatheTypeOptionCommand);
			EnumMillTypeOptionCommand = new ManagedUI.Controls.Commands.DelegateCommand<string>(OnEnumMillTypeOptionCommand);
			SaveAsHolderAssemblies = new ManagedUI.Interop.EditableBoolViewModel(host.Child("SaveAsHolderAssemblies"));
			// Runs last, after every command and value is set; if no part of the class implements
			// it, the call does nothing.
			AfterInitialize();
		}

		/// <summary>
		/// The options live in the host under their own names; the model observer raises their
		/// changes.
		/// </summary>
		public unsafe LatheType LatheTypeOption
		{
			// Each access goes to the host with no cached field, so the next read sees a change
			// the host has made.
			get { return NativeHost.Native.Of(RawNativeModel).Get<LatheType>("LatheTypeOption"); }
			set { NativeHost.Native.Of(RawNativeModel)["LatheTypeOption"] = value; }
		}

		public unsafe MillType MillTypeOption
		{
			get { return NativeHost.Native.Of(RawNativeModel).Get<MillType>("MillTypeOption"); }
			set { NativeHost.Native.Of(RawNativeModel)["MillTypeOption"] = value; }
		}

		/// <summary>
		/// Declared here without a body; if no part of the class supplies one, both calls are
		/// removed and cost nothing.
		/// </summary>
		partial void AfterInitialize();
		partial void BeforeDispose();

		private System.Windows.Input.ICommand m_OKCommand;
		
		[System.ComponentModel.DisplayName("OK")]
		public System.Windows.Input.ICommand OKCommand
		{
			get { return m_OKCommand; }
			private set
			{
				if (value != null)
				{
					// Every non-null set adds another setter to the base's command chain, and
					// Dispose later calls that chain with null to clear it.
					RegisterCommandDestroyer(v => OKCommand = v);
				}
				if (!object.ReferenceEquals(m_OKCommand, value))
				{
					System.Windows.Input.ICommand old = m_OKCommand;
					m_OKCommand = value;
					// Raised before the old command is disposed, so handlers already read the new
					// command when the old one goes away.
					RaisePropertyChanged("OKCommand");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private System.Windows.Input.ICommand m_OKNewCommand;
		
		[System.ComponentModel.DisplayName("OKNew")]
		public System.Windows.Input.ICommand OKNewCommand
		{
			get { return m_OKNewCommand; }
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(v => OKNewCommand = v);
				}
				if (!object.ReferenceEquals(m_OKNewCommand, value))
				{
					System.Windows.Input.ICommand old = m_OKNewCommand;
					m_OKNewCommand = value;
					RaisePropertyChanged("OKNewCommand");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private System.Windows.Input.ICommand m_CancelCommand;
		
		[System.ComponentModel.DisplayName("Cancel")]
		public System.Windows.Input.ICommand CancelCommand
		{
			get { return m_CancelCommand; }
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(v => CancelCommand = v);
				}
				if (!object.ReferenceEquals(m_CancelCommand, value))
				{
					System.Windows.Input.ICommand old = m_CancelCommand;
					m_CancelCommand = value;
					RaisePropertyChanged("CancelCommand");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private System.Windows.Input.ICommand m_HelpCommand;
		
		[System.ComponentModel.DisplayName("Help")]
		public System.Windows.Input.ICommand HelpCommand
		{
			get { return m_HelpCommand; }
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(v => HelpCommand = v);
				}
				if (!object.ReferenceEquals(m_HelpCommand, value))
				{
					System.Windows.Input.ICommand old = m_HelpCommand;
					m_HelpCommand = value;
					RaisePropertyChanged("HelpCommand");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private System.Windows.Input.ICommand m_SelectLibraryBrowseCommand;
		
		[System.ComponentModel.DisplayName("SelectLibraryBrowse")]
		public System.Windows.Input.ICommand SelectLibraryBrowseCommand
		{
			get { return m_SelectLibraryBrowseCommand; }
			private set
			{
				if (value != null)
				{
					// Same pattern as the others: null from the destroyer clears the command
					// without registering again.
					RegisterCommandDestroyer(v => SelectLibraryBrowseCommand = v);
				}
				if (!object.ReferenceEquals(m_SelectLibraryBrowseCommand, value))
				{
					System.Windows.Input.ICommand old = m_SelectLibraryBrowseCommand;
					m_SelectLibraryBrowseCommand = value;
					RaisePropertyChanged("SelectLibraryBrowseCommand");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private System.Windows.Input.ICommand m_EnumLatheTypeOptionCommand;
		
		[System.ComponentModel.DisplayName("EnumLatheTypeOption")]
		public System.Windows.Input.ICommand EnumLatheTypeOptionCommand
		{
			get { return m_EnumLatheTypeOptionCommand; }
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(v => EnumLatheTypeOptionCommand = v);
				}
				if (!object.ReferenceEquals(m_EnumLatheTypeOptionCommand, value))
				{
					System.Windows.Input.ICommand old = m_EnumLatheTypeOptionCommand;
					m_EnumLatheTypeOptionCommand = value;
					RaisePropertyChanged("EnumLatheTypeOptionCommand");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private void OnEnumLatheTypeOptionCommand(string value)
		{
			// The parse into LatheType is case-sensitive: "Inserts" gives 1 and "0" gives
			// LatheToolAssemblies. An unknown name throws ArgumentException, and the result is
			// written straight to the host.
			LatheTypeOption = (LatheType)Enum.Parse(LatheType.LatheToolAssemblies.GetType(), value);
			GC.KeepAlive(this);
		}

		private System.Windows.Input.ICommand m_EnumMillTypeOptionCommand;
		
		[System.ComponentModel.DisplayName("EnumMillTypeOption")]
		public System.Windows.Input.ICommand EnumMillTypeOptionCommand
		{
			get { return m_EnumMillTypeOptionCommand; }
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(v => EnumMillTypeOptionCommand = v);
				}
				if (!object.ReferenceEquals(m_EnumMillTypeOptionCommand, value))
				{
					System.Windows.Input.ICommand old = m_EnumMillTypeOptionCommand;
					m_EnumMillTypeOptionCommand = value;
					RaisePropertyChanged("EnumMillTypeOptionCommand");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private void OnEnumMillTypeOptionCommand(string value)
		{
			// Same parse for MillType: "CuttingItems" gives 1, and a null parameter throws
			// ArgumentNullException before the host is touched.
			MillTypeOption = (MillType)Enum.Parse(MillType.MillToolAssemblies.GetType(), value);
			GC.KeepAlive(this);
		}

		private ManagedUI.Interop.EditableBoolViewModel m_SaveAsHolderAssemblies;
		
		public ManagedUI.Interop.EditableBoolViewModel SaveAsHolderAssemblies
		{
			get { return m_SaveAsHolderAssemblies; }
			private set
			{
				if (value != null)
				{
					// Uses the base's list of property destroyers, whose parameter type matches
					// this EditableBoolViewModel; Dispose calls it with null through
					// DynamicInvoke.
					RegisterPropertyDestroyer(v => SaveAsHolderAssemblies = v);
				}
				if (!object.ReferenceEquals(m_SaveAsHolderAssemblies, value))
				{
					var old = m_SaveAsHolderAssemblies;
					m_SaveAsHolderAssemblies = value;
					// On disposal this raises "SaveAsHolderAssemblies" with the property now null,
					// then disposes the old wrapper if it is IDisposable.
					RaisePropertyChanged("SaveAsHolderAssemblies");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		public override void RaisePropertyChanged(string propertyName)
		{
			// The base constructor handed RaisePropertyChanged to the observer as a delegate, and
			// since the method is virtual that delegate lands here, so host notifications and
			// setter notifications both pass through this override.
			base.RaisePropertyChanged(propertyName);
		}
		
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Runs while every command and value is still set, because the base clears
					// them afterwards.
					BeforeDispose();
				}
				finally
				{
					// Called from finally, so the base still clears destroyers and releases the
					// handles if BeforeDispose throws.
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
					// When not disposing, nothing runs first, and the base does nothing in this
					// case.
					base.Dispose(disposing);
				}
			}
		}
	}
}
