/*
 * Backs a three-tab holder designer wizard over a native designer model reached through
 * NativeHost. Most commands forward a name to host.Invoke. Only Back and Next decide locally, from
 * SelectedTab, which is read and written on the host, and from MaxWizardTabIndex. Editable values,
 * the segment collection and the two connections wrap host children, and each property object gets
 * a destroyer registered with the base class. m_TabValidFunctions holds one check per DesignerTab,
 * in tab order. UpdateMaxWizardTabIndex reruns the checks when the manufacturer code, the units or
 * either connection changes, and stores the first failing index, which limits how far Next can go.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Input;

using ManagedUI.Interop;

using Cnc.Tool.Applets.MillToolDesigner.Observable;

using MCCoreBase.ViewModels;

namespace PelroLin.ViewModels.MillHolderDesigner
{
	public partial class DesignerViewModel : ManagedUI.Interop.NativeModelViewModelBase2
	{
		/// <summary>
		/// Creates the commands, the component, geometry and connection values, the segment list
		/// and the tab validators over the host's designer; each is released by its destroyer. The
		/// geometry commands are host work. A change of a validated value updates how far the
		/// wizard may go.
		/// </summary>
		public unsafe DesignerViewModel(Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner* model)
			: base(model)
		{
			// Every command lambda captures this host; the name passed to Invoke is the only thing
			// that differs between them.
			NativeHost.HostModel host = NativeHost.Native.Of(model);
			m_ImportGeometryFromFileCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ImportGeometryFromFile"));
			RegisterPropertyDestroyer(DestroyImportGeometryFromFileCommandProperty);
			m_ImportGeometryFromLibraryCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ImportGeometryFromLibrary"));
			RegisterPropertyDestroyer(DestroyImportGeometryFromLibraryCommandProperty);
			m_ImportGeometryFromCatalogCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ImportGeometryFromCatalog"));
			RegisterPropertyDestroyer(DestroyImportGeometryFromCatalogCommandProperty);
			m_ImportGeometryFromLevelCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ImportGeometryFromLevel"));
			RegisterPropertyDestroyer(DestroyImportGeometryFromLevelCommandProperty);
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
			m_ExportGeometryToLevelCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ExportGeometryToLevel"));
			RegisterPropertyDestroyer(DestroyExportGeometryToLevelCommandProperty);
			m_NameGotFocusCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("NameGotFocus"));
			RegisterPropertyDestroyer(DestroyNameGotFocusCommandProperty);
			// Back and Next get a can-execute check, unlike the host commands above, which are
			// built from the execute action alone.
			m_WizardBackCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(OnWizardBackCommand, CanWizardBackCommand);
			RegisterPropertyDestroyer(DestroyWizardBackCommandProperty);
			m_WizardNextCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(OnWizardNextCommand, CanWizardNextCommand);
			RegisterPropertyDestroyer(DestroyWizardNextCommandProperty);
			// CatalogManufacturers, DefineUnitsAs, DefineGeometryAs, Segments and both connections
			// wrap their host child in a typed interface through NativeHost.Native.Wrap;
			// ManufacturerCode and ShowComponentTabWarning take the child as is.
			m_CatalogManufacturers = new CatalogManufacturerListViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.ICatalogManufacturerList>(host.Child("CatalogManufacturers")));
			RegisterPropertyDestroyer(DestroyCatalogManufacturersProperty);
			m_ManufacturerCode = new EditableStringViewModel(host.Child("ManufacturerCode"));
			RegisterPropertyDestroyer(DestroyManufacturerCodeProperty);
			m_ShowComponentTabWarning = new EditableBoolViewModel(host.Child("ShowComponentTabWarning"));
			RegisterPropertyDestroyer(DestroyShowComponentTabWarningProperty);
			m_DefineUnitsAs = new EditableUnitSystemViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner.IEditableUnitSystem>(host.Child("DefineUnitsAs")));
			RegisterPropertyDestroyer(DestroyDefineUnitsAsProperty);
			m_DefineGeometryAs = new EditableGeometrySourceViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner.IEditableGeometrySource>(host.Child("DefineGeometryAs")));
			RegisterPropertyDestroyer(DestroyDefineGeometryAsProperty);
			// SetSegmentCollection fills m_Segments through the ref argument rather than by an
			// assignment here.
			SetSegmentCollection(ref m_Segments, NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.ISegmentCollection>(host.Child("Segments")));
			RegisterPropertyDestroyer(DestroySegmentsProperty);
			m_MachineSideConnection = new ConnectionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IConnection>(host.Child("MachineSideConnection")));
			RegisterPropertyDestroyer(DestroyMachineSideConnectionProperty);
			m_WorkpieceSideConnection = new ConnectionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IConnection>(host.Child("WorkpieceSideConnection")));
			RegisterPropertyDestroyer(DestroyWorkpieceSideConnectionProperty);
			// Order must match DesignerTab (index 0 Component, 1 Geometry, 2 Connections), because
			// indexes into this list are compared with SelectedTab.
			m_TabValidFunctions = new List<Func<bool>> { IsComponentTabValid, IsGeometryTabValid, IsConnectionsTabValid };
			// Only the values the component and connection checks read are watched; the geometry
			// check reads nothing, so no source is watched for it.
			m_ManufacturerCode.PropertyChanged += UpdateMaxWizardTabIndex;
			m_DefineUnitsAs.PropertyChanged += UpdateMaxWizardTabIndex;
			m_MachineSideConnection.PropertyChanged += UpdateMaxWizardTabIndex;
			m_WorkpieceSideConnection.PropertyChanged += UpdateMaxWizardTabIndex;
			// Runs once now, after the list and the watched values exist, so MaxWizardTabIndex is
			// set before any change arrives; e is not read, so null is passed.
			UpdateMaxWizardTabIndex(this, null);
		}

		/// <summary>
		/// The wizard may go as far as the first tab that is not valid; with every tab valid there
		/// is no limit (null).
		/// </summary>
		private void UpdateMaxWizardTabIndex(object sender, PropertyChangedEventArgs e)
		{
			// FindIndex stops at the first check that returns false. Code and units valid but one
			// connection invalid gives 2; an invalid manufacturer code gives 0 whatever the
			// connections are; all valid gives -1, which becomes null.
			int firstInvalidTab = m_TabValidFunctions.FindIndex(isTabValid => !isTabValid());
			Nullable<int> maxWizardTabIndex = firstInvalidTab < 0 ? (Nullable<int>)null : firstInvalidTab;
			// Lifted comparison: null equals null and differs from any number, so the property and
			// its change event are set only on a real change.
			if (maxWizardTabIndex != m_MaxWizardTabIndex)
				MaxWizardTabIndex = maxWizardTabIndex;
		}

		/// <summary>
		/// The selected tab is the host's; the model observer raises its changes.
		/// </summary>
		public unsafe DesignerTab SelectedTab
		{
			// Each get and set goes to the host under the name SelectedTab; nothing is cached
			// here.
			get { return NativeHost.Native.Of(RawNativeModel).Get<DesignerTab>("SelectedTab"); }
			set { NativeHost.Native.Of(RawNativeModel)["SelectedTab"] = value; }
		}

		#region Destructor
		/// <summary>
		/// Own flag, set before the base dispose runs; the tab checks read it.
		/// </summary>
		private bool m_IsDisposed;

		private void CleanupResources()
		{
			if (m_IsDisposed) return;
			m_IsDisposed = true;
		}

		/// <summary>
		/// CleanupResources runs first, so m_IsDisposed is already true while the base class
		/// releases the properties; the finally makes base.Dispose(true) run even if
		/// CleanupResources throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					CleanupResources();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				// Without disposing, only the base class is called.
				base.Dispose(false);
			}
		}
		#endregion

		#region Commands

		#region ImportGeometryFromFileCommand
		private ICommand m_ImportGeometryFromFileCommand;
		[DisplayName("ImportGeometryFromFileCommand")]
		public ICommand ImportGeometryFromFileCommand { get { return m_ImportGeometryFromFileCommand; } }
		/// <summary>
		/// Clears the field and raises the change before disposing, so handlers read null. The
		/// command is disposed only if it implements IDisposable, since ICommand does not require
		/// it.
		/// </summary>
		private void DestroyImportGeometryFromFileCommandProperty() 
		{
			// Set here and not cleared, as in every other destroyer of this class.
			m_InPropertyDestroyer = true;
			ICommand value = m_ImportGeometryFromFileCommand;
			m_ImportGeometryFromFileCommand = null;
			RaisePropertyChanged("ImportGeometryFromFileCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion ImportGeometryFromFileCommand
		#region ImportGeometryFromLibraryCommand
		private ICommand m_ImportGeometryFromLibraryCommand;
		[DisplayName("ImportGeometryFromLibraryCommand")]
		public ICommand ImportGeometryFromLibraryCommand { get { return m_ImportGeometryFromLibraryCommand; } }
		private void DestroyImportGeometryFromLibraryCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_ImportGeometryFromLibraryCommand;
			m_ImportGeometryFromLibraryCommand = null;
			RaisePropertyChanged("ImportGeometryFromLibraryCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion ImportGeometryFromLibraryCommand
		#region ImportGeometryFromCatalogCommand
		private ICommand m_ImportGeometryFromCatalogCommand;
		[DisplayName("ImportGeometryFromCatalogCommand")]
		public ICommand ImportGeometryFromCatalogCommand { get { return m_ImportGeometryFromCatalogCommand; } }
		private void DestroyImportGeometryFromCatalogCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_ImportGeometryFromCatalogCommand;
			m_ImportGeometryFromCatalogCommand = null;
			RaisePropertyChanged("ImportGeometryFromCatalogCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion ImportGeometryFromCatalogCommand
		#region ImportGeometryFromLevelCommand
		private ICommand m_ImportGeometryFromLevelCommand;
		[DisplayName("ImportGeometryFromLevelCommand")]
		public ICommand ImportGeometryFromLevelCommand { get { return m_ImportGeometryFromLevelCommand; } }
		private void DestroyImportGeometryFromLevelCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_ImportGeometryFromLevelCommand;
			m_ImportGeometryFromLevelCommand = null;
			RaisePropertyChanged("ImportGeometryFromLevelCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion ImportGeometryFromLevelCommand
		#region AddSegmentCommand
		private ICommand m_AddSegmentCommand;
		[DisplayName("AddSegmentCommand")]
		public ICommand AddSegmentCommand { get { return m_AddSegmentCommand; } }
		private void DestroyAddSegmentCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_AddSegmentCommand;
			m_AddSegmentCommand = null;
			RaisePropertyChanged("AddSegmentCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion AddSegmentCommand
		#region ClearAllSegmentsCommand
		private ICommand m_ClearAllSegmentsCommand;
		[DisplayName("ClearAllSegmentsCommand")]
		public ICommand ClearAllSegmentsCommand { get { return m_ClearAllSegmentsCommand; } }
		/// <summary>
		/// Same steps as the other command destroyers: null the field, raise, then dispose if
		/// possible.
		/// </summary>
		private void DestroyClearAllSegmentsCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_ClearAllSegmentsCommand;
			m_ClearAllSegmentsCommand = null;
			RaisePropertyChanged("ClearAllSegmentsCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion ClearAllSegmentsCommand
		#region MoveToTopCommand
		private ICommand m_MoveToTopCommand;
		[DisplayName("MoveToTopCommand")]
		public ICommand MoveToTopCommand { get { return m_MoveToTopCommand; } }
		private void DestroyMoveToTopCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_MoveToTopCommand;
			m_MoveToTopCommand = null;
			RaisePropertyChanged("MoveToTopCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion MoveToTopCommand
		#region MoveToBottomCommand
		private ICommand m_MoveToBottomCommand;
		[DisplayName("MoveToBottomCommand")]
		public ICommand MoveToBottomCommand { get { return m_MoveToBottomCommand; } }
		private void DestroyMoveToBottomCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_MoveToBottomCommand;
			m_MoveToBottomCommand = null;
			RaisePropertyChanged("MoveToBottomCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion MoveToBottomCommand
		#region MoveUpCommand
		private ICommand m_MoveUpCommand;
		[DisplayName("MoveUpCommand")]
		public ICommand MoveUpCommand { get { return m_MoveUpCommand; } }
		private void DestroyMoveUpCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_MoveUpCommand;
			m_MoveUpCommand = null;
			RaisePropertyChanged("MoveUpCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion MoveUpCommand
		#region MoveDownCommand
		private ICommand m_MoveDownCommand;
		[DisplayName("MoveDownCommand")]
		public ICommand MoveDownCommand { get { return m_MoveDownCommand; } }
		private void DestroyMoveDownCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_MoveDownCommand;
			m_MoveDownCommand = null;
			RaisePropertyChanged("MoveDownCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion MoveDownCommand
		#region InsertAboveCommand
		private ICommand m_InsertAboveCommand;
		[DisplayName("InsertAboveCommand")]
		public ICommand InsertAboveCommand { get { return m_InsertAboveCommand; } }
		private void DestroyInsertAboveCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_InsertAboveCommand;
			m_InsertAboveCommand = null;
			RaisePropertyChanged("InsertAboveCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion InsertAboveCommand
		#region InsertBelowCommand
		private ICommand m_InsertBelowCommand;
		[DisplayName("InsertBelowCommand")]
		public ICommand InsertBelowCommand { get { return m_InsertBelowCommand; } }
		private void DestroyInsertBelowCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_InsertBelowCommand;
			m_InsertBelowCommand = null;
			RaisePropertyChanged("InsertBelowCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion InsertBelowCommand
		#region RemoveSegmentCommand
		private ICommand m_RemoveSegmentCommand;
		[DisplayName("RemoveSegmentCommand")]
		public ICommand RemoveSegmentCommand { get { return m_RemoveSegmentCommand; } }
		private void DestroyRemoveSegmentCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_RemoveSegmentCommand;
			m_RemoveSegmentCommand = null;
			RaisePropertyChanged("RemoveSegmentCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion RemoveSegmentCommand
		#region ExportGeometryToLevelCommand
		private ICommand m_ExportGeometryToLevelCommand;
		[DisplayName("ExportGeometryToLevelCommand")]
		public ICommand ExportGeometryToLevelCommand { get { return m_ExportGeometryToLevelCommand; } }
		private void DestroyExportGeometryToLevelCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_ExportGeometryToLevelCommand;
			m_ExportGeometryToLevelCommand = null;
			RaisePropertyChanged("ExportGeometryToLevelCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion ExportGeometryToLevelCommand
		#region NameGotFocusCommand
		private ICommand m_NameGotFocusCommand;
		[DisplayName("NameGotFocusCommand")]
		public ICommand NameGotFocusCommand { get { return m_NameGotFocusCommand; } }
		private void DestroyNameGotFocusCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_NameGotFocusCommand;
			m_NameGotFocusCommand = null;
			RaisePropertyChanged("NameGotFocusCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion NameGotFocusCommand
		#region WizardBackCommand
		private ICommand m_WizardBackCommand;
		[DisplayName("WizardBackCommand")]
		public ICommand WizardBackCommand { get { return m_WizardBackCommand; } }
		/// <summary>
		/// After this runs WizardBackCommand returns null, so a binding that reads it later gets no
		/// command.
		/// </summary>
		private void DestroyWizardBackCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_WizardBackCommand;
			m_WizardBackCommand = null;
			RaisePropertyChanged("WizardBackCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion WizardBackCommand
		#region WizardNextCommand
		private ICommand m_WizardNextCommand;
		[DisplayName("WizardNextCommand")]
		public ICommand WizardNextCommand { get { return m_WizardNextCommand; } }
		private void DestroyWizardNextCommandProperty() 
		{
			m_InPropertyDestroyer = true;
			ICommand value = m_WizardNextCommand;
			m_WizardNextCommand = null;
			RaisePropertyChanged("WizardNextCommand");
			IDisposable disposableValue = value as IDisposable;
			if (disposableValue != null) disposableValue.Dispose();
			GC.KeepAlive(this);
		}
		#endregion WizardNextCommand

		#region Command Methods

		/// <summary>
		/// Back is possible from Geometry or Connections; Component, value 0, is the first tab.
		/// </summary>
		private bool CanWizardBackCommand()
		{
			if (SelectedTab > DesignerTab.Component)
				return true;

			return false;
		}

		private void OnWizardBackCommand()
		{
			// The decrement reads SelectedTab from the host, subtracts one and writes it back, so
			// Connections (2) becomes Geometry (1). The repeated check stops a direct call on
			// Component from writing -1.
			if (SelectedTab > DesignerTab.Component)
				--SelectedTab;
		}

		private bool CanWizardNextCommand()
		{
			// With three checks the last tab index is 2; a null MaxWizardTabIndex, meaning every
			// tab is valid, is read as that index.
			int nMaxWizardTabIndex = m_TabValidFunctions.Count - 1;
			// Next needs the limit above the current tab and a later tab to move to. With the
			// manufacturer code invalid the limit is 0, so on Component 0 > 0 fails. With a
			// connection invalid the limit is 2, so on Geometry 2 > 1 and 1 ≠ 2 hold, and Next
			// reaches Connections, the first invalid tab, but no further.
			if (MaxWizardTabIndex.GetValueOrDefault(nMaxWizardTabIndex) > (int)SelectedTab && (int)SelectedTab != nMaxWizardTabIndex)
				return true;

			return false;
		}

		private void OnWizardNextCommand()
		{
			// Checked again because Execute can be called without a prior CanExecute.
			if (CanWizardNextCommand())
				++SelectedTab;
		}
		#endregion Command Methods
		#endregion Commands

		#region Properties
		#region CatalogManufacturers
		private CatalogManufacturerListViewModel m_CatalogManufacturers;
		public CatalogManufacturerListViewModel CatalogManufacturers
		{
			get { return m_CatalogManufacturers; }
		}
		/// <summary>
		/// These property objects are disposed directly, with no cast; only a null field is
		/// skipped.
		/// </summary>
		private void DestroyCatalogManufacturersProperty()
		{
			m_InPropertyDestroyer = true;
			CatalogManufacturerListViewModel value = m_CatalogManufacturers;
			m_CatalogManufacturers = null;
			RaisePropertyChanged("CatalogManufacturers");
			if (value != null) value.Dispose();
			GC.KeepAlive(this);
		}
		#endregion CatalogManufacturers
		#region ManufacturerCode
		private EditableStringViewModel m_ManufacturerCode;
		public EditableStringViewModel ManufacturerCode
		{
			get { return m_ManufacturerCode; }
		}
		/// <summary>
		/// IsComponentTabValid reads this field; m_IsDisposed keeps it from doing so once Dispose
		/// has started.
		/// </summary>
		private void DestroyManufacturerCodeProperty()
		{
			m_InPropertyDestroyer = true;
			EditableStringViewModel value = m_ManufacturerCode;
			m_ManufacturerCode = null;
			RaisePropertyChanged("ManufacturerCode");
			if (value != null) value.Dispose();
			GC.KeepAlive(this);
		}
		#endregion ManufacturerCode
		#region ShowComponentTabWarning
		private EditableBoolViewModel m_ShowComponentTabWarning;
		public EditableBoolViewModel ShowComponentTabWarning
		{
			get { return m_ShowComponentTabWarning; }
		}
		private void DestroyShowComponentTabWarningProperty()
		{
			m_InPropertyDestroyer = true;
			EditableBoolViewModel value = m_ShowComponentTabWarning;
			m_ShowComponentTabWarning = null;
			RaisePropertyChanged("ShowComponentTabWarning");
			if (value != null) value.Dispose();
			GC.KeepAlive(this);
		}
		#endregion ShowComponentTabWarning
		#region DefineUnitsAs
		private EditableUnitSystemViewModel m_DefineUnitsAs;
		public EditableUnitSystemViewModel DefineUnitsAs
		{
			get { return m_DefineUnitsAs; }
		}
		private void DestroyDefineUnitsAsProperty()
		{
			m_InPropertyDestroyer = true;
			EditableUnitSystemViewModel value = m_DefineUnitsAs;
			m_DefineUnitsAs = null;
			RaisePropertyChanged("DefineUnitsAs");
			if (value != null) value.Dispose();
			GC.KeepAlive(this);
		}
		#endregion DefineUnitsAs
		#region DefineGeometryAs
		private EditableGeometrySourceViewModel m_DefineGeometryAs;
		public EditableGeometrySourceViewModel DefineGeometryAs
		{
			get { return m_DefineGeometryAs; }
		}
		private void DestroyDefineGeometryAsProperty()
		{
			m_InPropertyDestroyer = true;
			EditableGeometrySourceViewModel value = m_DefineGeometryAs;
			m_DefineGeometryAs = null;
			RaisePropertyChanged("DefineGeometryAs");
			if (value != null) value.Dispose();
			GC.KeepAlive(this);
		}
		#endregion DefineGeometryAs
		#region Segments
		private SegmentCollection m_Segments;
		public SegmentCollection Segments
		{
			get { return m_Segments; }
		}
		/// <summary>
		/// Same order as the other destroyers: null the field, raise Segments, then dispose the old
		/// collection.
		/// </summary>
		private void DestroySegmentsProperty()
		{
			m_InPropertyDestroyer = true;
			SegmentCollection value = m_Segments;
			m_Segments = null;
			RaisePropertyChanged("Segments");
			if (value != null) value.Dispose();
			GC.KeepAlive(this);
		}
		#endregion Segments
		#region MachineSideConnection
		private ConnectionViewModel m_MachineSideConnection;
		public ConnectionViewModel MachineSideConnection
		{
			get { return m_MachineSideConnection; }
		}
		/// <summary>
		/// IsConnectionsTabValid reads both connection fields and is guarded by m_IsDisposed in the
		/// same way.
		/// </summary>
		private void DestroyMachineSideConnectionProperty()
		{
			m_InPropertyDestroyer = true;
			ConnectionViewModel value = m_MachineSideConnection;
			m_MachineSideConnection = null;
			RaisePropertyChanged("MachineSideConnection");
			if (value != null) value.Dispose();
			GC.KeepAlive(this);
		}
		#endregion MachineSideConnection
		#region WorkpieceSideConnection
		private ConnectionViewModel m_WorkpieceSideConnection;
		public ConnectionViewModel WorkpieceSideConnection
		{
			get { return m_WorkpieceSideConnection; }
		}
		private void DestroyWorkpieceSideConnectionProperty()
		{
			m_InPropertyDestroyer = true;
			ConnectionViewModel value = m_WorkpieceSideConnection;
			m_WorkpieceSideConnection = null;
			RaisePropertyChanged("WorkpieceSideConnection");
			if (value != null) value.Dispose();
			GC.KeepAlive(this);
		}
		#endregion WorkpieceSideConnection
		#region MaxWizardTabIndex
		/// <summary>
		/// Null means no tab is invalid. Otherwise it holds the index of the first invalid tab,
		/// which Next may reach but not pass.
		/// </summary>
		private Nullable<int> m_MaxWizardTabIndex;
		public Nullable<int> MaxWizardTabIndex
		{
			get { return m_MaxWizardTabIndex; }
			private set
			{
				// Raises on every set; UpdateMaxWizardTabIndex calls it only when the value
				// differs.
				m_MaxWizardTabIndex = value;
				RaisePropertyChanged("MaxWizardTabIndex");
			}
		}
		#endregion MaxWizardTabIndex
		#endregion Properties

		#region TabViewModelValidityMethods
		/// <summary>
		/// One check per tab in DesignerTab order, set once in the constructor.
		/// </summary>
		private List<Func<bool>> m_TabValidFunctions;

		/// <summary>
		/// Valid while the manufacturer code and the units are; a disposed designer is never valid.
		/// </summary>
		private bool IsComponentTabValid()
		{
			// Returns before reading ManufacturerCode or DefineUnitsAs, which the destroyers set
			// to null.
			if (m_IsDisposed)
				return false;
			// Short-circuits: the units are not checked once the manufacturer code is invalid.
			return !(ManufacturerCode.IsInvalid || DefineUnitsAs.IsInvalid);
		}

		/// <summary>
		/// Valid while both connections are; a disposed designer is never valid.
		/// </summary>
		private bool IsConnectionsTabValid()
		{
			if (m_IsDisposed)
				return false;
			// Either side being invalid makes the whole tab invalid.
			return !(MachineSideConnection.IsInvalid || WorkpieceSideConnection.IsInvalid);
		}

		/// <summary>
		/// Always true, so index 1 is never the first invalid tab, and UpdateMaxWizardTabIndex only
		/// yields 0, 2 or null.
		/// </summary>
		private bool IsGeometryTabValid()
		{
			return true;
		}
		#endregion TabViewModelValidityMethods
	}
}

namespace PelroLin.ViewModels.MillHolderDesigner
{
	public partial class DesignerViewModel
	{
		/// <summary>
		/// Values 0, 1 and 2 act as tab indexes for m_TabValidFunctions and the wizard commands;
		/// reordering them changes which check guards which tab.
		/// </summary>
		public enum DesignerTab : int
		{
			Component,
			Geometry,
			Connections
		}
		/// <summary>
		/// Backed by int, with values 0 to 2 in declared order.
		/// </summary>
		public enum GeometrySource : int
		{
			Model,
			Library,
			Level
		}
		/// <summary>
		/// Backed by a 16-bit short rather than int.
		/// </summary>
		public enum UnitSystem : short
		{
			US,
			Metric
		}
	}
}
namespace PelroLin.ViewModels.MillHolderDesigner
{
	public partial class DesignerViewModel
	{
		/// <summary>
		/// Wraps the host's editable unit system; its Dispose only sets its own flag before handing
		/// over to the base class.
		/// </summary>
		public class EditableUnitSystemViewModel : ManagedUI.Interop.AssignableUnitSystemValue
		{
			#region Destructor
			private bool m_IsDisposed;

			private void CleanupResources()
			{
				if (m_IsDisposed) return;
				m_IsDisposed = true;
			} 
			#endregion Destructor

			public unsafe EditableUnitSystemViewModel(Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner.IEditableUnitSystem* model)
				: base(model)
			{
			}

			/// <summary>
			/// The finally runs base.Dispose(true) even if CleanupResources throws; without
			/// disposing, only base.Dispose(false) runs, inside an empty try's finally.
			/// </summary>
			[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					try
					{
						CleanupResources();
					}
					finally
					{
						base.Dispose(true);
					}
				}
				else
				{
					try { }
					finally	{ base.Dispose(false); }
				}
			}
		}
	}
}

namespace PelroLin.ViewModels.MillHolderDesigner
{
	public partial class DesignerViewModel
	{
		/// <summary>
		/// Same pattern as EditableUnitSystemViewModel, over the host's editable geometry source,
		/// with AssignValueEditor as base.
		/// </summary>
		public class EditableGeometrySourceViewModel : ManagedUI.Interop.AssignValueEditor
		{
			#region Destructor
			private bool m_IsDisposed;

			private void CleanupResources()
			{
				if (m_IsDisposed) return;
				m_IsDisposed = true;
			} 
			#endregion Destructor

			public unsafe EditableGeometrySourceViewModel(Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner.IEditableGeometrySource* model)
				: base(model)
			{
			}

			/// <summary>
			/// Same disposal order as EditableUnitSystemViewModel: its own flag first, the base
			/// class last.
			/// </summary>
			[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					try
					{
						CleanupResources();
					}
					finally
					{
						base.Dispose(true);
					}
				}
				else
				{
					try { }
					finally	{ base.Dispose(false); }
				}
			}
		}
	}
}
