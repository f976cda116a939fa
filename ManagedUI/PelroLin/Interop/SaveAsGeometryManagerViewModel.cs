/*
 * Exposes the host's geometry save manager to bindings: the constructor wraps the pointer once,
 * builds commands that call host operations by name, and wraps named child values in editable view
 * models. Every command and value goes through a private setter that registers a destroyer, so the
 * base's disposal can set each one to null, raise its change and dispose the old instance.
 * GeometryOption has no backing field: each get and set goes straight to the host, and the option
 * command parses a string into it.
 */
using System;
namespace PelroLin.Interop
{
	public partial class SaveAsGeometryManagerViewModel : ManagedUI.Interop.SaveAsGeometryModelBase
	{
		/// <summary>
		/// Member names are what EnumGeometryOptionCommand parses; for example "Both" gives 2.
		/// </summary>
		public enum Geometry : int
		{
			Solids = 0,
			Boundaries = 1,
			Both = 2,
		}
		
		public enum ContainmentLabel : int
		{
			Profile = 0,
			Boundaries = 1,
		}

		private bool m_IsDisposed;

		/// <summary>
		/// Creates the commands and the values over the host's manager; each setter registers its
		/// destroyer.
		/// </summary>
		public unsafe SaveAsGeometryManagerViewModel(ISaveAsGeometryManager* model)
			: base(model)
		{
			// Every command lambda captures this wrapper, so the commands keep calling the same
			// host object after the constructor returns.
			NativeHost.HostModel host = NativeHost.Native.Of(model);
			// host.Invoke runs only when the command executes, not at construction.
			OKCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("OK"));
			OKNewCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("OKNew"));
			CancelCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("Cancel"));
			HelpCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("Help"));
			// Unlike the others, this command takes a string parameter and routes it through
			// OnEnumGeometryOptionCommand rather than a named host operation.
			EnumGeometryOptionCommand = new ManagedUI.Controls.Commands.DelegateCommand<string>(OnEnumGeometryOptionCommand);
			SelectLevelCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("SelectLevel"));
			SelectFileBrowseCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("SelectFileBrowse"));
			Level = new ManagedUI.Interop.EditableIntViewModel(host.Child("Level"));
			DeletePreExistingGeometry = new ManagedUI.Interop.EditableBoolViewModel(host.Child("DeletePreExistingGeometry"));
			MakeLevelMainLevel = new ManagedUI.Interop.EditableBoolViewModel(host.Child("MakeLevelMainLevel"));
			IncrementLevels = new ManagedUI.Interop.EditableBoolViewModel(host.Child("IncrementLevels"));
			LevelIncrement = new ManagedUI.Interop.EditableIntViewModel(host.Child("LevelIncrement"));
			File = new ManagedUI.Interop.EditableStringViewModel(host.Child("File"));
		}

		/// <summary>
		/// The option lives in the host under its own name; the model observer raises its changes.
		/// </summary>
		public unsafe Geometry GeometryOption
		{
			// Reads the host on every access, so the value stays current without a field here.
			get { return NativeHost.Native.Of(RawNativeModel).Get<Geometry>("GeometryOption"); }
			set { NativeHost.Native.Of(RawNativeModel)["GeometryOption"] = value; }
		}

		private System.Windows.Input.ICommand m_OKCommand;
		
		[System.ComponentModel.DisplayName("OK")]
		public System.Windows.Input.ICommand OKCommand
		{
			get { return m_OKCommand; }
			private set
			{
				// Registration comes first and happens on every non-null set, even of the instance
				// already held; the destroyer later calls this setter with null.
				if (value != null)
				{
					RegisterCommandDestroyer(v => OKCommand = v);
				}
				// This is a reference comparison, so assigning the instance already held raises
				// nothing and disposes nothing.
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

		private System.Windows.Input.ICommand m_EnumGeometryOptionCommand;
		
		[System.ComponentModel.DisplayName("EnumGeometryOption")]
		public System.Windows.Input.ICommand EnumGeometryOptionCommand
		{
			get { return m_EnumGeometryOptionCommand; }
			private set
			{
				if (value != null)
				{
					// As with every command setter, this appends to the base's destroyer chain.
					RegisterCommandDestroyer(v => EnumGeometryOptionCommand = v);
				}
				if (!object.ReferenceEquals(m_EnumGeometryOptionCommand, value))
				{
					System.Windows.Input.ICommand old = m_EnumGeometryOptionCommand;
					m_EnumGeometryOptionCommand = value;
					RaisePropertyChanged("EnumGeometryOptionCommand");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private void OnEnumGeometryOptionCommand(string value)
		{
			// The parse is case-sensitive: "Boundaries" gives 1, and a numeric string such as "2"
			// gives Both. An unknown name throws ArgumentException and null throws
			// ArgumentNullException; the parsed value is then written to the host through
			// GeometryOption.
			GeometryOption = (Geometry)Enum.Parse(Geometry.Solids.GetType(), value);
			GC.KeepAlive(this);
		}

		private System.Windows.Input.ICommand m_SelectLevelCommand;
		
		[System.ComponentModel.DisplayName("SelectLevel")]
		public System.Windows.Input.ICommand SelectLevelCommand
		{
			get { return m_SelectLevelCommand; }
			private set
			{
				if (value != null)
				{
					// Same pattern as OKCommand: register on non-null, replace only a different
					// instance, raise, then dispose the old one.
					RegisterCommandDestroyer(v => SelectLevelCommand = v);
				}
				if (!object.ReferenceEquals(m_SelectLevelCommand, value))
				{
					System.Windows.Input.ICommand old = m_SelectLevelCommand;
					m_SelectLevelCommand = value;
					RaisePropertyChanged("SelectLevelCommand");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private System.Windows.Input.ICommand m_SelectFileBrowseCommand;
		
		[System.ComponentModel.DisplayName("SelectFileBrowse")]
		public System.Windows.Input.ICommand SelectFileBrowseCommand
		{
			get { return m_SelectFileBrowseCommand; }
			private set
			{
				if (value != null)
				{
					RegisterCommandDestroyer(v => SelectFileBrowseCommand = v);
				}
				if (!object.ReferenceEquals(m_SelectFileBrowseCommand, value))
				{
					System.Windows.Input.ICommand old = m_SelectFileBrowseCommand;
					m_SelectFileBrowseCommand = value;
					RaisePropertyChanged("SelectFileBrowseCommand");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private ManagedUI.Interop.EditableIntViewModel m_Level;
		
		public ManagedUI.Interop.EditableIntViewModel Level
		{
			get { return m_Level; }
			private set
			{
				if (value != null)
				{
					// Int values register through their own method, so the destroyer's parameter
					// is EditableIntViewModel; the bool and string values below do the same with
					// their own types.
					RegisterIntPropertyDestroyer(v => Level = v);
				}
				if (!object.ReferenceEquals(m_Level, value))
				{
					var old = m_Level;
					m_Level = value;
					// When the destroyer passes null, this raises "Level" with the property now
					// null and disposes the old view model if it is IDisposable.
					RaisePropertyChanged("Level");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private ManagedUI.Interop.EditableBoolViewModel m_DeletePreExistingGeometry;
		
		public ManagedUI.Interop.EditableBoolViewModel DeletePreExistingGeometry
		{
			get { return m_DeletePreExistingGeometry; }
			private set
			{
				if (value != null)
				{
					// Registered with the bool method; clearing to null raises
					// "DeletePreExistingGeometry" and disposes the previous wrapper.
					RegisterBoolPropertyDestroyer(v => DeletePreExistingGeometry = v);
				}
				if (!object.ReferenceEquals(m_DeletePreExistingGeometry, value))
				{
					var old = m_DeletePreExistingGeometry;
					m_DeletePreExistingGeometry = value;
					RaisePropertyChanged("DeletePreExistingGeometry");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private ManagedUI.Interop.EditableBoolViewModel m_MakeLevelMainLevel;
		
		public ManagedUI.Interop.EditableBoolViewModel MakeLevelMainLevel
		{
			get { return m_MakeLevelMainLevel; }
			private set
			{
				if (value != null)
				{
					RegisterBoolPropertyDestroyer(v => MakeLevelMainLevel = v);
				}
				if (!object.ReferenceEquals(m_MakeLevelMainLevel, value))
				{
					var old = m_MakeLevelMainLevel;
					m_MakeLevelMainLevel = value;
					RaisePropertyChanged("MakeLevelMainLevel");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private ManagedUI.Interop.EditableBoolViewModel m_IncrementLevels;
		
		public ManagedUI.Interop.EditableBoolViewModel IncrementLevels
		{
			get { return m_IncrementLevels; }
			private set
			{
				if (value != null)
				{
					// IncrementLevels, MakeLevelMainLevel and DeletePreExistingGeometry are
					// separate bool wrappers, and nothing in this class links them to
					// LevelIncrement.
					RegisterBoolPropertyDestroyer(v => IncrementLevels = v);
				}
				if (!object.ReferenceEquals(m_IncrementLevels, value))
				{
					var old = m_IncrementLevels;
					m_IncrementLevels = value;
					RaisePropertyChanged("IncrementLevels");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private ManagedUI.Interop.EditableIntViewModel m_LevelIncrement;
		
		public ManagedUI.Interop.EditableIntViewModel LevelIncrement
		{
			get { return m_LevelIncrement; }
			private set
			{
				if (value != null)
				{
					RegisterIntPropertyDestroyer(v => LevelIncrement = v);
				}
				if (!object.ReferenceEquals(m_LevelIncrement, value))
				{
					var old = m_LevelIncrement;
					m_LevelIncrement = value;
					RaisePropertyChanged("LevelIncrement");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		private ManagedUI.Interop.EditableStringViewModel m_File;
		
		public ManagedUI.Interop.EditableStringViewModel File
		{
			get { return m_File; }
			private set
			{
				if (value != null)
				{
					// The string value uses the string registration and, like the others, is
					// replaced only by a different reference.
					RegisterStringPropertyDestroyer(v => File = v);
				}
				if (!object.ReferenceEquals(m_File, value))
				{
					var old = m_File;
					m_File = value;
					RaisePropertyChanged("File");
					(old as System.IDisposable)?.Dispose();
				}
				GC.KeepAlive(this);
			}
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// Both branches only forward to the base; this class releases nothing of its own
			// first.
			if (disposing)
			{
				try
				{
				}
				finally
				{
					// Called from finally, so the base's disposal runs even if the try block
					// throws.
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
