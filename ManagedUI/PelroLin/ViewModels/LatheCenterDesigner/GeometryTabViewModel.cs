/*
 * Builds the view model for the lathe center designer's geometry tab over a native tab model. The
 * constructor creates fifteen commands, each running one named host operation. It also creates
 * taper and point style editors, taper size and gauge length editors, and a segment list, each
 * from the host child of the same name, and registers one destroyer per member. Each destroyer
 * takes its member's value and sets the field to null. It then raises PropertyChanged with the
 * member's name and disposes the old value. The two nested editor classes only add a disposal flag
 * to their bases.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;

namespace PelroLin.ViewModels.LatheCenterDesigner
{
	public class GeometryTabViewModel : global::ManagedUI.Interop.NativeGeometryTabViewModelBase
	{
		/// <summary>
		/// Set on the first explicit dispose; base.Dispose runs whether or not it was already set.
		/// </summary>
		bool			                 m_IsDisposed;
		/// <summary>
		/// Command fields, each filled in the constructor and set to null by its destroyer, after
		/// which its getter returns null.
		/// </summary>
		global::System.Windows.Input.ICommand m_ImportGeometryFromFileCommand;
		global::System.Windows.Input.ICommand m_ImportGeometryFromLibraryCommand;
		global::System.Windows.Input.ICommand m_ImportGeometryFromLevelCommand;
		global::System.Windows.Input.ICommand m_ExportGeometryToLevelCommand;
		global::System.Windows.Input.ICommand m_GaugeLengthGotFocusCommand;
		global::System.Windows.Input.ICommand m_GaugeLengthLostFocusCommand;
		global::System.Windows.Input.ICommand m_AddSegmentCommand;
		global::System.Windows.Input.ICommand m_ClearAllSegmentsCommand;
		global::System.Windows.Input.ICommand m_MoveToTopCommand;
		global::System.Windows.Input.ICommand m_MoveToBottomCommand;
		global::System.Windows.Input.ICommand m_MoveUpCommand;
		global::System.Windows.Input.ICommand m_MoveDownCommand;
		global::System.Windows.Input.ICommand m_InsertAboveCommand;
		global::System.Windows.Input.ICommand m_InsertBelowCommand;
		global::System.Windows.Input.ICommand m_RemoveSegmentCommand;
		/// <summary>
		/// Editor and list fields; like the commands, each comes from a named host child and is
		/// cleared by its own destroyer.
		/// </summary>
		global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.EditableTaperStyleViewModel m_DefineTaperStyleAs;
		global::ManagedUI.Interop.EditableDoubleViewModel m_TaperSize;
		global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.EditablePointStyleViewModel m_DefinePointStyleAs;
		global::ManagedUI.Interop.EditableDoubleViewModel m_GaugeLength;
		global::ManagedUI.Interop.SegmentCollection m_Segments;

		/// <summary>
		/// Explicit values fix the int behind each name. An int outside 0 to 3 still casts to
		/// TaperStyle without error but matches no named member.
		/// </summary>
		public enum TaperStyle : int
		{
			StraightShank = 0,
			Morse = 1,
			Jarno = 2,
			BrownAndSharpe = 3,
		}
		/// <summary>
		/// Eight point styles numbered 0 to 7; as with TaperStyle, the explicit numbers, not the
		/// order of the members, define each value.
		/// </summary>
		public enum PointStyle : int
		{
			StandardPoint = 0,
			Bullnose = 1,
			LongPoint = 2,
			CarbideTipPoint = 3,
			PipeNose = 4,
			TracerPoint = 5,
			CenterExtractor = 6,
			Interchangable = 7,
		}

		/// <summary>
		/// Creates the commands, the editors, the values and the segment list over the host's
		/// geometry tab; each is released by its destroyer. The commands are host work.
		/// </summary>
		public unsafe GeometryTabViewModel(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab* model)
			: base(model)
		{
			// One host model for the whole tab. Every command closure below captures it, so a
			// command keeps calling this host for as long as the command is referenced.
			global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
			// Each command's action is host.Invoke with an operation name and no argument, and
			// each destroyer is registered right after its field is set.
			m_ImportGeometryFromFileCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ImportGeometryFromFile"));
			RegisterPropertyDestroyer(DestroyImportGeometryFromFileCommandProperty);
			m_ImportGeometryFromLibraryCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ImportGeometryFromLibrary"));
			RegisterPropertyDestroyer(DestroyImportGeometryFromLibraryCommandProperty);
			m_ImportGeometryFromLevelCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ImportGeometryFromLevel"));
			RegisterPropertyDestroyer(DestroyImportGeometryFromLevelCommandProperty);
			m_ExportGeometryToLevelCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ExportGeometryToLevel"));
			RegisterPropertyDestroyer(DestroyExportGeometryToLevelCommandProperty);
			m_GaugeLengthGotFocusCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("GaugeLengthGotFocus"));
			RegisterPropertyDestroyer(DestroyGaugeLengthGotFocusCommandProperty);
			m_GaugeLengthLostFocusCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("GaugeLengthLostFocus"));
			RegisterPropertyDestroyer(DestroyGaugeLengthLostFocusCommandProperty);
			m_AddSegmentCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("AddSegment"));
			RegisterPropertyDestroyer(DestroyAddSegmentCommandProperty);
			m_ClearAllSegmentsCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ClearAllSegments"));
			RegisterPropertyDestroyer(DestroyClearAllSegmentsCommandProperty);
			m_MoveToTopCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("MoveToTop"));
			RegisterPropertyDestroyer(DestroyMoveToTopCommandProperty);
			m_MoveToBottomCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("MoveToBottom"));
			RegisterPropertyDestroyer(DestroyMoveToBottomCommandProperty);
			m_MoveUpCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("MoveUp"));
			RegisterPropertyDestroyer(DestroyMoveUpCommandProperty);
			m_MoveDownCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("MoveDown"));
			RegisterPropertyDestroyer(DestroyMoveDownCommandProperty);
			m_InsertAboveCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("InsertAbove"));
			RegisterPropertyDestroyer(DestroyInsertAboveCommandProperty);
			m_InsertBelowCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("InsertBelow"));
			RegisterPropertyDestroyer(DestroyInsertBelowCommandProperty);
			m_RemoveSegmentCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("RemoveSegment"));
			RegisterPropertyDestroyer(DestroyRemoveSegmentCommandProperty);
			// The style editors get a typed pointer from Native.Wrap over the child, while the
			// double editors below take host.Child as it is.
			m_DefineTaperStyleAs = new EditableTaperStyleViewModel(global::NativeHost.Native.Wrap<global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle>(host.Child("DefineTaperStyleAs")));
			RegisterPropertyDestroyer(DestroyDefineTaperStyleAsProperty);
			m_TaperSize = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("TaperSize"));
			RegisterPropertyDestroyer(DestroyTaperSizeProperty);
			m_DefinePointStyleAs = new EditablePointStyleViewModel(global::NativeHost.Native.Wrap<global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle>(host.Child("DefinePointStyleAs")));
			RegisterPropertyDestroyer(DestroyDefinePointStyleAsProperty);
			m_GaugeLength = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("GaugeLength"));
			RegisterPropertyDestroyer(DestroyGaugeLengthProperty);
			// SetSegmentCollection fills m_Segments through its ref argument from the wrapped
			// Segments child; its destroyer is registered only after the field is set.
			SetSegmentCollection(ref m_Segments, global::NativeHost.Native.Wrap<global::Cnc.Tool.Applets.Observable.ISegmentCollection>(host.Child("Segments")));
			RegisterPropertyDestroyer(DestroySegmentsProperty);
		}

		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose (
			[global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing
			)
		{
			// An explicit dispose sets the flag and then calls base.Dispose(true) in finally, so
			// the base cleanup runs even if the flag step throws.
			if (disposing)
			{
				try
				{
					if ( !m_IsDisposed )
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
				// Finalizer path: this class has nothing of its own to release, so the base
				// receives disposing false.
				try
				{
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("ImportGeometryFromFileCommand")]
public global::System.Windows.Input.ICommand ImportGeometryFromFileCommand
{
	// Returns null once DestroyImportGeometryFromFileCommandProperty has run; executing the
	// command runs ImportGeometryFromFile on the host.
	get
	{
		return (global::System.Windows.Input.ICommand) m_ImportGeometryFromFileCommand;
	}
}
private void DestroyImportGeometryFromFileCommandProperty ()
{
	// The field is set to null before PropertyChanged, so a handler that reads the property gets
	// null. The old command is disposed only after the handlers have run, so no handler reaches a
	// disposed object through the property.
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_ImportGeometryFromFileCommand;
	m_ImportGeometryFromFileCommand = (global::System.Windows.Input.ICommand) null;
	RaisePropertyChanged("ImportGeometryFromFileCommand");
	// The type test covers both a command that does not implement IDisposable and a null field;
	// either way Dispose is skipped.
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	// Keeps this object reachable until the destroyer has finished.
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("ImportGeometryFromLibraryCommand")]
public global::System.Windows.Input.ICommand ImportGeometryFromLibraryCommand
{
	// Executing it runs ImportGeometryFromLibrary on the host.
	get
	{
		return (global::System.Windows.Input.ICommand) m_ImportGeometryFromLibraryCommand;
	}
}
private void DestroyImportGeometryFromLibraryCommandProperty ()
{
	m_InPropertyDestroyer = true;
	// The old command is taken into a local first so it can still be disposed after the field is
	// cleared.
	global::System.Object Local_Value = (global::System.Object) m_ImportGeometryFromLibraryCommand;
	m_ImportGeometryFromLibraryCommand = (global::System.Windows.Input.ICommand) null;
	// The string must equal the property name, or bindings on ImportGeometryFromLibraryCommand
	// would not see it become null.
	RaisePropertyChanged("ImportGeometryFromLibraryCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("ImportGeometryFromLevelCommand")]
public global::System.Windows.Input.ICommand ImportGeometryFromLevelCommand
{
	// Executing it runs the host's ImportGeometryFromLevel operation.
	get
	{
		return (global::System.Windows.Input.ICommand) m_ImportGeometryFromLevelCommand;
	}
}
private void DestroyImportGeometryFromLevelCommandProperty ()
{
	// m_InPropertyDestroyer is set before the field changes or any listener runs.
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_ImportGeometryFromLevelCommand;
	m_ImportGeometryFromLevelCommand = (global::System.Windows.Input.ICommand) null;
	RaisePropertyChanged("ImportGeometryFromLevelCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("ExportGeometryToLevelCommand")]
public global::System.Windows.Input.ICommand ExportGeometryToLevelCommand
{
	// Executing it runs ExportGeometryToLevel on the host.
	get
	{
		return (global::System.Windows.Input.ICommand) m_ExportGeometryToLevelCommand;
	}
}
private void DestroyExportGeometryToLevelCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_ExportGeometryToLevelCommand;
	m_ExportGeometryToLevelCommand = (global::System.Windows.Input.ICommand) null;
	// Listeners see ExportGeometryToLevelCommand as null before the old command is disposed.
	RaisePropertyChanged("ExportGeometryToLevelCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("GaugeLengthGotFocusCommand")]
public global::System.Windows.Input.ICommand GaugeLengthGotFocusCommand
{
	// Executing it runs the host's GaugeLengthGotFocus operation; this command is separate from
	// the GaugeLength editor and holds no reference to it.
	get
	{
		return (global::System.Windows.Input.ICommand) m_GaugeLengthGotFocusCommand;
	}
}
private void DestroyGaugeLengthGotFocusCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_GaugeLengthGotFocusCommand;
	m_GaugeLengthGotFocusCommand = (global::System.Windows.Input.ICommand) null;
	// The notification names GaugeLengthGotFocusCommand, the property whose field has just been
	// cleared.
	RaisePropertyChanged("GaugeLengthGotFocusCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("GaugeLengthLostFocusCommand")]
public global::System.Windows.Input.ICommand GaugeLengthLostFocusCommand
{
	// Executing it runs GaugeLengthLostFocus on the host, the counterpart operation to
	// GaugeLengthGotFocus.
	get
	{
		return (global::System.Windows.Input.ICommand) m_GaugeLengthLostFocusCommand;
	}
}
private void DestroyGaugeLengthLostFocusCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_GaugeLengthLostFocusCommand;
	m_GaugeLengthLostFocusCommand = (global::System.Windows.Input.ICommand) null;
	RaisePropertyChanged("GaugeLengthLostFocusCommand");
	// As in the other command destroyers, only a value that implements IDisposable is disposed.
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("AddSegmentCommand")]
public global::System.Windows.Input.ICommand AddSegmentCommand
{
	// Executing it runs AddSegment on the host; the command itself never touches m_Segments.
	get
	{
		return (global::System.Windows.Input.ICommand) m_AddSegmentCommand;
	}
}
private void DestroyAddSegmentCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_AddSegmentCommand;
	m_AddSegmentCommand = (global::System.Windows.Input.ICommand) null;
	RaisePropertyChanged("AddSegmentCommand");
	// A null field, as left by an earlier run, fails the type test, so the old command is not
	// disposed twice.
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("ClearAllSegmentsCommand")]
public global::System.Windows.Input.ICommand ClearAllSegmentsCommand
{
	// Executing it runs ClearAllSegments on the host.
	get
	{
		return (global::System.Windows.Input.ICommand) m_ClearAllSegmentsCommand;
	}
}
private void DestroyClearAllSegmentsCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_ClearAllSegmentsCommand;
	m_ClearAllSegmentsCommand = (global::System.Windows.Input.ICommand) null;
	// Bindings on ClearAllSegmentsCommand see null before the old command is disposed.
	RaisePropertyChanged("ClearAllSegmentsCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("MoveToTopCommand")]
public global::System.Windows.Input.ICommand MoveToTopCommand
{
	// Executing it runs MoveToTop on the host. It passes no segment, so which segment moves is
	// decided on the host side; the same holds for the move, insert and remove commands below.
	get
	{
		return (global::System.Windows.Input.ICommand) m_MoveToTopCommand;
	}
}
private void DestroyMoveToTopCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_MoveToTopCommand;
	m_MoveToTopCommand = (global::System.Windows.Input.ICommand) null;
	// Raised after the field is cleared, so a handler reading MoveToTopCommand gets null.
	RaisePropertyChanged("MoveToTopCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("MoveToBottomCommand")]
public global::System.Windows.Input.ICommand MoveToBottomCommand
{
	// Executing it runs MoveToBottom on the host.
	get
	{
		return (global::System.Windows.Input.ICommand) m_MoveToBottomCommand;
	}
}
private void DestroyMoveToBottomCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_MoveToBottomCommand;
	m_MoveToBottomCommand = (global::System.Windows.Input.ICommand) null;
	// The old MoveToBottom command is disposed only after this notification returns.
	RaisePropertyChanged("MoveToBottomCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("MoveUpCommand")]
public global::System.Windows.Input.ICommand MoveUpCommand
{
	// Executing it runs MoveUp on the host.
	get
	{
		return (global::System.Windows.Input.ICommand) m_MoveUpCommand;
	}
}
private void DestroyMoveUpCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_MoveUpCommand;
	m_MoveUpCommand = (global::System.Windows.Input.ICommand) null;
	// Notification for MoveUpCommand after its field is cleared.
	RaisePropertyChanged("MoveUpCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("MoveDownCommand")]
public global::System.Windows.Input.ICommand MoveDownCommand
{
	// Executing it runs MoveDown on the host.
	get
	{
		return (global::System.Windows.Input.ICommand) m_MoveDownCommand;
	}
}
private void DestroyMoveDownCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_MoveDownCommand;
	m_MoveDownCommand = (global::System.Windows.Input.ICommand) null;
	// Notification for MoveDownCommand, ahead of disposing the old command.
	RaisePropertyChanged("MoveDownCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("InsertAboveCommand")]
public global::System.Windows.Input.ICommand InsertAboveCommand
{
	// Executing it runs InsertAbove on the host.
	get
	{
		return (global::System.Windows.Input.ICommand) m_InsertAboveCommand;
	}
}
private void DestroyInsertAboveCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_InsertAboveCommand;
	m_InsertAboveCommand = (global::System.Windows.Input.ICommand) null;
	// Handlers see InsertAboveCommand as null from this point.
	RaisePropertyChanged("InsertAboveCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("InsertBelowCommand")]
public global::System.Windows.Input.ICommand InsertBelowCommand
{
	// Executing it runs InsertBelow on the host.
	get
	{
		return (global::System.Windows.Input.ICommand) m_InsertBelowCommand;
	}
}
private void DestroyInsertBelowCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_InsertBelowCommand;
	m_InsertBelowCommand = (global::System.Windows.Input.ICommand) null;
	// Notification for InsertBelowCommand, ahead of disposing the old command.
	RaisePropertyChanged("InsertBelowCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a command
/// </summary>
[global::System.ComponentModel.DisplayNameAttribute("RemoveSegmentCommand")]
public global::System.Windows.Input.ICommand RemoveSegmentCommand
{
	// Executing it runs RemoveSegment on the host.
	get
	{
		return (global::System.Windows.Input.ICommand) m_RemoveSegmentCommand;
	}
}
private void DestroyRemoveSegmentCommandProperty ()
{
	m_InPropertyDestroyer = true;
	global::System.Object Local_Value = (global::System.Object) m_RemoveSegmentCommand;
	m_RemoveSegmentCommand = (global::System.Windows.Input.ICommand) null;
	// Bindings on RemoveSegmentCommand see null before the old command is disposed.
	RaisePropertyChanged("RemoveSegmentCommand");
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		global::System.IDisposable d = (global::System.IDisposable) Local_Value;
		d.Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a complex value
/// </summary>
public global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.EditableTaperStyleViewModel DefineTaperStyleAs
{
	// The taper style editor built over the DefineTaperStyleAs child; null after its destroyer has
	// run.
	get
	{
		return m_DefineTaperStyleAs;
	}
}
private void DestroyDefineTaperStyleAsProperty ()
{
	m_InPropertyDestroyer = true;
	global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.EditableTaperStyleViewModel Local_Value = (global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.EditableTaperStyleViewModel) m_DefineTaperStyleAs;
	m_DefineTaperStyleAs = (global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.EditableTaperStyleViewModel) null;
	RaisePropertyChanged("DefineTaperStyleAs");
	// Disposed only if the editor object implements IDisposable; a null value fails the test and
	// is skipped.
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		((global::System.IDisposable) Local_Value).Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a complex value
/// </summary>
public global::ManagedUI.Interop.EditableDoubleViewModel TaperSize
{
	get
	{
		// The editor over the TaperSize child; null after its destroyer has run.
		return m_TaperSize;
	}
}
private void DestroyTaperSizeProperty ()
{
	m_InPropertyDestroyer = true;
	global::ManagedUI.Interop.EditableDoubleViewModel Local_Value = (global::ManagedUI.Interop.EditableDoubleViewModel) m_TaperSize;
	m_TaperSize = (global::ManagedUI.Interop.EditableDoubleViewModel) null;
	RaisePropertyChanged("TaperSize");
	// Unlike the style editors, the double editors are cast to IDisposable after a null check, so
	// a non-null value must implement IDisposable or the cast throws.
	if (Local_Value != null)
	{
		((global::System.IDisposable) Local_Value).Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a complex value
/// </summary>
public global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.EditablePointStyleViewModel DefinePointStyleAs
{
	get
	{
		// The point style editor built over the DefinePointStyleAs child.
		return m_DefinePointStyleAs;
	}
}
private void DestroyDefinePointStyleAsProperty ()
{
	m_InPropertyDestroyer = true;
	global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.EditablePointStyleViewModel Local_Value = (global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.EditablePointStyleViewModel) m_DefinePointStyleAs;
	m_DefinePointStyleAs = (global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.EditablePointStyleViewModel) null;
	RaisePropertyChanged("DefinePointStyleAs");
	// Same type test as the taper style editor: a null or non-disposable value is left alone.
	if ((global::System.Object) Local_Value is global::System.IDisposable)
	{
		((global::System.IDisposable) Local_Value).Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets a complex value
/// </summary>
public global::ManagedUI.Interop.EditableDoubleViewModel GaugeLength
{
	get
	{
		// The editor over the GaugeLength child; the two gauge length focus commands are separate
		// members.
		return m_GaugeLength;
	}
}
private void DestroyGaugeLengthProperty ()
{
	m_InPropertyDestroyer = true;
	global::ManagedUI.Interop.EditableDoubleViewModel Local_Value = (global::ManagedUI.Interop.EditableDoubleViewModel) m_GaugeLength;
	m_GaugeLength = (global::ManagedUI.Interop.EditableDoubleViewModel) null;
	RaisePropertyChanged("GaugeLength");
	// Same null check and cast as TaperSize.
	if (Local_Value != null)
	{
		((global::System.IDisposable) Local_Value).Dispose();
	}
	global::System.GC.KeepAlive(this);
}

///<summary>
/// Gets an items collection
/// </summary>
public global::ManagedUI.Interop.SegmentCollection Segments
{
	get
	{
		// The segment list set by SetSegmentCollection; null after its destroyer has run.
		return m_Segments;
	}
}
private void DestroySegmentsProperty ()
{
	m_InPropertyDestroyer = true;
	global::ManagedUI.Interop.SegmentCollection Local_Value = m_Segments;
	m_Segments = null;
	// Listeners learn that Segments is null before the old list is disposed. The list's Dispose
	// then releases its host observer and disposes each segment it holds.
	RaisePropertyChanged("Segments");
	if (Local_Value != null)
	{
		((global::System.IDisposable) Local_Value).Dispose();
	}
	global::System.GC.KeepAlive(this);
}

		///<summary>Represents the view-model for the EditableTaperStyleViewModel class.</summary>
		public class EditableTaperStyleViewModel : global::ManagedUI.Interop.TaperStyleProperty
		{
			/// <summary>
			/// Set on the first explicit dispose of the editor; base.Dispose runs on every call
			/// either way.
			/// </summary>
			bool m_IsDisposed;

			/// <summary>
			/// Hands the typed taper style pointer straight to TaperStyleProperty; this class adds
			/// no state beyond its flag.
			/// </summary>
			public unsafe EditableTaperStyleViewModel(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle* model)
				: base(model)
			{
			}

			[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose (
				[global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing
				)
			{
				// The base cleanup sits in finally blocks, so it runs for both explicit and
				// finalizer disposal.
				if (disposing)
				{
					try
					{
						if ( !m_IsDisposed )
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
					}
					finally
					{
						base.Dispose(false);
					}
				}
			}
		}
		
		///<summary>Represents the view-model for the EditablePointStyleViewModel class.</summary>
		public class EditablePointStyleViewModel : global::ManagedUI.Interop.PointStyleProperty
		{
			/// <summary>
			/// Same role as the flag in the taper style editor.
			/// </summary>
			bool m_IsDisposed;

			/// <summary>
			/// Hands the typed point style pointer straight to PointStyleProperty.
			/// </summary>
			public unsafe EditablePointStyleViewModel(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle* model)
				: base(model)
			{
			}

			[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose (
				[global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing
				)
			{
				// Same pattern as the taper style editor: set the flag, then call
				// base.Dispose(true) in finally.
				if (disposing)
				{
					try
					{
						if ( !m_IsDisposed )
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
					}
					finally
					{
						base.Dispose(false);
					}
				}
			}
		}
	}
}
