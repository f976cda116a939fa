/*
 * Exposes a native host model to bindings: commands forward user actions to the host by name,
 * editable value view models wrap the host's named children, and host-backed enum properties read
 * and write the host on each access. Each created value has a destroyer that raises its change,
 * nulls it and disposes it, and sets a flag that stops RaisePropertyChanged from recomputing the
 * wizard limit over torn-down fields. The limit is the first failing check of eight, run in tab
 * order. It is recomputed whenever a checked value, a watched child or this model raises a change.
 * Manufacturer and grade popups each share one command for adding and renaming.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using ManagedUI.Controls.Commands;
using ManagedUI.Interop;
using NativeHost;
using PelroLin.Implementations;

namespace PelroLin.ViewModels
{
	public partial class InsertAndDefinitionModalViewModel : NativeInsertAndDefinitionModalViewModel
	{
		/// <summary>
		/// Creates the commands (picks, imports, boundary work, focus changes and the catalog edits ask
		/// the host), the values, lists and child view models over the host's modal; each is released
		/// by its destroyer. Nothing is being added or edited yet. The eight tabs are validated in
		/// wizard order, and a change of a value they check updates how far the wizard may go.
		/// </summary>
		public unsafe InsertAndDefinitionModalViewModel(IInsertAndDefinitionModal* model)
			: base(model)
		{
			// Every lambda below captures this one wrapper, so later command runs reach the host
			// through it and not through the raw pointer.
			HostModel host = Native.Of(model);
			// Both popup names start empty, so the add commands' checks, which accept only a
			// non-empty name, start out returning false.
			m_AddManufacturerName = string.Empty;
			m_AddGradeName = string.Empty;
			// An editing index of -1 makes the add commands add a new entry; any other value makes
			// them rename the row at that index.
			m_EditingManufacturerIndex = -1;
			m_EditingInsertGradeIndex = -1;
			// Each command is followed at once by the registration of its destroyer, so every
			// value created here has a matching teardown. Commands that only name a host action
			// pass it no argument.
			m_SelectHomePositionCommand = new DelegateCommand(() => host.Invoke("SelectHomePosition"));
			RegisterPropertyDestroyer(DestroySelectHomePositionCommandProperty);
			m_OptimizeInsertCommand = new DelegateCommand(() => host.Invoke("OptimizeInsert"));
			RegisterPropertyDestroyer(DestroyOptimizeInsertCommandProperty);
			m_RepairSmallFacesInsertCommand = new DelegateCommand(() => host.Invoke("RepairSmallFacesInsert"));
			RegisterPropertyDestroyer(DestroyRepairSmallFacesInsertCommandProperty);
			m_ImportInsertModelBrowseCommand = new DelegateCommand(() => host.Invoke("ImportInsertModelBrowse"));
			RegisterPropertyDestroyer(DestroyImportInsertModelBrowseCommandProperty);
			m_ImportInsertModelSolidCommand = new DelegateCommand(() => host.Invoke("ImportInsertModelSolid"));
			RegisterPropertyDestroyer(DestroyImportInsertModelSolidCommandProperty);
			m_SelectInsertCommand = new DelegateCommand(() => host.Invoke("SelectInsert"));
			RegisterPropertyDestroyer(DestroySelectInsertCommandProperty);
			// Add goes through OnAddManufacturerCommand so that the popup's state decides between
			// adding and renaming; CanAddManufacturerCommand is passed as the command's second
			// argument.
			m_AddManufacturerCommand = new DelegateCommand(() => OnAddManufacturerCommand(host), CanAddManufacturerCommand);
			RegisterPropertyDestroyer(DestroyAddManufacturerCommandProperty);
			m_RestoreDefaultManufacturersCommand = new DelegateCommand(() => host.Invoke("RestoreDefaultManufacturers"));
			RegisterPropertyDestroyer(DestroyRestoreDefaultManufacturersCommandProperty);
			// Edit takes the row object from the binding, records its index and opens the popup;
			// Delete, below, hands the row object itself to the host.
			m_EditManufacturerCommand = new DelegateCommand<object>(OnEditManufacturerCommand);
			RegisterPropertyDestroyer(DestroyEditManufacturerCommandProperty);
			m_DeleteManufacturerCommand = new DelegateCommand<object>(item => host.Invoke("DeleteManufacturer", item));
			RegisterPropertyDestroyer(DestroyDeleteManufacturerCommandProperty);
			m_AddGradeCommand = new DelegateCommand(() => OnAddGradeCommand(host), CanAddGradeCommand);
			RegisterPropertyDestroyer(DestroyAddGradeCommandProperty);
			// Only the grade popup has a cancel command; it resets the grade name and the editing
			// index.
			m_CancelAddGradeCommand = new DelegateCommand(OnCancelAddGradeCommand);
			RegisterPropertyDestroyer(DestroyCancelAddGradeCommandProperty);
			m_EditGradeCommand = new DelegateCommand<object>(OnEditGradeCommand);
			RegisterPropertyDestroyer(DestroyEditGradeCommandProperty);
			m_DeleteGradeCommand = new DelegateCommand<object>(item => host.Invoke("DeleteGrade", item));
			RegisterPropertyDestroyer(DestroyDeleteGradeCommandProperty);
			m_SelectCornerRadiusCommand = new DelegateCommand(() => host.Invoke("SelectCornerRadius"));
			RegisterPropertyDestroyer(DestroySelectCornerRadiusCommandProperty);
			// The four enum commands take a member name as a string and parse it into the matching
			// host-backed property, e.g. "Threading" sets DefineInsertAs to InsertType.Threading.
			m_EnumDefineInsertAsCommand = new DelegateCommand<string>(OnEnumDefineInsertAsCommand);
			RegisterPropertyDestroyer(DestroyEnumDefineInsertAsCommandProperty);
			m_EnumDefineCuttingSideOnCommand = new DelegateCommand<string>(OnEnumDefineCuttingSideOnCommand);
			RegisterPropertyDestroyer(DestroyEnumDefineCuttingSideOnCommandProperty);
			m_SelectCuttingPlaneFaceCommand = new DelegateCommand(() => host.Invoke("SelectCuttingPlaneFace"));
			RegisterPropertyDestroyer(DestroySelectCuttingPlaneFaceCommandProperty);
			m_SelectCuttingPlaneNamedCommand = new DelegateCommand(() => host.Invoke("SelectCuttingPlaneNamed"));
			RegisterPropertyDestroyer(DestroySelectCuttingPlaneNamedCommandProperty);
			m_SelectRotationAngleCommand = new DelegateCommand(() => host.Invoke("SelectRotationAngle"));
			RegisterPropertyDestroyer(DestroySelectRotationAngleCommandProperty);
			m_SelectCuttingPlaneOffsetCommand = new DelegateCommand(() => host.Invoke("SelectCuttingPlaneOffset"));
			RegisterPropertyDestroyer(DestroySelectCuttingPlaneOffsetCommandProperty);
			m_AdjustBoundaryCommand = new DelegateCommand(() => host.Invoke("AdjustBoundary"));
			RegisterPropertyDestroyer(DestroyAdjustBoundaryCommandProperty);
			m_ResetBoundaryCommand = new DelegateCommand(() => host.Invoke("ResetBoundary"));
			RegisterPropertyDestroyer(DestroyResetBoundaryCommandProperty);
			m_SelectToolCenterArcCenterCommand = new DelegateCommand(() => host.Invoke("SelectToolCenterArcCenter"));
			RegisterPropertyDestroyer(DestroySelectToolCenterArcCenterCommandProperty);
			m_SelectToolCenterTangentTwoLinesCommand = new DelegateCommand(() => host.Invoke("SelectToolCenterTangentTwoLines"));
			RegisterPropertyDestroyer(DestroySelectToolCenterTangentTwoLinesCommandProperty);
			m_SelectToolCenterThreePointsCommand = new DelegateCommand(() => host.Invoke("SelectToolCenterThreePoints"));
			RegisterPropertyDestroyer(DestroySelectToolCenterThreePointsCommandProperty);
			m_FineAdjustmentCommand = new DelegateCommand(() => host.Invoke("FineAdjustment"));
			RegisterPropertyDestroyer(DestroyFineAdjustmentCommandProperty);
			m_EnumCompensateToolToCommand = new DelegateCommand<string>(OnEnumCompensateToolToCommand);
			RegisterPropertyDestroyer(DestroyEnumCompensateToolToCommandProperty);
			m_EnumDefinePlungeFeedDirectionAsCommand = new DelegateCommand<string>(OnEnumDefinePlungeFeedDirectionAsCommand);
			RegisterPropertyDestroyer(DestroyEnumDefinePlungeFeedDirectionAsCommandProperty);
			m_SelectSideClearanceAngleCommand = new DelegateCommand(() => host.Invoke("SelectSideClearanceAngle"));
			RegisterPropertyDestroyer(DestroySelectSideClearanceAngleCommandProperty);
			m_SelectEndClearanceAngleCommand = new DelegateCommand(() => host.Invoke("SelectEndClearanceAngle"));
			RegisterPropertyDestroyer(DestroySelectEndClearanceAngleCommandProperty);
			m_SelectWidthTwoArcsCommand = new DelegateCommand(() => host.Invoke("SelectWidthTwoArcs"));
			RegisterPropertyDestroyer(DestroySelectWidthTwoArcsCommandProperty);
			m_SelectWidthArcPointCommand = new DelegateCommand(() => host.Invoke("SelectWidthArcPoint"));
			RegisterPropertyDestroyer(DestroySelectWidthArcPointCommandProperty);
			m_SelectWidthTwoPointsCommand = new DelegateCommand(() => host.Invoke("SelectWidthTwoPoints"));
			RegisterPropertyDestroyer(DestroySelectWidthTwoPointsCommandProperty);
			m_SelectHeightTwoArcsCommand = new DelegateCommand(() => host.Invoke("SelectHeightTwoArcs"));
			RegisterPropertyDestroyer(DestroySelectHeightTwoArcsCommandProperty);
			m_SelectHeightArcPointCommand = new DelegateCommand(() => host.Invoke("SelectHeightArcPoint"));
			RegisterPropertyDestroyer(DestroySelectHeightArcPointCommandProperty);
			m_SelectHeightTwoPointsCommand = new DelegateCommand(() => host.Invoke("SelectHeightTwoPoints"));
			RegisterPropertyDestroyer(DestroySelectHeightTwoPointsCommandProperty);
			// The got-focus and lost-focus commands forward each field's focus change to the host
			// under its own action name, with no argument.
			m_WidthGotFocusCommand = new DelegateCommand(() => host.Invoke("WidthGotFocus"));
			RegisterPropertyDestroyer(DestroyWidthGotFocusCommandProperty);
			m_WidthLostFocusCommand = new DelegateCommand(() => host.Invoke("WidthLostFocus"));
			RegisterPropertyDestroyer(DestroyWidthLostFocusCommandProperty);
			m_HeightGotFocusCommand = new DelegateCommand(() => host.Invoke("HeightGotFocus"));
			RegisterPropertyDestroyer(DestroyHeightGotFocusCommandProperty);
			m_HeightLostFocusCommand = new DelegateCommand(() => host.Invoke("HeightLostFocus"));
			RegisterPropertyDestroyer(DestroyHeightLostFocusCommandProperty);
			m_SideClearanceAngleGotFocusCommand = new DelegateCommand(() => host.Invoke("SideClearanceAngleGotFocus"));
			RegisterPropertyDestroyer(DestroySideClearanceAngleGotFocusCommandProperty);
			m_SideClearanceAngleLostFocusCommand = new DelegateCommand(() => host.Invoke("SideClearanceAngleLostFocus"));
			RegisterPropertyDestroyer(DestroySideClearanceAngleLostFocusCommandProperty);
			m_EndClearanceAngleGotFocusCommand = new DelegateCommand(() => host.Invoke("EndClearanceAngleGotFocus"));
			RegisterPropertyDestroyer(DestroyEndClearanceAngleGotFocusCommandProperty);
			m_EndClearanceAngleLostFocusCommand = new DelegateCommand(() => host.Invoke("EndClearanceAngleLostFocus"));
			RegisterPropertyDestroyer(DestroyEndClearanceAngleLostFocusCommandProperty);
			// Back and Next change only SelectedWizardTabIndex; their checks compare it with the
			// tab count and the wizard limit.
			m_WizardBackCommand = new DelegateCommand(OnWizardBackCommand, CanWizardBackCommand);
			RegisterPropertyDestroyer(DestroyWizardBackCommandProperty);
			m_WizardNextCommand = new DelegateCommand(OnWizardNextCommand, CanWizardNextCommand);
			RegisterPropertyDestroyer(DestroyWizardNextCommandProperty);
			// Each editable value wraps the host child of the same name. The order here does not
			// set the tab order, which comes from m_TabValidFunctions.
			m_InsertName = new EditableStringViewModel(host.Child("InsertName"));
			RegisterPropertyDestroyer(DestroyInsertNameProperty);
			m_InsertModelName = new EditableStringViewModel(host.Child("InsertModelName"));
			RegisterPropertyDestroyer(DestroyInsertModelNameProperty);
			// The catalog lists go through InitializeCatalogItemReferences, which is given the
			// field by ref, before their destroyers are registered.
			InitializeCatalogItemReferences(ref m_ManufacturerReferences, Native.Wrap<ICatalogItemReferenceCollection>(host.Child("ManufacturerReferences")));
			RegisterPropertyDestroyer(DestroyManufacturerReferencesProperty);
			m_IsMultiDirectional = new EditableBoolViewModel(host.Child("IsMultiDirectional"));
			RegisterPropertyDestroyer(DestroyIsMultiDirectionalProperty);
			m_InsertManufacturerCode = new EditableStringViewModel(host.Child("InsertManufacturerCode"));
			RegisterPropertyDestroyer(DestroyInsertManufacturerCodeProperty);
			InitializeCatalogItemReferences(ref m_GradeReferences, Native.Wrap<ICatalogItemReferenceCollection>(host.Child("GradeReferences")));
			RegisterPropertyDestroyer(DestroyGradeReferencesProperty);
			m_DefinitionName = new EditableStringViewModel(host.Child("DefinitionName"));
			RegisterPropertyDestroyer(DestroyDefinitionNameProperty);
			m_DefinitionCornerRadius = new EditableDoubleViewModel(host.Child("DefinitionCornerRadius"));
			RegisterPropertyDestroyer(DestroyDefinitionCornerRadiusProperty);
			m_InsertCuttingWidth = new EditableDoubleViewModel(host.Child("InsertCuttingWidth"));
			RegisterPropertyDestroyer(DestroyInsertCuttingWidthProperty);
			m_ToolOffset = new EditableIntViewModel(host.Child("ToolOffset"));
			RegisterPropertyDestroyer(DestroyToolOffsetProperty);
			m_ToolBackOffset = new EditableIntViewModel(host.Child("ToolBackOffset"));
			RegisterPropertyDestroyer(DestroyToolBackOffsetProperty);
			m_HomePositionX = new EditableDoubleViewModel(host.Child("HomePositionX"));
			RegisterPropertyDestroyer(DestroyHomePositionXProperty);
			m_HomePositionZ = new EditableDoubleViewModel(host.Child("HomePositionZ"));
			RegisterPropertyDestroyer(DestroyHomePositionZProperty);
			// Standard and custom coolant are built from host coolant collections of the same
			// kind, each under its own child name.
			InitializeToolCoolantReferences(ref m_StandardCoolant, Native.Wrap<IToolCoolantReferenceCollection>(host.Child("StandardCoolant")));
			RegisterPropertyDestroyer(DestroyStandardCoolantProperty);
			InitializeToolCoolantReferences(ref m_CustomCoolant, Native.Wrap<IToolCoolantReferenceCollection>(host.Child("CustomCoolant")));
			RegisterPropertyDestroyer(DestroyCustomCoolantProperty);
			m_CuttingPlaneName = new EditableStringViewModel(host.Child("CuttingPlaneName"));
			RegisterPropertyDestroyer(DestroyCuttingPlaneNameProperty);
			m_RotationAngle = new EditableDoubleViewModel(host.Child("RotationAngle"));
			RegisterPropertyDestroyer(DestroyRotationAngleProperty);
			m_CuttingPlaneOffset = new EditableDoubleViewModel(host.Child("CuttingPlaneOffset"));
			RegisterPropertyDestroyer(DestroyCuttingPlaneOffsetProperty);
			m_DefineUpAs = new EditableUpDirectionViewModel(Native.Wrap<IInsertAndDefinitionModal.IEditableUpDirection>(host.Child("DefineUpAs")));
			RegisterPropertyDestroyer(DestroyDefineUpAsProperty);
			m_BoundaryResultName = new EditableStringViewModel(host.Child("BoundaryResultName"));
			RegisterPropertyDestroyer(DestroyBoundaryResultNameProperty);
			m_BoundaryInsertTolerance = new EditableDoubleViewModel(host.Child("BoundaryInsertTolerance"));
			RegisterPropertyDestroyer(DestroyBoundaryInsertToleranceProperty);
			m_BoundaryHolderTolerance = new EditableDoubleViewModel(host.Child("BoundaryHolderTolerance"));
			RegisterPropertyDestroyer(DestroyBoundaryHolderToleranceProperty);
			m_CompensationPoint = new EditableStringViewModel(host.Child("CompensationPoint"));
			RegisterPropertyDestroyer(DestroyCompensationPointProperty);
			m_SideClearanceAngle = new EditableDoubleViewModel(host.Child("SideClearanceAngle"));
			RegisterPropertyDestroyer(DestroySideClearanceAngleProperty);
			m_EndClearanceAngle = new EditableDoubleViewModel(host.Child("EndClearanceAngle"));
			RegisterPropertyDestroyer(DestroyEndClearanceAngleProperty);
			m_ToolClearanceWidth = new EditableDoubleViewModel(host.Child("ToolClearanceWidth"));
			RegisterPropertyDestroyer(DestroyToolClearanceWidthProperty);
			m_ToolClearanceHeight = new EditableDoubleViewModel(host.Child("ToolClearanceHeight"));
			RegisterPropertyDestroyer(DestroyToolClearanceHeightProperty);
			// DesignerParameters wraps the host child as IDesignerParameters; its IsValid decides
			// the last tab, index 7.
			m_DesignerParameters = new DesignerParametersViewModel(Native.Wrap<IDesignerParameters>(host.Child("DesignerParameters")));
			RegisterPropertyDestroyer(DestroyDesignerParametersProperty);
			// Each of the three child handlers is stored in a field before it is attached, so
			// DetachChildPropertyChangedHandlers later removes that same delegate.
			m_DesignerParametersPropertyChangedHandler = OnDesignerParametersPropertyChanged;
			m_DesignerParameters.PropertyChanged += m_DesignerParametersPropertyChangedHandler;
			// Unlike the other children, the threading parameters wrap a managed
			// CommonThreadingParametersModel built over the host child; their validity counts for
			// the first tab only when the insert is a threading insert.
			m_CommonThreadingParameters = new CommonThreadingParametersViewModel(new CommonThreadingParametersModel(host.Child("CommonThreadingParameters")));
			RegisterPropertyDestroyer(DestroyCommonThreadingParametersProperty);
			m_CommonThreadingParametersPropertyChangedHandler = OnCommonThreadingParametersPropertyChanged;
			m_CommonThreadingParameters.PropertyChanged += m_CommonThreadingParametersPropertyChangedHandler;
			// A tool setup change is relayed as a change of ToolClearanceToolTipKey, which also
			// re-runs the tab checks through RaisePropertyChanged; its IsValid decides tab 6.
			m_ToolSetup = new ToolSetupViewModel(Native.Wrap<IToolSetup>(host.Child("ToolSetup")));
			RegisterPropertyDestroyer(DestroyToolSetupProperty);
			m_ToolSetupPropertyChangedHandler = OnToolSetupPropertyChanged;
			m_ToolSetup.PropertyChanged += m_ToolSetupPropertyChangedHandler;
			// Mating gets no change handler: its tab check returns true whatever its state.
			m_Mating = new ToolAssemblyMatingViewModel(Native.Wrap<IToolAssemblyMating>(host.Child("Mating")));
			RegisterPropertyDestroyer(DestroyMatingProperty);
			// List position is the tab index: insert 0, cutting definition 1, mating 2, setup 3,
			// boundary 4, compensation 5, machine orientation 6, parameters 7. It must exist
			// before the next line, whose setter raises a change that reaches
			// UpdateMaxWizardTabIndex, and that method reads this list.
			m_TabValidFunctions = new List<Func<bool>> { IsInsertTabValid, IsCuttingDefinitionTabValid, IsMatingTabValid, IsSetupTabValid, IsBoundaryTabValid, IsCompensationTabValid, IsMachineOrientationTabValid, IsParametersTabValid };
			// Enum.GetValues returns the members in ascending value order, so the sequence reads
			// One, Two, Three, Four; the setter sees a new array and raises its change.
			CompensationQuadrants = (CompensationQuadrant[])Enum.GetValues(typeof(CompensationQuadrant));
			// These eighteen values are exactly the editable values read by the insert, cutting
			// definition, setup, boundary and compensation checks, so an edit to any of them
			// recomputes the limit directly. Values that no check reads, such as the home
			// position, are left out.
			foreach (INotifyPropertyChanged tabValue in new INotifyPropertyChanged[] { m_InsertName, m_InsertModelName,
				m_DefinitionName, m_InsertCuttingWidth, m_ToolOffset, m_ToolBackOffset, m_DefinitionCornerRadius, m_CuttingPlaneName,
				m_CuttingPlaneOffset, m_RotationAngle, m_BoundaryResultName, m_BoundaryInsertTolerance, m_BoundaryHolderTolerance,
				m_CompensationPoint, m_EndClearanceAngle, m_SideClearanceAngle, m_ToolClearanceHeight, m_ToolClearanceWidth })
			{
				// The handler ignores its sender and arguments, so one method serves every value.
				tabValue.PropertyChanged += UpdateMaxWizardTabIndex;
			}
			// Runs the checks against the starting values so that MaxWizardTabIndex matches them
			// before any edit; it stays null if every tab already passes.
			UpdateMaxWizardTabIndex(this, null);
		}

		/// <summary>
		/// When disposing, the child handlers are detached before the base tears down, and the
		/// finally makes the base run even if detaching throws. The finalizer path, with disposing
		/// false, touches no other managed object and only calls the base.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Detaching first stops DesignerParameters, CommonThreadingParameters and
					// ToolSetup from calling back into this object once it is being disposed.
					DetachChildPropertyChangedHandlers();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			try
			{
			}
			finally
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Reads each child field into a local and skips it when it is null, since its destroyer
		/// may already have nulled it. GC.KeepAlive keeps this object reachable until the last
		/// detach has returned.
		/// </summary>
		private void DetachChildPropertyChangedHandlers()
		{
			DesignerParametersViewModel designerParameters = m_DesignerParameters;
			if (designerParameters != null)
			{
				designerParameters.PropertyChanged -= m_DesignerParametersPropertyChangedHandler;
			}
			CommonThreadingParametersViewModel commonThreadingParameters = m_CommonThreadingParameters;
			if (commonThreadingParameters != null)
			{
				commonThreadingParameters.PropertyChanged -= m_CommonThreadingParametersPropertyChangedHandler;
			}
			ToolSetupViewModel toolSetup = m_ToolSetup;
			if (toolSetup != null)
			{
				toolSetup.PropertyChanged -= m_ToolSetupPropertyChangedHandler;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs the host action SelectHomePosition. Its DisplayName matches the name its destroyer
		/// raises, so bindings learn when it becomes null.
		/// </summary>
		[DisplayName("SelectHomePositionCommand")]
		public ICommand SelectHomePositionCommand
		{
			get
			{
				return m_SelectHomePositionCommand;
			}
		}

		/// <summary>
		/// The order matters. The flag is set first so that the RaisePropertyChanged below skips
		/// the tab checks, which read fields that may already be null. The field is nulled and its
		/// change raised before the old command is disposed, so bindings read null before the
		/// object goes away. A command that is not IDisposable is simply dropped.
		/// </summary>
		private void DestroySelectHomePositionCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectHomePositionCommand = m_SelectHomePositionCommand;
			m_SelectHomePositionCommand = null;
			RaisePropertyChanged("SelectHomePositionCommand");
			IDisposable disposable = selectHomePositionCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs the host action OptimizeInsert with no argument; its command is built with no
		/// can-execute check.
		/// </summary>
		[DisplayName("OptimizeInsertCommand")]
		public ICommand OptimizeInsertCommand
		{
			get
			{
				return m_OptimizeInsertCommand;
			}
		}

		private void DestroyOptimizeInsertCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand optimizeInsertCommand = m_OptimizeInsertCommand;
			m_OptimizeInsertCommand = null;
			RaisePropertyChanged("OptimizeInsertCommand");
			IDisposable disposable = optimizeInsertCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs the host action RepairSmallFacesInsert; like most host commands here, it keeps no
		/// state in this class.
		/// </summary>
		[DisplayName("RepairSmallFacesInsertCommand")]
		public ICommand RepairSmallFacesInsertCommand
		{
			get
			{
				return m_RepairSmallFacesInsertCommand;
			}
		}

		private void DestroyRepairSmallFacesInsertCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand repairSmallFacesInsertCommand = m_RepairSmallFacesInsertCommand;
			m_RepairSmallFacesInsertCommand = null;
			RaisePropertyChanged("RepairSmallFacesInsertCommand");
			IDisposable disposable = repairSmallFacesInsertCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs the host action ImportInsertModelBrowse; this class stores nothing from its result.
		/// </summary>
		[DisplayName("ImportInsertModelBrowseCommand")]
		public ICommand ImportInsertModelBrowseCommand
		{
			get
			{
				return m_ImportInsertModelBrowseCommand;
			}
		}

		private void DestroyImportInsertModelBrowseCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand importInsertModelBrowseCommand = m_ImportInsertModelBrowseCommand;
			m_ImportInsertModelBrowseCommand = null;
			RaisePropertyChanged("ImportInsertModelBrowseCommand");
			IDisposable disposable = importInsertModelBrowseCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs ImportInsertModelSolid, the second of the two host import actions.
		/// </summary>
		[DisplayName("ImportInsertModelSolidCommand")]
		public ICommand ImportInsertModelSolidCommand
		{
			get
			{
				return m_ImportInsertModelSolidCommand;
			}
		}

		private void DestroyImportInsertModelSolidCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand importInsertModelSolidCommand = m_ImportInsertModelSolidCommand;
			m_ImportInsertModelSolidCommand = null;
			RaisePropertyChanged("ImportInsertModelSolidCommand");
			IDisposable disposable = importInsertModelSolidCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectInsert on the host with no argument.
		/// </summary>
		[DisplayName("SelectInsertCommand")]
		public ICommand SelectInsertCommand
		{
			get
			{
				return m_SelectInsertCommand;
			}
		}

		private void DestroySelectInsertCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectInsertCommand = m_SelectInsertCommand;
			m_SelectInsertCommand = null;
			RaisePropertyChanged("SelectInsertCommand");
			IDisposable disposable = selectInsertCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs OnAddManufacturerCommand with the captured host. Besides AddGrade and the two
		/// wizard buttons, it is the only command built with a can-execute check.
		/// </summary>
		[DisplayName("AddManufacturerCommand")]
		public ICommand AddManufacturerCommand
		{
			get
			{
				return m_AddManufacturerCommand;
			}
		}

		private void DestroyAddManufacturerCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand addManufacturerCommand = m_AddManufacturerCommand;
			m_AddManufacturerCommand = null;
			RaisePropertyChanged("AddManufacturerCommand");
			IDisposable disposable = addManufacturerCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs RestoreDefaultManufacturers on the host; the popup state and the editing index are
		/// left as they are.
		/// </summary>
		[DisplayName("RestoreDefaultManufacturersCommand")]
		public ICommand RestoreDefaultManufacturersCommand
		{
			get
			{
				return m_RestoreDefaultManufacturersCommand;
			}
		}

		private void DestroyRestoreDefaultManufacturersCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand restoreDefaultManufacturersCommand = m_RestoreDefaultManufacturersCommand;
			m_RestoreDefaultManufacturersCommand = null;
			RaisePropertyChanged("RestoreDefaultManufacturersCommand");
			IDisposable disposable = restoreDefaultManufacturersCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Takes the bound row as an object. The row must be a CatalogItemReferenceViewModel or
		/// null, or the cast in OnEditManufacturerCommand throws.
		/// </summary>
		[DisplayName("EditManufacturerCommand")]
		public ICommand EditManufacturerCommand
		{
			get
			{
				return m_EditManufacturerCommand;
			}
		}

		private void DestroyEditManufacturerCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand editManufacturerCommand = m_EditManufacturerCommand;
			m_EditManufacturerCommand = null;
			RaisePropertyChanged("EditManufacturerCommand");
			IDisposable disposable = editManufacturerCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Passes the bound row object, not its index, to the host's DeleteManufacturer.
		/// </summary>
		[DisplayName("DeleteManufacturerCommand")]
		public ICommand DeleteManufacturerCommand
		{
			get
			{
				return m_DeleteManufacturerCommand;
			}
		}

		private void DestroyDeleteManufacturerCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand deleteManufacturerCommand = m_DeleteManufacturerCommand;
			m_DeleteManufacturerCommand = null;
			RaisePropertyChanged("DeleteManufacturerCommand");
			IDisposable disposable = deleteManufacturerCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs OnAddGradeCommand with the captured host and is gated by CanAddGradeCommand.
		/// </summary>
		[DisplayName("AddGradeCommand")]
		public ICommand AddGradeCommand
		{
			get
			{
				return m_AddGradeCommand;
			}
		}

		private void DestroyAddGradeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand addGradeCommand = m_AddGradeCommand;
			m_AddGradeCommand = null;
			RaisePropertyChanged("AddGradeCommand");
			IDisposable disposable = addGradeCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Resets the grade name and editing index through OnCancelAddGradeCommand but leaves
		/// IsAddInsertGradePopupOpen as it is.
		/// </summary>
		[DisplayName("CancelAddGradeCommand")]
		public ICommand CancelAddGradeCommand
		{
			get
			{
				return m_CancelAddGradeCommand;
			}
		}

		private void DestroyCancelAddGradeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand cancelAddGradeCommand = m_CancelAddGradeCommand;
			m_CancelAddGradeCommand = null;
			RaisePropertyChanged("CancelAddGradeCommand");
			IDisposable disposable = cancelAddGradeCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Records the row's index in GradeReferences and opens the grade popup.
		/// </summary>
		[DisplayName("EditGradeCommand")]
		public ICommand EditGradeCommand
		{
			get
			{
				return m_EditGradeCommand;
			}
		}

		private void DestroyEditGradeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand editGradeCommand = m_EditGradeCommand;
			m_EditGradeCommand = null;
			RaisePropertyChanged("EditGradeCommand");
			IDisposable disposable = editGradeCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Hands the bound row object to the host's DeleteGrade.
		/// </summary>
		[DisplayName("DeleteGradeCommand")]
		public ICommand DeleteGradeCommand
		{
			get
			{
				return m_DeleteGradeCommand;
			}
		}

		private void DestroyDeleteGradeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand deleteGradeCommand = m_DeleteGradeCommand;
			m_DeleteGradeCommand = null;
			RaisePropertyChanged("DeleteGradeCommand");
			IDisposable disposable = deleteGradeCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectCornerRadius on the host with no argument.
		/// </summary>
		[DisplayName("SelectCornerRadiusCommand")]
		public ICommand SelectCornerRadiusCommand
		{
			get
			{
				return m_SelectCornerRadiusCommand;
			}
		}

		private void DestroySelectCornerRadiusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectCornerRadiusCommand = m_SelectCornerRadiusCommand;
			m_SelectCornerRadiusCommand = null;
			RaisePropertyChanged("SelectCornerRadiusCommand");
			IDisposable disposable = selectCornerRadiusCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The parameter is an InsertType member name. Choosing Threading also shows the threading
		/// standard view and adds the threading parameters to the first tab's check.
		/// </summary>
		[DisplayName("EnumDefineInsertAsCommand")]
		public ICommand EnumDefineInsertAsCommand
		{
			get
			{
				return m_EnumDefineInsertAsCommand;
			}
		}

		private void DestroyEnumDefineInsertAsCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand enumDefineInsertAsCommand = m_EnumDefineInsertAsCommand;
			m_EnumDefineInsertAsCommand = null;
			RaisePropertyChanged("EnumDefineInsertAsCommand");
			IDisposable disposable = enumDefineInsertAsCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The parameter is a CuttingSide member name, Right or Left.
		/// </summary>
		[DisplayName("EnumDefineCuttingSideOnCommand")]
		public ICommand EnumDefineCuttingSideOnCommand
		{
			get
			{
				return m_EnumDefineCuttingSideOnCommand;
			}
		}

		private void DestroyEnumDefineCuttingSideOnCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand enumDefineCuttingSideOnCommand = m_EnumDefineCuttingSideOnCommand;
			m_EnumDefineCuttingSideOnCommand = null;
			RaisePropertyChanged("EnumDefineCuttingSideOnCommand");
			IDisposable disposable = enumDefineCuttingSideOnCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectCuttingPlaneFace on the host.
		/// </summary>
		[DisplayName("SelectCuttingPlaneFaceCommand")]
		public ICommand SelectCuttingPlaneFaceCommand
		{
			get
			{
				return m_SelectCuttingPlaneFaceCommand;
			}
		}

		private void DestroySelectCuttingPlaneFaceCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectCuttingPlaneFaceCommand = m_SelectCuttingPlaneFaceCommand;
			m_SelectCuttingPlaneFaceCommand = null;
			RaisePropertyChanged("SelectCuttingPlaneFaceCommand");
			IDisposable disposable = selectCuttingPlaneFaceCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectCuttingPlaneNamed on the host; Face and Named are two separate host actions
		/// for the cutting plane.
		/// </summary>
		[DisplayName("SelectCuttingPlaneNamedCommand")]
		public ICommand SelectCuttingPlaneNamedCommand
		{
			get
			{
				return m_SelectCuttingPlaneNamedCommand;
			}
		}

		private void DestroySelectCuttingPlaneNamedCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectCuttingPlaneNamedCommand = m_SelectCuttingPlaneNamedCommand;
			m_SelectCuttingPlaneNamedCommand = null;
			RaisePropertyChanged("SelectCuttingPlaneNamedCommand");
			IDisposable disposable = selectCuttingPlaneNamedCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectRotationAngle on the host; RotationAngle is one of the values the setup tab
		/// checks.
		/// </summary>
		[DisplayName("SelectRotationAngleCommand")]
		public ICommand SelectRotationAngleCommand
		{
			get
			{
				return m_SelectRotationAngleCommand;
			}
		}

		private void DestroySelectRotationAngleCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectRotationAngleCommand = m_SelectRotationAngleCommand;
			m_SelectRotationAngleCommand = null;
			RaisePropertyChanged("SelectRotationAngleCommand");
			IDisposable disposable = selectRotationAngleCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectCuttingPlaneOffset on the host; the setup tab also checks CuttingPlaneOffset.
		/// </summary>
		[DisplayName("SelectCuttingPlaneOffsetCommand")]
		public ICommand SelectCuttingPlaneOffsetCommand
		{
			get
			{
				return m_SelectCuttingPlaneOffsetCommand;
			}
		}

		private void DestroySelectCuttingPlaneOffsetCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectCuttingPlaneOffsetCommand = m_SelectCuttingPlaneOffsetCommand;
			m_SelectCuttingPlaneOffsetCommand = null;
			RaisePropertyChanged("SelectCuttingPlaneOffsetCommand");
			IDisposable disposable = selectCuttingPlaneOffsetCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs AdjustBoundary on the host.
		/// </summary>
		[DisplayName("AdjustBoundaryCommand")]
		public ICommand AdjustBoundaryCommand
		{
			get
			{
				return m_AdjustBoundaryCommand;
			}
		}

		private void DestroyAdjustBoundaryCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand adjustBoundaryCommand = m_AdjustBoundaryCommand;
			m_AdjustBoundaryCommand = null;
			RaisePropertyChanged("AdjustBoundaryCommand");
			IDisposable disposable = adjustBoundaryCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs ResetBoundary on the host.
		/// </summary>
		[DisplayName("ResetBoundaryCommand")]
		public ICommand ResetBoundaryCommand
		{
			get
			{
				return m_ResetBoundaryCommand;
			}
		}

		private void DestroyResetBoundaryCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand resetBoundaryCommand = m_ResetBoundaryCommand;
			m_ResetBoundaryCommand = null;
			RaisePropertyChanged("ResetBoundaryCommand");
			IDisposable disposable = resetBoundaryCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectToolCenterArcCenter; each of the three tool center commands is a separate
		/// host action.
		/// </summary>
		[DisplayName("SelectToolCenterArcCenterCommand")]
		public ICommand SelectToolCenterArcCenterCommand
		{
			get
			{
				return m_SelectToolCenterArcCenterCommand;
			}
		}

		private void DestroySelectToolCenterArcCenterCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectToolCenterArcCenterCommand = m_SelectToolCenterArcCenterCommand;
			m_SelectToolCenterArcCenterCommand = null;
			RaisePropertyChanged("SelectToolCenterArcCenterCommand");
			IDisposable disposable = selectToolCenterArcCenterCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectToolCenterTangentTwoLines on the host.
		/// </summary>
		[DisplayName("SelectToolCenterTangentTwoLinesCommand")]
		public ICommand SelectToolCenterTangentTwoLinesCommand
		{
			get
			{
				return m_SelectToolCenterTangentTwoLinesCommand;
			}
		}

		private void DestroySelectToolCenterTangentTwoLinesCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectToolCenterTangentTwoLinesCommand = m_SelectToolCenterTangentTwoLinesCommand;
			m_SelectToolCenterTangentTwoLinesCommand = null;
			RaisePropertyChanged("SelectToolCenterTangentTwoLinesCommand");
			IDisposable disposable = selectToolCenterTangentTwoLinesCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectToolCenterThreePoints on the host.
		/// </summary>
		[DisplayName("SelectToolCenterThreePointsCommand")]
		public ICommand SelectToolCenterThreePointsCommand
		{
			get
			{
				return m_SelectToolCenterThreePointsCommand;
			}
		}

		private void DestroySelectToolCenterThreePointsCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectToolCenterThreePointsCommand = m_SelectToolCenterThreePointsCommand;
			m_SelectToolCenterThreePointsCommand = null;
			RaisePropertyChanged("SelectToolCenterThreePointsCommand");
			IDisposable disposable = selectToolCenterThreePointsCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs FineAdjustment on the host.
		/// </summary>
		[DisplayName("FineAdjustmentCommand")]
		public ICommand FineAdjustmentCommand
		{
			get
			{
				return m_FineAdjustmentCommand;
			}
		}

		private void DestroyFineAdjustmentCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand fineAdjustmentCommand = m_FineAdjustmentCommand;
			m_FineAdjustmentCommand = null;
			RaisePropertyChanged("FineAdjustmentCommand");
			IDisposable disposable = fineAdjustmentCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The parameter is a CompensationLocation member name: Corner, Center, Tip or Edge.
		/// </summary>
		[DisplayName("EnumCompensateToolToCommand")]
		public ICommand EnumCompensateToolToCommand
		{
			get
			{
				return m_EnumCompensateToolToCommand;
			}
		}

		private void DestroyEnumCompensateToolToCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand enumCompensateToolToCommand = m_EnumCompensateToolToCommand;
			m_EnumCompensateToolToCommand = null;
			RaisePropertyChanged("EnumCompensateToolToCommand");
			IDisposable disposable = enumCompensateToolToCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The parameter is a PlungeFeedDirection member name, Defined or Opposite. It is parsed
		/// against PlungeFeedDirection, not UpDirection, although both enums have the same names.
		/// </summary>
		[DisplayName("EnumDefinePlungeFeedDirectionAsCommand")]
		public ICommand EnumDefinePlungeFeedDirectionAsCommand
		{
			get
			{
				return m_EnumDefinePlungeFeedDirectionAsCommand;
			}
		}

		private void DestroyEnumDefinePlungeFeedDirectionAsCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand enumDefinePlungeFeedDirectionAsCommand = m_EnumDefinePlungeFeedDirectionAsCommand;
			m_EnumDefinePlungeFeedDirectionAsCommand = null;
			RaisePropertyChanged("EnumDefinePlungeFeedDirectionAsCommand");
			IDisposable disposable = enumDefinePlungeFeedDirectionAsCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectSideClearanceAngle; SideClearanceAngle is checked by the compensation tab.
		/// </summary>
		[DisplayName("SelectSideClearanceAngleCommand")]
		public ICommand SelectSideClearanceAngleCommand
		{
			get
			{
				return m_SelectSideClearanceAngleCommand;
			}
		}

		private void DestroySelectSideClearanceAngleCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectSideClearanceAngleCommand = m_SelectSideClearanceAngleCommand;
			m_SelectSideClearanceAngleCommand = null;
			RaisePropertyChanged("SelectSideClearanceAngleCommand");
			IDisposable disposable = selectSideClearanceAngleCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectEndClearanceAngle; EndClearanceAngle is checked by the compensation tab.
		/// </summary>
		[DisplayName("SelectEndClearanceAngleCommand")]
		public ICommand SelectEndClearanceAngleCommand
		{
			get
			{
				return m_SelectEndClearanceAngleCommand;
			}
		}

		private void DestroySelectEndClearanceAngleCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectEndClearanceAngleCommand = m_SelectEndClearanceAngleCommand;
			m_SelectEndClearanceAngleCommand = null;
			RaisePropertyChanged("SelectEndClearanceAngleCommand");
			IDisposable disposable = selectEndClearanceAngleCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Width has three host actions (two arcs, arc and point, two points); this one runs
		/// SelectWidthTwoArcs.
		/// </summary>
		[DisplayName("SelectWidthTwoArcsCommand")]
		public ICommand SelectWidthTwoArcsCommand
		{
			get
			{
				return m_SelectWidthTwoArcsCommand;
			}
		}

		private void DestroySelectWidthTwoArcsCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectWidthTwoArcsCommand = m_SelectWidthTwoArcsCommand;
			m_SelectWidthTwoArcsCommand = null;
			RaisePropertyChanged("SelectWidthTwoArcsCommand");
			IDisposable disposable = selectWidthTwoArcsCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectWidthArcPoint on the host.
		/// </summary>
		[DisplayName("SelectWidthArcPointCommand")]
		public ICommand SelectWidthArcPointCommand
		{
			get
			{
				return m_SelectWidthArcPointCommand;
			}
		}

		private void DestroySelectWidthArcPointCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectWidthArcPointCommand = m_SelectWidthArcPointCommand;
			m_SelectWidthArcPointCommand = null;
			RaisePropertyChanged("SelectWidthArcPointCommand");
			IDisposable disposable = selectWidthArcPointCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectWidthTwoPoints on the host.
		/// </summary>
		[DisplayName("SelectWidthTwoPointsCommand")]
		public ICommand SelectWidthTwoPointsCommand
		{
			get
			{
				return m_SelectWidthTwoPointsCommand;
			}
		}

		private void DestroySelectWidthTwoPointsCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectWidthTwoPointsCommand = m_SelectWidthTwoPointsCommand;
			m_SelectWidthTwoPointsCommand = null;
			RaisePropertyChanged("SelectWidthTwoPointsCommand");
			IDisposable disposable = selectWidthTwoPointsCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Height mirrors width with three host actions of its own; this one runs
		/// SelectHeightTwoArcs.
		/// </summary>
		[DisplayName("SelectHeightTwoArcsCommand")]
		public ICommand SelectHeightTwoArcsCommand
		{
			get
			{
				return m_SelectHeightTwoArcsCommand;
			}
		}

		private void DestroySelectHeightTwoArcsCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectHeightTwoArcsCommand = m_SelectHeightTwoArcsCommand;
			m_SelectHeightTwoArcsCommand = null;
			RaisePropertyChanged("SelectHeightTwoArcsCommand");
			IDisposable disposable = selectHeightTwoArcsCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectHeightArcPoint on the host.
		/// </summary>
		[DisplayName("SelectHeightArcPointCommand")]
		public ICommand SelectHeightArcPointCommand
		{
			get
			{
				return m_SelectHeightArcPointCommand;
			}
		}

		private void DestroySelectHeightArcPointCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectHeightArcPointCommand = m_SelectHeightArcPointCommand;
			m_SelectHeightArcPointCommand = null;
			RaisePropertyChanged("SelectHeightArcPointCommand");
			IDisposable disposable = selectHeightArcPointCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs SelectHeightTwoPoints on the host.
		/// </summary>
		[DisplayName("SelectHeightTwoPointsCommand")]
		public ICommand SelectHeightTwoPointsCommand
		{
			get
			{
				return m_SelectHeightTwoPointsCommand;
			}
		}

		private void DestroySelectHeightTwoPointsCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand selectHeightTwoPointsCommand = m_SelectHeightTwoPointsCommand;
			m_SelectHeightTwoPointsCommand = null;
			RaisePropertyChanged("SelectHeightTwoPointsCommand");
			IDisposable disposable = selectHeightTwoPointsCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Sent when the width field gains focus. It pairs with WidthLostFocusCommand, and both
		/// reach the host with no argument.
		/// </summary>
		[DisplayName("WidthGotFocusCommand")]
		public ICommand WidthGotFocusCommand
		{
			get
			{
				return m_WidthGotFocusCommand;
			}
		}

		private void DestroyWidthGotFocusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand widthGotFocusCommand = m_WidthGotFocusCommand;
			m_WidthGotFocusCommand = null;
			RaisePropertyChanged("WidthGotFocusCommand");
			IDisposable disposable = widthGotFocusCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The lost-focus half of the width pair.
		/// </summary>
		[DisplayName("WidthLostFocusCommand")]
		public ICommand WidthLostFocusCommand
		{
			get
			{
				return m_WidthLostFocusCommand;
			}
		}

		private void DestroyWidthLostFocusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand widthLostFocusCommand = m_WidthLostFocusCommand;
			m_WidthLostFocusCommand = null;
			RaisePropertyChanged("WidthLostFocusCommand");
			IDisposable disposable = widthLostFocusCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Sent when the height field gains focus.
		/// </summary>
		[DisplayName("HeightGotFocusCommand")]
		public ICommand HeightGotFocusCommand
		{
			get
			{
				return m_HeightGotFocusCommand;
			}
		}

		private void DestroyHeightGotFocusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand heightGotFocusCommand = m_HeightGotFocusCommand;
			m_HeightGotFocusCommand = null;
			RaisePropertyChanged("HeightGotFocusCommand");
			IDisposable disposable = heightGotFocusCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The lost-focus half of the height pair.
		/// </summary>
		[DisplayName("HeightLostFocusCommand")]
		public ICommand HeightLostFocusCommand
		{
			get
			{
				return m_HeightLostFocusCommand;
			}
		}

		private void DestroyHeightLostFocusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand heightLostFocusCommand = m_HeightLostFocusCommand;
			m_HeightLostFocusCommand = null;
			RaisePropertyChanged("HeightLostFocusCommand");
			IDisposable disposable = heightLostFocusCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Sent when the side clearance angle field gains focus.
		/// </summary>
		[DisplayName("SideClearanceAngleGotFocusCommand")]
		public ICommand SideClearanceAngleGotFocusCommand
		{
			get
			{
				return m_SideClearanceAngleGotFocusCommand;
			}
		}

		private void DestroySideClearanceAngleGotFocusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand sideClearanceAngleGotFocusCommand = m_SideClearanceAngleGotFocusCommand;
			m_SideClearanceAngleGotFocusCommand = null;
			RaisePropertyChanged("SideClearanceAngleGotFocusCommand");
			IDisposable disposable = sideClearanceAngleGotFocusCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The lost-focus half of the side clearance angle pair.
		/// </summary>
		[DisplayName("SideClearanceAngleLostFocusCommand")]
		public ICommand SideClearanceAngleLostFocusCommand
		{
			get
			{
				return m_SideClearanceAngleLostFocusCommand;
			}
		}

		private void DestroySideClearanceAngleLostFocusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand sideClearanceAngleLostFocusCommand = m_SideClearanceAngleLostFocusCommand;
			m_SideClearanceAngleLostFocusCommand = null;
			RaisePropertyChanged("SideClearanceAngleLostFocusCommand");
			IDisposable disposable = sideClearanceAngleLostFocusCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Sent when the end clearance angle field gains focus.
		/// </summary>
		[DisplayName("EndClearanceAngleGotFocusCommand")]
		public ICommand EndClearanceAngleGotFocusCommand
		{
			get
			{
				return m_EndClearanceAngleGotFocusCommand;
			}
		}

		private void DestroyEndClearanceAngleGotFocusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand endClearanceAngleGotFocusCommand = m_EndClearanceAngleGotFocusCommand;
			m_EndClearanceAngleGotFocusCommand = null;
			RaisePropertyChanged("EndClearanceAngleGotFocusCommand");
			IDisposable disposable = endClearanceAngleGotFocusCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The lost-focus half of the end clearance angle pair.
		/// </summary>
		[DisplayName("EndClearanceAngleLostFocusCommand")]
		public ICommand EndClearanceAngleLostFocusCommand
		{
			get
			{
				return m_EndClearanceAngleLostFocusCommand;
			}
		}

		private void DestroyEndClearanceAngleLostFocusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand endClearanceAngleLostFocusCommand = m_EndClearanceAngleLostFocusCommand;
			m_EndClearanceAngleLostFocusCommand = null;
			RaisePropertyChanged("EndClearanceAngleLostFocusCommand");
			IDisposable disposable = endClearanceAngleLostFocusCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Moves one tab back; it can run only while a tab after the first is selected.
		/// </summary>
		[DisplayName("WizardBackCommand")]
		public ICommand WizardBackCommand
		{
			get
			{
				return m_WizardBackCommand;
			}
		}

		private void DestroyWizardBackCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand wizardBackCommand = m_WizardBackCommand;
			m_WizardBackCommand = null;
			RaisePropertyChanged("WizardBackCommand");
			IDisposable disposable = wizardBackCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Moves one tab forward while CanWizardNextCommand allows it.
		/// </summary>
		[DisplayName("WizardNextCommand")]
		public ICommand WizardNextCommand
		{
			get
			{
				return m_WizardNextCommand;
			}
		}

		private void DestroyWizardNextCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand wizardNextCommand = m_WizardNextCommand;
			m_WizardNextCommand = null;
			RaisePropertyChanged("WizardNextCommand");
			IDisposable disposable = wizardNextCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Checked by the insert tab, index 0; its changes reach UpdateMaxWizardTabIndex directly.
		/// </summary>
		public EditableStringViewModel InsertName
		{
			get
			{
				return m_InsertName;
			}
		}

		/// <summary>
		/// Same order as the command destroyers, except that the value is cast straight to
		/// IDisposable rather than tested with as, so a type that does not implement it makes the
		/// cast throw.
		/// </summary>
		private void DestroyInsertNameProperty()
		{
			m_InPropertyDestroyer = true;
			EditableStringViewModel insertName = m_InsertName;
			m_InsertName = null;
			RaisePropertyChanged("InsertName");
			if (insertName != null)
			{
				((IDisposable)insertName).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Also checked by the insert tab; an invalid model name holds the wizard at tab 0.
		/// </summary>
		public EditableStringViewModel InsertModelName
		{
			get
			{
				return m_InsertModelName;
			}
		}

		private void DestroyInsertModelNameProperty()
		{
			m_InPropertyDestroyer = true;
			EditableStringViewModel insertModelName = m_InsertModelName;
			m_InsertModelName = null;
			RaisePropertyChanged("InsertModelName");
			if (insertModelName != null)
			{
				((IDisposable)insertModelName).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Supplies the row indexes used by the manufacturer edit; its destroyer disposes the whole
		/// collection.
		/// </summary>
		public CatalogItemReferenceCollection ManufacturerReferences
		{
			get
			{
				return m_ManufacturerReferences;
			}
		}

		private void DestroyManufacturerReferencesProperty()
		{
			m_InPropertyDestroyer = true;
			CatalogItemReferenceCollection manufacturerReferences = m_ManufacturerReferences;
			m_ManufacturerReferences = null;
			RaisePropertyChanged("ManufacturerReferences");
			if (manufacturerReferences != null)
			{
				((IDisposable)manufacturerReferences).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A host-backed flag that no tab check reads and that is not among the watched values.
		/// </summary>
		public EditableBoolViewModel IsMultiDirectional
		{
			get
			{
				return m_IsMultiDirectional;
			}
		}

		private void DestroyIsMultiDirectionalProperty()
		{
			m_InPropertyDestroyer = true;
			EditableBoolViewModel isMultiDirectional = m_IsMultiDirectional;
			m_IsMultiDirectional = null;
			RaisePropertyChanged("IsMultiDirectional");
			if (isMultiDirectional != null)
			{
				((IDisposable)isMultiDirectional).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Not among the watched values, and no tab check reads it.
		/// </summary>
		public EditableStringViewModel InsertManufacturerCode
		{
			get
			{
				return m_InsertManufacturerCode;
			}
		}

		private void DestroyInsertManufacturerCodeProperty()
		{
			m_InPropertyDestroyer = true;
			EditableStringViewModel insertManufacturerCode = m_InsertManufacturerCode;
			m_InsertManufacturerCode = null;
			RaisePropertyChanged("InsertManufacturerCode");
			if (insertManufacturerCode != null)
			{
				((IDisposable)insertManufacturerCode).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Supplies the row indexes used by the grade edit.
		/// </summary>
		public CatalogItemReferenceCollection GradeReferences
		{
			get
			{
				return m_GradeReferences;
			}
		}

		private void DestroyGradeReferencesProperty()
		{
			m_InPropertyDestroyer = true;
			CatalogItemReferenceCollection gradeReferences = m_GradeReferences;
			m_GradeReferences = null;
			RaisePropertyChanged("GradeReferences");
			if (gradeReferences != null)
			{
				((IDisposable)gradeReferences).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Checked by the cutting definition tab, index 1, together with the cutting width, both
		/// offsets and the corner radius.
		/// </summary>
		public EditableStringViewModel DefinitionName
		{
			get
			{
				return m_DefinitionName;
			}
		}

		private void DestroyDefinitionNameProperty()
		{
			m_InPropertyDestroyer = true;
			EditableStringViewModel definitionName = m_DefinitionName;
			m_DefinitionName = null;
			RaisePropertyChanged("DefinitionName");
			if (definitionName != null)
			{
				((IDisposable)definitionName).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A double checked by tab 1.
		/// </summary>
		public EditableDoubleViewModel DefinitionCornerRadius
		{
			get
			{
				return m_DefinitionCornerRadius;
			}
		}

		private void DestroyDefinitionCornerRadiusProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel definitionCornerRadius = m_DefinitionCornerRadius;
			m_DefinitionCornerRadius = null;
			RaisePropertyChanged("DefinitionCornerRadius");
			if (definitionCornerRadius != null)
			{
				((IDisposable)definitionCornerRadius).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A double checked by tab 1.
		/// </summary>
		public EditableDoubleViewModel InsertCuttingWidth
		{
			get
			{
				return m_InsertCuttingWidth;
			}
		}

		private void DestroyInsertCuttingWidthProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel insertCuttingWidth = m_InsertCuttingWidth;
			m_InsertCuttingWidth = null;
			RaisePropertyChanged("InsertCuttingWidth");
			if (insertCuttingWidth != null)
			{
				((IDisposable)insertCuttingWidth).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// An int value, unlike the double lengths; checked by tab 1.
		/// </summary>
		public EditableIntViewModel ToolOffset
		{
			get
			{
				return m_ToolOffset;
			}
		}

		private void DestroyToolOffsetProperty()
		{
			m_InPropertyDestroyer = true;
			EditableIntViewModel toolOffset = m_ToolOffset;
			m_ToolOffset = null;
			RaisePropertyChanged("ToolOffset");
			if (toolOffset != null)
			{
				((IDisposable)toolOffset).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// An int value checked by tab 1.
		/// </summary>
		public EditableIntViewModel ToolBackOffset
		{
			get
			{
				return m_ToolBackOffset;
			}
		}

		private void DestroyToolBackOffsetProperty()
		{
			m_InPropertyDestroyer = true;
			EditableIntViewModel toolBackOffset = m_ToolBackOffset;
			m_ToolBackOffset = null;
			RaisePropertyChanged("ToolBackOffset");
			if (toolBackOffset != null)
			{
				((IDisposable)toolBackOffset).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// No tab check reads the home position, so neither coordinate can hold the wizard back.
		/// </summary>
		public EditableDoubleViewModel HomePositionX
		{
			get
			{
				return m_HomePositionX;
			}
		}

		private void DestroyHomePositionXProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel homePositionX = m_HomePositionX;
			m_HomePositionX = null;
			RaisePropertyChanged("HomePositionX");
			if (homePositionX != null)
			{
				((IDisposable)homePositionX).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Paired with HomePositionX, and also read by no tab check.
		/// </summary>
		public EditableDoubleViewModel HomePositionZ
		{
			get
			{
				return m_HomePositionZ;
			}
		}

		private void DestroyHomePositionZProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel homePositionZ = m_HomePositionZ;
			m_HomePositionZ = null;
			RaisePropertyChanged("HomePositionZ");
			if (homePositionZ != null)
			{
				((IDisposable)homePositionZ).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Built by InitializeToolCoolantReferences over the host's StandardCoolant child; no tab
		/// check reads it.
		/// </summary>
		public CoolantViewModel StandardCoolant
		{
			get
			{
				return m_StandardCoolant;
			}
		}

		private void DestroyStandardCoolantProperty()
		{
			m_InPropertyDestroyer = true;
			CoolantViewModel standardCoolant = m_StandardCoolant;
			m_StandardCoolant = null;
			RaisePropertyChanged("StandardCoolant");
			if (standardCoolant != null)
			{
				((IDisposable)standardCoolant).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Built the same way as StandardCoolant, over the CustomCoolant child.
		/// </summary>
		public CoolantViewModel CustomCoolant
		{
			get
			{
				return m_CustomCoolant;
			}
		}

		private void DestroyCustomCoolantProperty()
		{
			m_InPropertyDestroyer = true;
			CoolantViewModel customCoolant = m_CustomCoolant;
			m_CustomCoolant = null;
			RaisePropertyChanged("CustomCoolant");
			if (customCoolant != null)
			{
				((IDisposable)customCoolant).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Checked by the setup tab, index 3.
		/// </summary>
		public EditableStringViewModel CuttingPlaneName
		{
			get
			{
				return m_CuttingPlaneName;
			}
		}

		private void DestroyCuttingPlaneNameProperty()
		{
			m_InPropertyDestroyer = true;
			EditableStringViewModel cuttingPlaneName = m_CuttingPlaneName;
			m_CuttingPlaneName = null;
			RaisePropertyChanged("CuttingPlaneName");
			if (cuttingPlaneName != null)
			{
				((IDisposable)cuttingPlaneName).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A double checked by the setup tab.
		/// </summary>
		public EditableDoubleViewModel RotationAngle
		{
			get
			{
				return m_RotationAngle;
			}
		}

		private void DestroyRotationAngleProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel rotationAngle = m_RotationAngle;
			m_RotationAngle = null;
			RaisePropertyChanged("RotationAngle");
			if (rotationAngle != null)
			{
				((IDisposable)rotationAngle).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A double checked by the setup tab.
		/// </summary>
		public EditableDoubleViewModel CuttingPlaneOffset
		{
			get
			{
				return m_CuttingPlaneOffset;
			}
		}

		private void DestroyCuttingPlaneOffsetProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel cuttingPlaneOffset = m_CuttingPlaneOffset;
			m_CuttingPlaneOffset = null;
			RaisePropertyChanged("CuttingPlaneOffset");
			if (cuttingPlaneOffset != null)
			{
				((IDisposable)cuttingPlaneOffset).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Wraps the host's up-direction child in the nested EditableUpDirectionViewModel; no tab
		/// check reads it.
		/// </summary>
		public EditableUpDirectionViewModel DefineUpAs
		{
			get
			{
				return m_DefineUpAs;
			}
		}

		private void DestroyDefineUpAsProperty()
		{
			m_InPropertyDestroyer = true;
			EditableUpDirectionViewModel defineUpAs = m_DefineUpAs;
			m_DefineUpAs = null;
			RaisePropertyChanged("DefineUpAs");
			if (defineUpAs != null)
			{
				((IDisposable)defineUpAs).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Checked by the boundary tab, index 4, together with both tolerances.
		/// </summary>
		public EditableStringViewModel BoundaryResultName
		{
			get
			{
				return m_BoundaryResultName;
			}
		}

		private void DestroyBoundaryResultNameProperty()
		{
			m_InPropertyDestroyer = true;
			EditableStringViewModel boundaryResultName = m_BoundaryResultName;
			m_BoundaryResultName = null;
			RaisePropertyChanged("BoundaryResultName");
			if (boundaryResultName != null)
			{
				((IDisposable)boundaryResultName).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A double checked by the boundary tab.
		/// </summary>
		public EditableDoubleViewModel BoundaryInsertTolerance
		{
			get
			{
				return m_BoundaryInsertTolerance;
			}
		}

		private void DestroyBoundaryInsertToleranceProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel boundaryInsertTolerance = m_BoundaryInsertTolerance;
			m_BoundaryInsertTolerance = null;
			RaisePropertyChanged("BoundaryInsertTolerance");
			if (boundaryInsertTolerance != null)
			{
				((IDisposable)boundaryInsertTolerance).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A double checked by the boundary tab.
		/// </summary>
		public EditableDoubleViewModel BoundaryHolderTolerance
		{
			get
			{
				return m_BoundaryHolderTolerance;
			}
		}

		private void DestroyBoundaryHolderToleranceProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel boundaryHolderTolerance = m_BoundaryHolderTolerance;
			m_BoundaryHolderTolerance = null;
			RaisePropertyChanged("BoundaryHolderTolerance");
			if (boundaryHolderTolerance != null)
			{
				((IDisposable)boundaryHolderTolerance).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A string value checked by the compensation tab, index 5.
		/// </summary>
		public EditableStringViewModel CompensationPoint
		{
			get
			{
				return m_CompensationPoint;
			}
		}

		private void DestroyCompensationPointProperty()
		{
			m_InPropertyDestroyer = true;
			EditableStringViewModel compensationPoint = m_CompensationPoint;
			m_CompensationPoint = null;
			RaisePropertyChanged("CompensationPoint");
			if (compensationPoint != null)
			{
				((IDisposable)compensationPoint).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A double checked by the compensation tab.
		/// </summary>
		public EditableDoubleViewModel SideClearanceAngle
		{
			get
			{
				return m_SideClearanceAngle;
			}
		}

		private void DestroySideClearanceAngleProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel sideClearanceAngle = m_SideClearanceAngle;
			m_SideClearanceAngle = null;
			RaisePropertyChanged("SideClearanceAngle");
			if (sideClearanceAngle != null)
			{
				((IDisposable)sideClearanceAngle).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A double checked by the compensation tab.
		/// </summary>
		public EditableDoubleViewModel EndClearanceAngle
		{
			get
			{
				return m_EndClearanceAngle;
			}
		}

		private void DestroyEndClearanceAngleProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel endClearanceAngle = m_EndClearanceAngle;
			m_EndClearanceAngle = null;
			RaisePropertyChanged("EndClearanceAngle");
			if (endClearanceAngle != null)
			{
				((IDisposable)endClearanceAngle).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A double checked by the compensation tab.
		/// </summary>
		public EditableDoubleViewModel ToolClearanceWidth
		{
			get
			{
				return m_ToolClearanceWidth;
			}
		}

		private void DestroyToolClearanceWidthProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel toolClearanceWidth = m_ToolClearanceWidth;
			m_ToolClearanceWidth = null;
			RaisePropertyChanged("ToolClearanceWidth");
			if (toolClearanceWidth != null)
			{
				((IDisposable)toolClearanceWidth).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A double checked by the compensation tab.
		/// </summary>
		public EditableDoubleViewModel ToolClearanceHeight
		{
			get
			{
				return m_ToolClearanceHeight;
			}
		}

		private void DestroyToolClearanceHeightProperty()
		{
			m_InPropertyDestroyer = true;
			EditableDoubleViewModel toolClearanceHeight = m_ToolClearanceHeight;
			m_ToolClearanceHeight = null;
			RaisePropertyChanged("ToolClearanceHeight");
			if (toolClearanceHeight != null)
			{
				((IDisposable)toolClearanceHeight).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Any change inside it is raised here as a DesignerParameters change, which re-runs the
		/// tab checks; its IsValid decides tab 7.
		/// </summary>
		public DesignerParametersViewModel DesignerParameters
		{
			get
			{
				return m_DesignerParameters;
			}
		}

		private void DestroyDesignerParametersProperty()
		{
			m_InPropertyDestroyer = true;
			DesignerParametersViewModel designerParameters = m_DesignerParameters;
			m_DesignerParameters = null;
			RaisePropertyChanged("DesignerParameters");
			if (designerParameters != null)
			{
				((IDisposable)designerParameters).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Any change inside it is raised here under its own name; the insert tab reads its IsValid
		/// only for a threading insert.
		/// </summary>
		public CommonThreadingParametersViewModel CommonThreadingParameters
		{
			get
			{
				return m_CommonThreadingParameters;
			}
		}

		private void DestroyCommonThreadingParametersProperty()
		{
			m_InPropertyDestroyer = true;
			CommonThreadingParametersViewModel commonThreadingParameters = m_CommonThreadingParameters;
			m_CommonThreadingParameters = null;
			RaisePropertyChanged("CommonThreadingParameters");
			if (commonThreadingParameters != null)
			{
				((IDisposable)commonThreadingParameters).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Its changes are relayed as ToolClearanceToolTipKey; its IsValid decides tab 6.
		/// </summary>
		public ToolSetupViewModel ToolSetup
		{
			get
			{
				return m_ToolSetup;
			}
		}

		private void DestroyToolSetupProperty()
		{
			m_InPropertyDestroyer = true;
			ToolSetupViewModel toolSetup = m_ToolSetup;
			m_ToolSetup = null;
			RaisePropertyChanged("ToolSetup");
			if (toolSetup != null)
			{
				((IDisposable)toolSetup).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Not watched for changes, and its tab always passes.
		/// </summary>
		public ToolAssemblyMatingViewModel Mating
		{
			get
			{
				return m_Mating;
			}
		}

		private void DestroyMatingProperty()
		{
			m_InPropertyDestroyer = true;
			ToolAssemblyMatingViewModel mating = m_Mating;
			m_Mating = null;
			RaisePropertyChanged("Mating");
			if (mating != null)
			{
				((IDisposable)mating).Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Set once in the constructor. The private setter compares references, so a new array with
		/// equal members still raises a change.
		/// </summary>
		public IEnumerable<CompensationQuadrant> CompensationQuadrants
		{
			get
			{
				return m_CompensationQuadrants;
			}
			private set
			{
				if (m_CompensationQuadrants != value)
				{
					m_CompensationQuadrants = value;
					RaisePropertyChanged("CompensationQuadrants");
				}
			}
		}

		/// <summary>
		/// Computed from DefineInsertAs on each read; it has no field of its own.
		/// </summary>
		public bool IsThreadingStandardViewVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return DefineInsertAs == InsertType.Threading;
			}
		}

		/// <summary>
		/// The options live in the host under their own names; the model observer raises their
		/// changes.
		/// </summary>
		public unsafe InsertType DefineInsertAs
		{
			get { return Native.Of(RawNativeModel).Get<InsertType>("DefineInsertAs"); }
			set { Native.Of(RawNativeModel)["DefineInsertAs"] = value; }
		}

		/// <summary>
		/// Same host-backed pattern as DefineInsertAs, under the key DefineCuttingSideOn.
		/// </summary>
		public unsafe CuttingSide DefineCuttingSideOn
		{
			get { return Native.Of(RawNativeModel).Get<CuttingSide>("DefineCuttingSideOn"); }
			set { Native.Of(RawNativeModel)["DefineCuttingSideOn"] = value; }
		}

		/// <summary>
		/// Same host-backed pattern, under the key CompensateToolTo.
		/// </summary>
		public unsafe CompensationLocation CompensateToolTo
		{
			get { return Native.Of(RawNativeModel).Get<CompensationLocation>("CompensateToolTo"); }
			set { Native.Of(RawNativeModel)["CompensateToolTo"] = value; }
		}

		/// <summary>
		/// Same host-backed pattern, under the key DefinePlungeFeedDirectionAs.
		/// </summary>
		public unsafe PlungeFeedDirection DefinePlungeFeedDirectionAs
		{
			get { return Native.Of(RawNativeModel).Get<PlungeFeedDirection>("DefinePlungeFeedDirectionAs"); }
			set { Native.Of(RawNativeModel)["DefinePlungeFeedDirectionAs"] = value; }
		}

		/// <summary>
		/// The host's key of the tool clearance tooltips; it is raised again when the tool setup
		/// changes.
		/// </summary>
		public unsafe string ToolClearanceToolTipKey
		{
			get { return Native.Of(RawNativeModel).Get<string>("ToolClearanceToolTipKey"); }
		}

		/// <summary>
		/// The threading standard view follows the insert type. Every change outside the teardown
		/// may change a tab's validity (a child's change is raised here under the child's name).
		/// </summary>
		public override void RaisePropertyChanged(string propertyName)
		{
			// The base raises the named change first; a DefineInsertAs change is then followed by
			// IsThreadingStandardViewVisible, since that property raises no change of its own.
			base.RaisePropertyChanged(propertyName);
			if (propertyName == "DefineInsertAs")
			{
				base.RaisePropertyChanged("IsThreadingStandardViewVisible");
			}
			// Destroyers set m_InPropertyDestroyer before they raise, so the checks, which
			// dereference fields without null tests, are skipped during teardown. Raising
			// MaxWizardTabIndex comes back here and runs the checks a second time; that pass finds
			// the same index and stops.
			if (!m_InPropertyDestroyer)
			{
				UpdateMaxWizardTabIndex(this, null);
			}
		}

		/// <summary>
		/// The wizard may go as far as the first tab that is not valid; with every tab valid there
		/// is no limit (null).
		/// </summary>
		private void UpdateMaxWizardTabIndex(object sender, PropertyChangedEventArgs e)
		{
			// FindIndex runs the checks in list order and stops at the first false one, so later
			// checks do not run; it yields -1 when all pass. Example: insert and cutting
			// definition valid and setup invalid gives 3, since mating always passes.
			int firstInvalidTab = m_TabValidFunctions.FindIndex(isTabValid => !isTabValid());
			int? maxWizardTabIndex = firstInvalidTab < 0 ? (int?)null : firstInvalidTab;
			// Lifted nullable comparison: null against 3 differs, null against null does not, so
			// the property is set and raised only on a real change.
			if (maxWizardTabIndex != m_MaxWizardTabIndex)
			{
				MaxWizardTabIndex = maxWizardTabIndex;
			}
		}

		public int? MaxWizardTabIndex
		{
			get
			{
				return m_MaxWizardTabIndex;
			}
			private set
			{
				// Raises on every set; the equality guard is in UpdateMaxWizardTabIndex, the only
				// caller.
				m_MaxWizardTabIndex = value;
				RaisePropertyChanged("MaxWizardTabIndex");
			}
		}

		/// <summary>
		/// Starts at 0, the insert tab. The setter does no range check; Back and Next keep the
		/// index in range.
		/// </summary>
		public int SelectedWizardTabIndex
		{
			get
			{
				return m_SelectedWizardTabIndex;
			}
			set
			{
				if (m_SelectedWizardTabIndex != value)
				{
					m_SelectedWizardTabIndex = value;
					RaisePropertyChanged("SelectedWizardTabIndex");
				}
			}
		}

		/// <summary>
		/// Text of the manufacturer popup, used both to add a manufacturer and to rename the edited
		/// row.
		/// </summary>
		public string AddManufacturerName
		{
			get
			{
				return m_AddManufacturerName;
			}
			set
			{
				if (m_AddManufacturerName != value)
				{
					m_AddManufacturerName = value;
					RaisePropertyChanged("AddManufacturerName");
				}
			}
		}

		/// <summary>
		/// Opened by the edit command and closed by the add command.
		/// </summary>
		public bool IsAddManufacturerPopupOpen
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_IsAddManufacturerPopupOpen;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (m_IsAddManufacturerPopupOpen != value)
				{
					m_IsAddManufacturerPopupOpen = value;
					RaisePropertyChanged("IsAddManufacturerPopupOpen");
				}
			}
		}

		/// <summary>
		/// Text of the grade popup, used both to add a grade and to rename the edited row.
		/// </summary>
		public string AddGradeName
		{
			get
			{
				return m_AddGradeName;
			}
			set
			{
				if (m_AddGradeName != value)
				{
					m_AddGradeName = value;
					RaisePropertyChanged("AddGradeName");
				}
			}
		}

		/// <summary>
		/// Opened by the grade edit command and closed by the grade add command; cancelling leaves
		/// it unchanged.
		/// </summary>
		public bool IsAddInsertGradePopupOpen
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_IsAddInsertGradePopupOpen;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (m_IsAddInsertGradePopupOpen != value)
				{
					m_IsAddInsertGradePopupOpen = value;
					RaisePropertyChanged("IsAddInsertGradePopupOpen");
				}
			}
		}

		/// <summary>
		/// Only the exact empty string fails: "" gives false, while " " gives true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CanAddManufacturerCommand()
		{
			bool result = AddManufacturerName != string.Empty;
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Same rule as for manufacturers: only "" makes this return false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CanAddGradeCommand()
		{
			bool result = AddGradeName != string.Empty;
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Also called at the end of OnAddGradeCommand, so adding and cancelling leave the same
		/// reset state apart from the popup.
		/// </summary>
		private void OnCancelAddGradeCommand()
		{
			AddGradeName = string.Empty;
			m_EditingInsertGradeIndex = -1;
		}

		/// <summary>
		/// The popup's name goes to the host: a new manufacturer while no row is edited, else the
		/// name of the edited row. The popup then closes, the name empties and editing ends (the
		/// manufacturer popup has no cancel command of its own).
		/// </summary>
		private void OnAddManufacturerCommand(HostModel host)
		{
			// The rename sends an (index, name) value tuple, e.g. (2, "New name") to rename row 2.
			if (m_EditingManufacturerIndex == -1)
				host.Invoke("AddManufacturer", AddManufacturerName);
			else
				host.Invoke("EditManufacturer", (m_EditingManufacturerIndex, AddManufacturerName));
			IsAddManufacturerPopupOpen = false;
			AddManufacturerName = string.Empty;
			m_EditingManufacturerIndex = -1;
		}

		/// <summary>
		/// Opens the popup for the row: the next add renames it.
		/// </summary>
		private void OnEditManufacturerCommand(object item)
		{
			// IndexOf finds the row of the clicked item; if it returns -1, the next add adds
			// instead of renaming. The popup opens with whatever AddManufacturerName holds, which
			// is empty after a completed add, so Add stays unavailable until a name is typed.
			m_EditingManufacturerIndex = ManufacturerReferences.IndexOf((CatalogItemReferenceViewModel)item);
			IsAddManufacturerPopupOpen = true;
		}

		/// <summary>
		/// Same as for manufacturers: a new grade, or the name of the edited row.
		/// </summary>
		private void OnAddGradeCommand(HostModel host)
		{
			// Same choice as for manufacturers; the tuple carries the grade row index.
			if (m_EditingInsertGradeIndex == -1)
				host.Invoke("AddGrade", AddGradeName);
			else
				host.Invoke("EditGrade", (m_EditingInsertGradeIndex, AddGradeName));
			IsAddInsertGradePopupOpen = false;
			// The popup is closed first, then the cancel handler resets the name and the editing
			// index.
			OnCancelAddGradeCommand();
		}

		private void OnEditGradeCommand(object item)
		{
			// As for manufacturers, -1 from IndexOf makes the next grade add a new entry.
			m_EditingInsertGradeIndex = GradeReferences.IndexOf((CatalogItemReferenceViewModel)item);
			IsAddInsertGradePopupOpen = true;
		}

		private void OnEnumDefineInsertAsCommand(string value)
		{
			// Enum.Parse is case-sensitive here and throws for a name that is not a member, or for
			// null. A numeric string such as "1" is also accepted, which gives Threading. The
			// setter writes the value to the host.
			DefineInsertAs = (InsertType)Enum.Parse(typeof(InsertType), value);
			GC.KeepAlive(this);
		}

		private void OnEnumDefineCuttingSideOnCommand(string value)
		{
			// Same parse rule; "Left" or "1" selects CuttingSide.Left.
			DefineCuttingSideOn = (CuttingSide)Enum.Parse(typeof(CuttingSide), value);
			GC.KeepAlive(this);
		}

		private void OnEnumCompensateToolToCommand(string value)
		{
			// Same parse rule against CompensationLocation; "Tip" or "2" gives Tip.
			CompensateToolTo = (CompensationLocation)Enum.Parse(typeof(CompensationLocation), value);
			GC.KeepAlive(this);
		}

		private void OnEnumDefinePlungeFeedDirectionAsCommand(string value)
		{
			// Same parse rule against PlungeFeedDirection.
			DefinePlungeFeedDirectionAs = (PlungeFeedDirection)Enum.Parse(typeof(PlungeFeedDirection), value);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CanWizardBackCommand()
		{
			// Example: on tab 0 Back is unavailable; on tab 1 it is available and leads to tab 0.
			return SelectedWizardTabIndex > 0;
		}

		private void OnWizardBackCommand()
		{
			// The check is repeated, so a direct call on tab 0 does nothing.
			if (SelectedWizardTabIndex > 0)
			{
				int selectedWizardTabIndex = SelectedWizardTabIndex;
				SelectedWizardTabIndex = selectedWizardTabIndex - 1;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CanWizardNextCommand()
		{
			// A child's own values may have changed unheard, so the first invalid tab is found again.
			UpdateMaxWizardTabIndex(this, null);
			int count = m_TabValidFunctions.Count;
			GC.KeepAlive(this);
			// With 8 tabs, a null limit reads as 7: Next is allowed on tab 3 (7 > 3) but not on
			// tab 7. With a limit of 3, tab 2 can go on to 3, but tab 3 cannot pass it. The second
			// clause keeps Next from moving past the last tab.
			return MaxWizardTabIndex.GetValueOrDefault(count - 1) > SelectedWizardTabIndex && SelectedWizardTabIndex != count - 1;
		}

		private void OnWizardNextCommand()
		{
			// Runs the same check again, which also recomputes the limit, so an earlier
			// can-execute answer cannot move the wizard past an invalid tab.
			if (CanWizardNextCommand())
			{
				int selectedWizardTabIndex = SelectedWizardTabIndex;
				SelectedWizardTabIndex = selectedWizardTabIndex + 1;
			}
		}

		private void OnDesignerParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Relaying under the child's own name sends the change through RaisePropertyChanged,
			// which re-runs the tab checks.
			RaisePropertyChanged("DesignerParameters");
		}

		private void OnCommonThreadingParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Same relay; this is how threading parameter changes reach the insert tab's check.
			RaisePropertyChanged("CommonThreadingParameters");
		}

		private void OnToolSetupPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Raised under ToolClearanceToolTipKey rather than ToolSetup, so bound tooltips read
			// the host's key again; the tab checks, tab 6 included, also run again.
			RaisePropertyChanged("ToolClearanceToolTipKey");
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsInsertTabValid()
		{
			// The threading parameters count only for a threading insert. Example: GeneralTurning
			// with invalid threading parameters still passes if both names are valid, while
			// Threading with the same parameters fails.
			bool flag = DefineInsertAs == InsertType.Threading && !m_CommonThreadingParameters.IsValid();
			return !(InsertName.IsInvalid || InsertModelName.IsInvalid || flag);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsCuttingDefinitionTabValid()
		{
			return !(DefinitionName.IsInvalid || InsertCuttingWidth.IsInvalid || ToolOffset.IsInvalid || ToolBackOffset.IsInvalid || DefinitionCornerRadius.IsInvalid);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsMatingTabValid()
		{
			// Always passes, so FindIndex never stops at index 2.
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsSetupTabValid()
		{
			return !(CuttingPlaneName.IsInvalid || CuttingPlaneOffset.IsInvalid || RotationAngle.IsInvalid);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsBoundaryTabValid()
		{
			return !(BoundaryResultName.IsInvalid || BoundaryInsertTolerance.IsInvalid || BoundaryHolderTolerance.IsInvalid);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsCompensationTabValid()
		{
			return !(CompensationPoint.IsInvalid || EndClearanceAngle.IsInvalid || SideClearanceAngle.IsInvalid || ToolClearanceHeight.IsInvalid || ToolClearanceWidth.IsInvalid);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsMachineOrientationTabValid()
		{
			// Reads through the ToolSetup property; the result is whatever the child's IsValid
			// returns.
			return ToolSetup.IsValid();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsParametersTabValid()
		{
			// Reads the field directly; the result is the designer parameters' own IsValid.
			return m_DesignerParameters.IsValid();
		}

		private bool m_IsDisposed;

		private ICommand m_SelectHomePositionCommand;

		private ICommand m_OptimizeInsertCommand;

		private ICommand m_RepairSmallFacesInsertCommand;

		private ICommand m_ImportInsertModelBrowseCommand;

		private ICommand m_ImportInsertModelSolidCommand;

		private ICommand m_SelectInsertCommand;

		private ICommand m_AddManufacturerCommand;

		private ICommand m_RestoreDefaultManufacturersCommand;

		private ICommand m_EditManufacturerCommand;

		private ICommand m_DeleteManufacturerCommand;

		private ICommand m_AddGradeCommand;

		private ICommand m_CancelAddGradeCommand;

		private ICommand m_EditGradeCommand;

		private ICommand m_DeleteGradeCommand;

		private ICommand m_SelectCornerRadiusCommand;

		private ICommand m_EnumDefineInsertAsCommand;

		private ICommand m_EnumDefineCuttingSideOnCommand;

		private ICommand m_SelectCuttingPlaneFaceCommand;

		private ICommand m_SelectCuttingPlaneNamedCommand;

		private ICommand m_SelectRotationAngleCommand;

		private ICommand m_SelectCuttingPlaneOffsetCommand;

		private ICommand m_AdjustBoundaryCommand;

		private ICommand m_ResetBoundaryCommand;

		private ICommand m_SelectToolCenterArcCenterCommand;

		private ICommand m_SelectToolCenterTangentTwoLinesCommand;

		private ICommand m_SelectToolCenterThreePointsCommand;

		private ICommand m_FineAdjustmentCommand;

		private ICommand m_EnumCompensateToolToCommand;

		private ICommand m_EnumDefinePlungeFeedDirectionAsCommand;

		private ICommand m_SelectSideClearanceAngleCommand;

		private ICommand m_SelectEndClearanceAngleCommand;

		private ICommand m_SelectWidthTwoArcsCommand;

		private ICommand m_SelectWidthArcPointCommand;

		private ICommand m_SelectWidthTwoPointsCommand;

		private ICommand m_SelectHeightTwoArcsCommand;

		private ICommand m_SelectHeightArcPointCommand;

		private ICommand m_SelectHeightTwoPointsCommand;

		private ICommand m_WidthGotFocusCommand;

		private ICommand m_WidthLostFocusCommand;

		private ICommand m_HeightGotFocusCommand;

		private ICommand m_HeightLostFocusCommand;

		private ICommand m_SideClearanceAngleGotFocusCommand;

		private ICommand m_SideClearanceAngleLostFocusCommand;

		private ICommand m_EndClearanceAngleGotFocusCommand;

		private ICommand m_EndClearanceAngleLostFocusCommand;

		private ICommand m_WizardBackCommand;

		private ICommand m_WizardNextCommand;

		private EditableStringViewModel m_InsertName;

		private EditableStringViewModel m_InsertModelName;

		private CatalogItemReferenceCollection m_ManufacturerReferences;

		private EditableBoolViewModel m_IsMultiDirectional;

		private EditableStringViewModel m_InsertManufacturerCode;

		private CatalogItemReferenceCollection m_GradeReferences;

		private EditableStringViewModel m_DefinitionName;

		private EditableDoubleViewModel m_DefinitionCornerRadius;

		private EditableDoubleViewModel m_InsertCuttingWidth;

		private EditableIntViewModel m_ToolOffset;

		private EditableIntViewModel m_ToolBackOffset;

		private EditableDoubleViewModel m_HomePositionX;

		private EditableDoubleViewModel m_HomePositionZ;

		private CoolantViewModel m_StandardCoolant;

		private CoolantViewModel m_CustomCoolant;

		private EditableStringViewModel m_CuttingPlaneName;

		private EditableDoubleViewModel m_RotationAngle;

		private EditableDoubleViewModel m_CuttingPlaneOffset;

		private EditableUpDirectionViewModel m_DefineUpAs;

		private EditableStringViewModel m_BoundaryResultName;

		private EditableDoubleViewModel m_BoundaryInsertTolerance;

		private EditableDoubleViewModel m_BoundaryHolderTolerance;

		private EditableStringViewModel m_CompensationPoint;

		private EditableDoubleViewModel m_SideClearanceAngle;

		private EditableDoubleViewModel m_EndClearanceAngle;

		private EditableDoubleViewModel m_ToolClearanceWidth;

		private EditableDoubleViewModel m_ToolClearanceHeight;

		private DesignerParametersViewModel m_DesignerParameters;

		private CommonThreadingParametersViewModel m_CommonThreadingParameters;

		private ToolSetupViewModel m_ToolSetup;

		private ToolAssemblyMatingViewModel m_Mating;

		private IEnumerable<CompensationQuadrant> m_CompensationQuadrants;

		/// <summary>
		/// The default of 0 selects the first tab.
		/// </summary>
		private int m_SelectedWizardTabIndex;

		private string m_AddManufacturerName;

		private bool m_IsAddManufacturerPopupOpen;

		private string m_AddGradeName;

		private bool m_IsAddInsertGradePopupOpen;

		/// <summary>
		/// Kept so that DetachChildPropertyChangedHandlers can remove the same delegates the
		/// constructor attached.
		/// </summary>
		private PropertyChangedEventHandler m_DesignerParametersPropertyChangedHandler;

		private PropertyChangedEventHandler m_CommonThreadingParametersPropertyChangedHandler;

		private PropertyChangedEventHandler m_ToolSetupPropertyChangedHandler;

		/// <summary>
		/// Null means no tab is invalid, so there is no limit; otherwise it holds the index of the
		/// first invalid tab.
		/// </summary>
		private int? m_MaxWizardTabIndex;

		/// <summary>
		/// Its order is the tab order, and its Count is the tab count that Next uses.
		/// </summary>
		private List<Func<bool>> m_TabValidFunctions;

		/// <summary>
		/// -1 while adding; otherwise the row that the next manufacturer add renames.
		/// </summary>
		private int m_EditingManufacturerIndex;

		/// <summary>
		/// -1 while adding; otherwise the row that the next grade add renames.
		/// </summary>
		private int m_EditingInsertGradeIndex;

		public enum CplaneCoordinateMode
		{
			Default,
			LatheDiameter
		}

		/// <summary>
		/// EnumDefineInsertAsCommand parses these member names. Threading is the member that
		/// changes the insert tab's check and the threading view.
		/// </summary>
		public enum InsertType
		{
			GeneralTurning,
			Threading,
			Grooving
		}

		public enum CuttingSide
		{
			Right,
			Left
		}

		/// <summary>
		/// CompensationQuadrants lists these members in declaration order.
		/// </summary>
		public enum CompensationQuadrant
		{
			One,
			Two,
			Three,
			Four
		}

		/// <summary>
		/// EnumCompensateToolToCommand parses these member names.
		/// </summary>
		public enum CompensationLocation
		{
			Corner,
			Center,
			Tip,
			Edge
		}

		public enum UpDirection
		{
			Defined,
			Opposite
		}

		/// <summary>
		/// Shares its member names with UpDirection; EnumDefinePlungeFeedDirectionAsCommand parses
		/// against this enum only.
		/// </summary>
		public enum PlungeFeedDirection
		{
			Defined,
			Opposite
		}

		/// <summary>
		/// Wraps the host's up-direction child for DefineUpAs and adds only disposal to
		/// AssignValueViewModel.
		/// </summary>
		public class EditableUpDirectionViewModel : AssignValueViewModel
		{
			public unsafe EditableUpDirectionViewModel(IInsertAndDefinitionModal.IEditableUpDirection* model)
				: base(model)
			{
			}

			/// <summary>
			/// The first disposing call sets its own m_IsDisposed. The base runs on every call,
			/// from the finally even if the try throws, and the finalizer path only calls the base.
			/// </summary>
			[HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
				{
					try
					{
						if (!m_IsDisposed)
						{
							m_IsDisposed = true;
						}
					}
					finally
					{
						base.Dispose(true);
					}
					return;
				}
				try
				{
				}
				finally
				{
					base.Dispose(false);
				}
			}

			/// <summary>
			/// Set on the first disposing call; it is read only by that call's check.
			/// </summary>
			private bool m_IsDisposed;
		}
	}
}
