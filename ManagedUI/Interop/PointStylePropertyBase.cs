/*
 * Holds the editing state of one point-style value. Commands forward EnterKey and Delete to the
 * host, the flag properties are plain stored values, and there are standard and recent value
 * collections. Two value observers watch the host lists named StandardValues and RecentValues and
 * call the abstract AddCollectionValue and RemoveCollectionValue, which derived types implement by
 * reading each element's value. Dispose first releases and resets both observers, then lets the
 * base release the model, and only then disposes the observer handles.
 */
using NativeLayouts;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public abstract class PointStylePropertyBase : ObservableViewModel, IDisposable
	{
		private bool m_IsDisposed;

		private ICommand m_EnterKeyCommand;

		private ICommand m_DeleteCommand;

		private PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle m_Value;

		private ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle> m_StandardValues;

		private ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle> m_RecentValues;

		private readonly PointStyleValuesObserverHandle m_spStandardValuesObserver;

		private readonly PointStyleValuesObserverHandle m_spRecentValuesObserver;

		/// <summary>
		/// Called for each element that the standard or recent list observer reports as added. The
		/// override decides which value the element stands for.
		/// </summary>
		protected abstract unsafe void AddCollectionValue(ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle> collection, NativePointStyle* spValue);

		protected abstract unsafe void RemoveCollectionValue(ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle> collection, NativePointStyle* spValue);

		/// <summary>
		/// Creates the editor's commands and fills its standard and recent values from the host's
		/// lists of those names; the value observers keep them in step with the host.
		/// </summary>
		protected unsafe PointStylePropertyBase(Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle* model)
			: base(model)
		{
			// Both command lambdas capture this host wrapper and use it each time a command runs.
			NativeHost.HostModel host = NativeHost.Native.Of(model);
			m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
			RegisterPropertyDestroyer(DestroyEnterKeyCommandProperty);
			m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
			// The collections must exist before the observers are registered, because the observer
			// callbacks add to them. If the observers report elements during this constructor, the
			// derived overrides run before the derived constructor body.
			m_StandardValues = new ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle>();
			m_RecentValues = new ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle>();
			// The lambdas read m_StandardValues and m_RecentValues at each callback. After a
			// setter replaces a collection, later host changes go to the new one.
			m_spStandardValuesObserver = new PointStyleValuesObserverHandle(Module1.ObserveValues<NativeValueList, NativePointStyle>(model, "StandardValues", spValue => AddCollectionValue(m_StandardValues, spValue), spValue => RemoveCollectionValue(m_StandardValues, spValue)));
			m_spRecentValuesObserver = new PointStyleValuesObserverHandle(Module1.ObserveValues<NativeValueList, NativePointStyle>(model, "RecentValues", spValue => AddCollectionValue(m_RecentValues, spValue), spValue => RemoveCollectionValue(m_RecentValues, spValue)));
		}

		/// <summary>
		/// Each native value list is handed to Module1.Release before its observer is reset, so the
		/// reset cannot release a list that is still in use.
		/// </summary>
		private unsafe void DisposeManaged()
		{
			// A second call returns here, so each list is released and reset only once.
			if (m_IsDisposed)
			{
				return;
			}
			Module1.Release(m_spStandardValuesObserver.op_MemberSelection());
			m_spStandardValuesObserver.reset();
			Module1.Release(m_spRecentValuesObserver.op_MemberSelection());
			m_spRecentValuesObserver.reset();
			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
		}

		private void DisposeUnmanaged()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// With A_0 true, the order is: this object's observers are released, the base runs the
			// destroyers and frees the model and its observer, then the recent and standard
			// observer handles are disposed. Each step sits in a finally, so later steps still run
			// after a throw.
			if (A_0)
			{
				try
				{
					DisposeManaged();
				}
				finally
				{
					try
					{
						base.Dispose(A_0);
					}
					finally
					{
						try
						{
							m_spRecentValuesObserver.Dispose();
						}
						finally
						{
							m_spStandardValuesObserver.Dispose();
						}
					}
				}
			}
			else
			{
				try
				{
					DisposeUnmanaged();
				}
				finally
				{
					base.Dispose(A_0);
				}
			}
		}

		[DisplayName("EnterKeyCommand")]
		[Category("EditableValue")]
		public ICommand EnterKeyCommand
		{
			get
			{
				return m_EnterKeyCommand;
			}
		}

		private void DestroyEnterKeyCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand enterKeyCommand = m_EnterKeyCommand;
			m_EnterKeyCommand = null;
			RaisePropertyChanged("EnterKeyCommand");
			// The command is cleared and announced before disposal, so bindings drop it before it
			// is disposed.
			IDisposable disposable = enterKeyCommand as IDisposable;
			if (disposable != null)
			{

				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		[DisplayName("DeleteCommand")]
		[Category("EditableValue")]
		public ICommand DeleteCommand
		{
			get
			{
				return m_DeleteCommand;
			}
		}

		[Category("EditableValue")]
		public virtual PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

		[Category("EditableValue")]
		public bool IsEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)] get;
			[param: MarshalAs(UnmanagedType.U1)] set;
		}

		[Category("EditableValue")]
		public bool IsReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)] get;
			[param: MarshalAs(UnmanagedType.U1)] set;
		}

		[Category("EditableValue")]
		public bool IsHardLocked
		{
			[return: MarshalAs(UnmanagedType.U1)] get;
			[param: MarshalAs(UnmanagedType.U1)] set;
		}

		[Category("EditableValue")]
		public bool IsSoftLocked
		{
			[return: MarshalAs(UnmanagedType.U1)] get;
			[param: MarshalAs(UnmanagedType.U1)] set;
		}

		[Category("EditableValue")]
		public bool HasSyntaxError
		{
			[return: MarshalAs(UnmanagedType.U1)] get;
			[param: MarshalAs(UnmanagedType.U1)] set;
		}

		[Category("EditableValue")]
		public bool HasValue
		{
			[return: MarshalAs(UnmanagedType.U1)] get;
			[param: MarshalAs(UnmanagedType.U1)] set;
		}

		[Category("EditableValue")]
		public ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle> StandardValues
		{
			get
			{
				return m_StandardValues;
			}
			set
			{
				m_StandardValues = value;
			}
		}

		[Category("EditableValue")]
		public bool UseRecentValues
		{
			[return: MarshalAs(UnmanagedType.U1)] get;
			[param: MarshalAs(UnmanagedType.U1)] set;
		}

		[Category("EditableValue")]
		public bool CanRemoveRecentValues
		{
			[return: MarshalAs(UnmanagedType.U1)] get;
			[param: MarshalAs(UnmanagedType.U1)] set;
		}

		[Category("EditableValue")]
		public ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle> RecentValues
		{
			get
			{
				return m_RecentValues;
			}
			set
			{
				m_RecentValues = value;
			}
		}

		protected virtual string DebuggerDisplay
		{
			get
			{
				// The text of Value is wrapped in braces, so StandardPoint shows as
				// {StandardPoint}. Value is virtual, so a derived override reads the host when the
				// debugger evaluates this.
				string debuggerDisplay;
				string text = "}";
				debuggerDisplay = Value.ToString();
				string result = "{" + debuggerDisplay + text;
				GC.KeepAlive(this);
				return result;
			}
		}
	}
}
