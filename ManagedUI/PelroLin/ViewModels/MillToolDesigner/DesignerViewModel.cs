/*
 * Exposes a native tool designer model to WPF as one large view model. The constructor wraps each
 * named child of the host model in an editor, list or dimension view model, registers a destroyer
 * for each, and binds most commands to host.Invoke calls by name. The host owns the selected tab,
 * the tool type and the unit system: this class reads and writes them by name and follows their
 * changes through its own PropertyChanged. Tool type and type group selection are kept in step
 * both ways. A four-tab wizard moves with Back and Next, and Next is capped by MaxWizardTabIndex,
 * which is recomputed from per-tab validity whenever one of the tool tab's eight values changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PelroLin.ViewModels.MillToolDesigner
{
  #region DesignerViewModel

  public partial class DesignerViewModel : DesignerModelViewModel
  {

    #region Constructors/finalizers

    // Guard to detect redundancy.
    private bool m_IsDisposed = false;

    /// <summary>
    /// Creates the commands, the values, the dimensions, the editors and the lists over the host's
    /// designer, each released by its destroyer; the commands without a handler are host work. The
    /// type groups are the host's; the tool type selects one. The tool tab's values decide how far
    /// the wizard may go.
    /// </summary>
    public unsafe DesignerViewModel(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner* model)
      : base(model)
    {
      // The host wrapper is fetched once and captured by every command lambda below, so each
      // command keeps it reachable for as long as the command lives. Every child below is looked
      // up by a plain string name, so a host member renamed on the native side is not caught by
      // the compiler.
      NativeHost.HostModel host = NativeHost.Native.Of(model);
      // Each host command is built from a single lambda that calls host.Invoke with the
      // operation's name, and no can-execute function is supplied. The string must match an
      // operation the host knows.
      this.m_ImportGeometryFromFileCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ImportGeometryFromFile"));
      // Each child is paired with its destroyer right after it is created. A new field needs both
      // lines, or the destroyer mechanism never nulls and disposes it.
      this.RegisterPropertyDestroyer(this.DestroyImportGeometryFromFileCommandProperty);
      this.m_BreakAssociationsCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("BreakAssociations"));
      this.RegisterPropertyDestroyer(this.DestroyBreakAssociationsCommandProperty);
      this.m_DropAntiCollisionModelCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("DropAntiCollisionModel"));
      this.RegisterPropertyDestroyer(this.DestroyDropAntiCollisionModelCommandProperty);
      this.m_ImportGeometryFromLevelCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ImportGeometryFromLevel"));
      this.RegisterPropertyDestroyer(this.DestroyImportGeometryFromLevelCommandProperty);
      this.m_ExportGeometryToLevelCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ExportGeometryToLevel"));
      this.RegisterPropertyDestroyer(this.DestroyExportGeometryToLevelCommandProperty);
      this.m_SelectShoulderTaperLineCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("SelectShoulderTaperLine"));
      this.RegisterPropertyDestroyer(this.DestroySelectShoulderTaperLineCommandProperty);
      this.m_SelectShoulderTaperTwoPointsCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("SelectShoulderTaperTwoPoints"));
      this.RegisterPropertyDestroyer(this.DestroySelectShoulderTaperTwoPointsCommandProperty);
      this.m_ToggleViewCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ToggleView"));
      this.RegisterPropertyDestroyer(this.DestroyToggleViewCommandProperty);
      this.m_CalculateFeedsAndSpeedsCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("CalculateFeedsAndSpeeds"));
      this.RegisterPropertyDestroyer(this.DestroyCalculateFeedsAndSpeedsCommandProperty);
      // The four tab focus commands and NameGotFocusCommand only report focus to the host. The
      // wizard itself moves between tabs by writing SelectedTab, not through these commands.
      this.m_ToolTabGotFocusCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ToolTabGotFocus"));
      this.RegisterPropertyDestroyer(this.DestroyToolTabGotFocusCommandProperty);
      this.m_GeometryTabGotFocusCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("GeometryTabGotFocus"));
      this.RegisterPropertyDestroyer(this.DestroyGeometryTabGotFocusCommandProperty);
      this.m_ParametersTabGotFocusCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ParametersTabGotFocus"));
      this.RegisterPropertyDestroyer(this.DestroyParametersTabGotFocusCommandProperty);
      this.m_CoolantTabGotFocusCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("CoolantTabGotFocus"));
      this.RegisterPropertyDestroyer(this.DestroyCoolantTabGotFocusCommandProperty);
      this.m_NameGotFocusCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("NameGotFocus"));
      this.RegisterPropertyDestroyer(this.DestroyNameGotFocusCommandProperty);
      // Back and Next are the only two commands handled in this class rather than by the host.
      // Each moves SelectedTab by one and is gated by its own can-execute method.
      this.m_WizardBackCommand = new ManagedUI.Controls.Commands.DelegateCommand(this.OnWizardBackCommand, this.CanWizardBackCommand);
      this.RegisterPropertyDestroyer(this.DestroyWizardBackCommandProperty);
      this.m_WizardNextCommand = new ManagedUI.Controls.Commands.DelegateCommand(this.OnWizardNextCommand, this.CanWizardNextCommand);
      this.RegisterPropertyDestroyer(this.DestroyWizardNextCommandProperty);
      // Plain values take the raw host child directly. The richer editors and lists further down
      // first re-type the child through NativeHost.Native.Wrap to the interface their constructor
      // expects.
      this.m_ShowToolTabWarning = new EditableBoolViewModel(host.Child("ShowToolTabWarning"));
      this.RegisterPropertyDestroyer(this.DestroyShowToolTabWarningProperty);
      this.m_ShowParametersTabWarning = new EditableBoolViewModel(host.Child("ShowParametersTabWarning"));
      this.RegisterPropertyDestroyer(this.DestroyShowParametersTabWarningProperty);
      // ToolNumber is one of the eight values that IsToolTabValid checks. The constructor also
      // subscribes to its changes, so editing it recomputes the wizard limit.
      this.m_ToolNumber = new EditableIntViewModel(host.Child("ToolNumber"));
      this.RegisterPropertyDestroyer(this.DestroyToolNumberProperty);
      this.m_HeadNumber = new EditableIntViewModel(host.Child("HeadNumber"));
      this.RegisterPropertyDestroyer(this.DestroyHeadNumberProperty);
      // The three catalog lists each need a different wrapped interface: ICatalogManufacturerList
      // for manufacturers, IEditableCatalogItemList for grades and ICatalogItemList for tool
      // materials.
      this.m_CatalogManufacturers = new CatalogManufacturerListViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.ICatalogManufacturerList>(host.Child("CatalogManufacturers")));
      this.RegisterPropertyDestroyer(this.DestroyCatalogManufacturersProperty);
      this.m_ManufacturerCode = new EditableStringViewModel(host.Child("ManufacturerCode"));
      this.RegisterPropertyDestroyer(this.DestroyManufacturerCodeProperty);
      this.m_CatalogGrades = new CatalogGradeListViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IEditableCatalogItemList>(host.Child("CatalogGrades")));
      this.RegisterPropertyDestroyer(this.DestroyCatalogGradesProperty);
      this.m_HelixAngle = new EditableDoubleViewModel(host.Child("HelixAngle"));
      this.RegisterPropertyDestroyer(this.DestroyHelixAngleProperty);
      // Enum-like settings such as the helix type use the nested editor types declared in this
      // class. Each one is built over one of IDesigner's nested editable interfaces.
      this.m_DefineHelixAs = new EditableHelixTypeViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableHelixType>(host.Child("DefineHelixAs")));
      this.RegisterPropertyDestroyer(this.DestroyDefineHelixAsProperty);
      this.m_IsVariablePitch = new EditableBoolViewModel(host.Child("IsVariablePitch"));
      this.RegisterPropertyDestroyer(this.DestroyIsVariablePitchProperty);
      this.m_RequiredPilotDiameter = new EditableDoubleViewModel(host.Child("RequiredPilotDiameter"));
      this.RegisterPropertyDestroyer(this.DestroyRequiredPilotDiameterProperty);
      this.m_Chuck = new EditableStringViewModel(host.Child("Chuck"));
      this.RegisterPropertyDestroyer(this.DestroyChuckProperty);
      this.m_Scalable = new EditableBoolViewModel(host.Child("Scalable"));
      this.RegisterPropertyDestroyer(this.DestroyScalableProperty);
      // Every dimension from OverallLength to NeckLength, ThreadInfo included, is a
      // DesignerDimensionViewModel over an IDesignerDimension child. Only the host name differs
      // between them.
      this.m_OverallLength = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("OverallLength")));
      this.RegisterPropertyDestroyer(this.DestroyOverallLengthProperty);
      this.m_CuttingLength = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("CuttingLength")));
      this.RegisterPropertyDestroyer(this.DestroyCuttingLengthProperty);
      this.m_PrimaryDiameter = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("PrimaryDiameter")));
      this.RegisterPropertyDestroyer(this.DestroyPrimaryDiameterProperty);
      this.m_SecondaryDiameter = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("SecondaryDiameter")));
      this.RegisterPropertyDestroyer(this.DestroySecondaryDiameterProperty);
      this.m_SecondaryLength = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("SecondaryLength")));
      this.RegisterPropertyDestroyer(this.DestroySecondaryLengthProperty);
      this.m_PrimaryAngle = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("PrimaryAngle")));
      this.RegisterPropertyDestroyer(this.DestroyPrimaryAngleProperty);
      this.m_SecondaryAngle = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("SecondaryAngle")));
      this.RegisterPropertyDestroyer(this.DestroySecondaryAngleProperty);
      this.m_TertiaryAngle = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("TertiaryAngle")));
      this.RegisterPropertyDestroyer(this.DestroyTertiaryAngleProperty);
      this.m_PrimaryCornerRadius = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("PrimaryCornerRadius")));
      this.RegisterPropertyDestroyer(this.DestroyPrimaryCornerRadiusProperty);
      this.m_SecondaryCornerRadius = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("SecondaryCornerRadius")));
      this.RegisterPropertyDestroyer(this.DestroySecondaryCornerRadiusProperty);
      this.m_TertiaryCornerRadius = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("TertiaryCornerRadius")));
      this.RegisterPropertyDestroyer(this.DestroyTertiaryCornerRadiusProperty);
      this.m_PrimaryChamferLength = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("PrimaryChamferLength")));
      this.RegisterPropertyDestroyer(this.DestroyPrimaryChamferLengthProperty);
      this.m_SecondaryChamferLength = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("SecondaryChamferLength")));
      this.RegisterPropertyDestroyer(this.DestroySecondaryChamferLengthProperty);
      this.m_IsTapLeftHanded = new EditableBoolViewModel(host.Child("IsTapLeftHanded"));
      this.RegisterPropertyDestroyer(this.DestroyIsTapLeftHandedProperty);
      this.m_DefineTapTipTreatmentAs = new EditableTapTipTreatmentViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableTapTipTreatment>(host.Child("DefineTapTipTreatmentAs")));
      this.RegisterPropertyDestroyer(this.DestroyDefineTapTipTreatmentAsProperty);
      this.m_DefineThreadFormAs = new EditableThreadFormViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableThreadForm>(host.Child("DefineThreadFormAs")));
      this.RegisterPropertyDestroyer(this.DestroyDefineThreadFormAsProperty);
      this.m_ThreadInfo = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("ThreadInfo")));
      this.RegisterPropertyDestroyer(this.DestroyThreadInfoProperty);
      // Both corner treatment settings share EditableCornerTreatmentViewModel over
      // IEditableCornerTreatment. Only the host name tells the primary and secondary settings
      // apart.
      this.m_DefinePrimaryCornerTreatmentAs = new EditableCornerTreatmentViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableCornerTreatment>(host.Child("DefinePrimaryCornerTreatmentAs")));
      this.RegisterPropertyDestroyer(this.DestroyDefinePrimaryCornerTreatmentAsProperty);
      this.m_DefineSecondaryCornerTreatmentAs = new EditableCornerTreatmentViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableCornerTreatment>(host.Child("DefineSecondaryCornerTreatmentAs")));
      this.RegisterPropertyDestroyer(this.DestroyDefineSecondaryCornerTreatmentAsProperty);
      this.m_ShoulderLength = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("ShoulderLength")));
      this.RegisterPropertyDestroyer(this.DestroyShoulderLengthProperty);
      this.m_ShoulderDiameter = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("ShoulderDiameter")));
      this.RegisterPropertyDestroyer(this.DestroyShoulderDiameterProperty);
      this.m_ShankDiameter = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("ShankDiameter")));
      this.RegisterPropertyDestroyer(this.DestroyShankDiameterProperty);
      this.m_DefineShankStyleAs = new EditableShankStyleViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableShankStyle>(host.Child("DefineShankStyleAs")));
      this.RegisterPropertyDestroyer(this.DestroyDefineShankStyleAsProperty);
      this.m_TaperLength = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("TaperLength")));
      this.RegisterPropertyDestroyer(this.DestroyTaperLengthProperty);
      this.m_TaperAngle = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("TaperAngle")));
      this.RegisterPropertyDestroyer(this.DestroyTaperAngleProperty);
      this.m_NeckDiameter = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("NeckDiameter")));
      this.RegisterPropertyDestroyer(this.DestroyNeckDiameterProperty);
      this.m_NeckLength = new DesignerDimensionViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host.Child("NeckLength")));
      this.RegisterPropertyDestroyer(this.DestroyNeckLengthProperty);
      // The anti-collision model and the parametric model each get their own
      // EditableModelRenderingViewModel. Both are built over the same IEditableModelRendering
      // interface.
      this.m_RenderAntiCollisionModelAs = new EditableModelRenderingViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableModelRendering>(host.Child("RenderAntiCollisionModelAs")));
      this.RegisterPropertyDestroyer(this.DestroyRenderAntiCollisionModelAsProperty);
      this.m_RenderParametricModelAs = new EditableModelRenderingViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableModelRendering>(host.Child("RenderParametricModelAs")));
      this.RegisterPropertyDestroyer(this.DestroyRenderParametricModelAsProperty);
      this.m_MaximumCuttingDeviation = new EditableDoubleViewModel(host.Child("MaximumCuttingDeviation"));
      this.RegisterPropertyDestroyer(this.DestroyMaximumCuttingDeviationProperty);
      this.m_ModelOpacity = new EditableDoubleViewModel(host.Child("ModelOpacity"));
      this.RegisterPropertyDestroyer(this.DestroyModelOpacityProperty);
      this.m_StandardSizeTools = new StandardSizeToolListViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList>(host.Child("StandardSizeTools")));
      this.RegisterPropertyDestroyer(this.DestroyStandardSizeToolsProperty);
      this.m_LengthOffset = new EditableIntViewModel(host.Child("LengthOffset"));
      this.RegisterPropertyDestroyer(this.DestroyLengthOffsetProperty);
      this.m_DiameterOffset = new EditableIntViewModel(host.Child("DiameterOffset"));
      this.RegisterPropertyDestroyer(this.DestroyDiameterOffsetProperty);
      // From here on the feeds, speeds and peck values are plain editable doubles and ints. None
      // of them feeds the wizard limit.
      this.m_SurfaceFeetPerMinute = new EditableDoubleViewModel(host.Child("SurfaceFeetPerMinute"));
      this.RegisterPropertyDestroyer(this.DestroySurfaceFeetPerMinuteProperty);
      this.m_FeedPerTooth = new EditableDoubleViewModel(host.Child("FeedPerTooth"));
      this.RegisterPropertyDestroyer(this.DestroyFeedPerToothProperty);
      this.m_NumberOfFlutes = new EditableIntViewModel(host.Child("NumberOfFlutes"));
      this.RegisterPropertyDestroyer(this.DestroyNumberOfFlutesProperty);
      this.m_FeedRate = new EditableDoubleViewModel(host.Child("FeedRate"));
      this.RegisterPropertyDestroyer(this.DestroyFeedRateProperty);
      this.m_PlungeRate = new EditableDoubleViewModel(host.Child("PlungeRate"));
      this.RegisterPropertyDestroyer(this.DestroyPlungeRateProperty);
      this.m_RetractRate = new EditableDoubleViewModel(host.Child("RetractRate"));
      this.RegisterPropertyDestroyer(this.DestroyRetractRateProperty);
      this.m_SpindleSpeed = new EditableIntViewModel(host.Child("SpindleSpeed"));
      this.RegisterPropertyDestroyer(this.DestroySpindleSpeedProperty);
      this.m_CatalogToolMaterials = new CatalogToolMaterialListViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.Observable.ICatalogItemList>(host.Child("CatalogToolMaterials")));
      this.RegisterPropertyDestroyer(this.DestroyCatalogToolMaterialsProperty);
      this.m_CuttingSpeedAdjustment = new EditableDoubleViewModel(host.Child("CuttingSpeedAdjustment"));
      this.RegisterPropertyDestroyer(this.DestroyCuttingSpeedAdjustmentProperty);
      this.m_FeedPerToothAdjustment = new EditableDoubleViewModel(host.Child("FeedPerToothAdjustment"));
      this.RegisterPropertyDestroyer(this.DestroyFeedPerToothAdjustmentProperty);
      this.m_Peck1 = new EditableDoubleViewModel(host.Child("Peck1"));
      this.RegisterPropertyDestroyer(this.DestroyPeck1Property);
      this.m_Peck2 = new EditableDoubleViewModel(host.Child("Peck2"));
      this.RegisterPropertyDestroyer(this.DestroyPeck2Property);
      this.m_PeckClearance = new EditableDoubleViewModel(host.Child("PeckClearance"));
      this.RegisterPropertyDestroyer(this.DestroyPeckClearanceProperty);
      this.m_Dwell = new EditableDoubleViewModel(host.Child("Dwell"));
      this.RegisterPropertyDestroyer(this.DestroyDwellProperty);
      this.m_ChipBreak = new EditableDoubleViewModel(host.Child("ChipBreak"));
      this.RegisterPropertyDestroyer(this.DestroyChipBreakProperty);
      // Unlike the other children, the cycle references are stored by SetCatalogItemReference,
      // which writes the field through ref. The field is therefore filled inside that call rather
      // than by an assignment here.
      this.SetCatalogItemReference(ref this.m_CycleReferences, NativeHost.Native.Wrap<ICatalogItemReferenceCollection>(host.Child("CycleReferences")));
      this.RegisterPropertyDestroyer(this.DestroyCycleReferencesProperty);
      this.m_IsRoughingTool = new EditableBoolViewModel(host.Child("IsRoughingTool"));
      this.RegisterPropertyDestroyer(this.DestroyIsRoughingToolProperty);
      this.m_IsFinishingTool = new EditableBoolViewModel(host.Child("IsFinishingTool"));
      this.RegisterPropertyDestroyer(this.DestroyIsFinishingToolProperty);
      this.m_RoughXYStepoverPercent = new EditableDoubleViewModel(host.Child("RoughXYStepoverPercent"));
      this.RegisterPropertyDestroyer(this.DestroyRoughXYStepoverPercentProperty);
      this.m_RoughXYStepoverValue = new EditableDoubleViewModel(host.Child("RoughXYStepoverValue"));
      this.RegisterPropertyDestroyer(this.DestroyRoughXYStepoverValueProperty);
      this.m_RoughZStepdownPercent = new EditableDoubleViewModel(host.Child("RoughZStepdownPercent"));
      this.RegisterPropertyDestroyer(this.DestroyRoughZStepdownPercentProperty);
      this.m_RoughZStepdownValue = new EditableDoubleViewModel(host.Child("RoughZStepdownValue"));
      this.RegisterPropertyDestroyer(this.DestroyRoughZStepdownValueProperty);
      this.m_FinishXYStepoverPercent = new EditableDoubleViewModel(host.Child("FinishXYStepoverPercent"));
      this.RegisterPropertyDestroyer(this.DestroyFinishXYStepoverPercentProperty);
      this.m_FinishXYStepoverValue = new EditableDoubleViewModel(host.Child("FinishXYStepoverValue"));
      this.RegisterPropertyDestroyer(this.DestroyFinishXYStepoverValueProperty);
      this.m_FinishZStepdownPercent = new EditableDoubleViewModel(host.Child("FinishZStepdownPercent"));
      this.RegisterPropertyDestroyer(this.DestroyFinishZStepdownPercentProperty);
      this.m_FinishZStepdownValue = new EditableDoubleViewModel(host.Child("FinishZStepdownValue"));
      this.RegisterPropertyDestroyer(this.DestroyFinishZStepdownValueProperty);
      // Standard and custom coolant use the same helper and the same
      // IToolCoolantReferenceCollection interface. Each fills its own field by ref.
      this.SetCoolantReference(ref this.m_StandardCoolant, NativeHost.Native.Wrap<IToolCoolantReferenceCollection>(host.Child("StandardCoolant")));
      this.RegisterPropertyDestroyer(this.DestroyStandardCoolantProperty);
      this.SetCoolantReference(ref this.m_CustomCoolant, NativeHost.Native.Wrap<IToolCoolantReferenceCollection>(host.Child("CustomCoolant")));
      this.RegisterPropertyDestroyer(this.DestroyCustomCoolantProperty);
      // Inside this class the name Type means the nested tool type enum, not System.Type. ToList
      // builds the list of items once. Without it, each enumeration would create new TypeGroupItem
      // objects, and the reference check in SelectedTypeGroupItem would never see the current item
      // as equal. Items the host adds later are not picked up.
      this.TypeGroupItems = host.Child("TypeGroupItems").Items.Select(item => new TypeGroupItem(item.Get<Type>("DefineToolAs"), item.Get<TypeGroup>("GroupTypeBy"))).ToList();
      // Enum.GetValues returns every member in numeric order. The cast to a typed array holds
      // because the runtime returns an array whose element type is the enum. ThreadForms therefore
      // ends with Undefined, value 7.
      this.HelixTypes = (HelixType[])Enum.GetValues(typeof(HelixType));
      this.ThreadForms = (ThreadForm[])Enum.GetValues(typeof(ThreadForm));
      this.SpindleDirections = (SpindleDirection[])Enum.GetValues(typeof(SpindleDirection));
      // This call needs TypeGroupItems from the line above, because it loops over that list. It
      // selects the item whose type equals the host's DefineToolAs, and the selection setter then
      // writes that same type back to the host. If no item matches, SelectedTypeGroupItem stays
      // null.
      this.SetSelectedTypeGroupItemFromDefineToolAs();
      // The stored flag starts false, so this assignment raises IsMetricSelected only when the
      // host reports true.
      this.IsMetricSelected = host.Get<bool>("IsMetricSelected");
      // The handler is subscribed only after the initial host values are copied, so the
      // constructor's own writes above are not routed through it. From here on, changes named
      // IsMetricSelected or DefineToolAs re-read the host.
      this.PropertyChanged += this.OnHostValueChanged;
      // A function's position in this list is its DesignerTab number: Tool 0, Geometry 1,
      // Parameters 2, Coolant 3. UpdateMaxWizardTabIndex turns a list index into a tab limit, and
      // CanWizardNextCommand uses the count to find the last tab. The order and the count must
      // therefore follow the enum.
      this.m_TabValidFunctions = new List<System.Func<bool>> { this.IsToolTabValid, this.IsGeometryTabValid, this.IsParametersTabValid, this.IsCoolantTabValid };
      // These are exactly the eight values that IsToolTabValid reads. Any PropertyChanged from one
      // of them, whatever the property name, recomputes the limit. A value added to IsToolTabValid
      // but not to this array would change validity without moving the limit until another listed
      // value changes.
      foreach (INotifyPropertyChanged value in new INotifyPropertyChanged[] { this.m_ToolNumber, this.m_LengthOffset, this.m_DiameterOffset, this.m_HeadNumber, this.m_ManufacturerCode, this.m_HelixAngle, this.m_RequiredPilotDiameter, this.m_Chuck })
        value.PropertyChanged += this.UpdateMaxWizardTabIndex;
      // Sets the starting limit, since MaxWizardTabIndex is null (no limit) until this runs. The
      // event arguments are null because the handler never reads them.
      this.UpdateMaxWizardTabIndex(this, null);
    }

    /// <summary>
    /// A method to dispose of the instance.
    /// </summary>
    /// <param name="disposing">True if called from Dispose() or false if called from the finalizer.</param>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
    protected override void Dispose(bool disposing)
    {
	    // Both branches end with base.Dispose inside finally, so the base class is reached even if
	    // the try body throws. The flag is set only on the first disposing call, while
	    // base.Dispose(true) runs on every call.
	    if (disposing)
	    {
		    // Free the state
            try
            {
                // Guard to detect redundancy
                if (this.m_IsDisposed == false)
                {
                    this.m_IsDisposed = true;
                }
            }
            finally
            {
                base.Dispose(true);
            }
	    }
        else
        {
            // Free only state for which the class has exclusive ownership
            try
            {
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }

    #endregion

    #region Commands
    /// <summary>
    /// Holds the command built in the constructor. Its destroyer nulls the field and raises the
    /// property name before disposing, so afterwards the getter returns null.
    /// </summary>
    private ICommand m_ImportGeometryFromFileCommand;
    private void DestroyImportGeometryFromFileCommandProperty()
    {
      this.DestroyProperty(ref this.m_ImportGeometryFromFileCommand, "ImportGeometryFromFileCommand");
    }
    [DisplayName("ImportGeometryFromFileCommand")]
    public ICommand ImportGeometryFromFileCommand
    {
      get { return this.m_ImportGeometryFromFileCommand; }
    }

    private ICommand m_BreakAssociationsCommand;
    private void DestroyBreakAssociationsCommandProperty()
    {
      this.DestroyProperty(ref this.m_BreakAssociationsCommand, "BreakAssociationsCommand");
    }
    [DisplayName("BreakAssociationsCommand")]
    public ICommand BreakAssociationsCommand
    {
      get { return this.m_BreakAssociationsCommand; }
    }

    private ICommand m_DropAntiCollisionModelCommand;
    private void DestroyDropAntiCollisionModelCommandProperty()
    {
      this.DestroyProperty(ref this.m_DropAntiCollisionModelCommand, "DropAntiCollisionModelCommand");
    }
    [DisplayName("DropAntiCollisionModelCommand")]
    public ICommand DropAntiCollisionModelCommand
    {
      get { return this.m_DropAntiCollisionModelCommand; }
    }

    private ICommand m_ImportGeometryFromLevelCommand;
    private void DestroyImportGeometryFromLevelCommandProperty()
    {
      this.DestroyProperty(ref this.m_ImportGeometryFromLevelCommand, "ImportGeometryFromLevelCommand");
    }
    [DisplayName("ImportGeometryFromLevelCommand")]
    public ICommand ImportGeometryFromLevelCommand
    {
      get { return this.m_ImportGeometryFromLevelCommand; }
    }

    private ICommand m_ExportGeometryToLevelCommand;
    private void DestroyExportGeometryToLevelCommandProperty()
    {
      this.DestroyProperty(ref this.m_ExportGeometryToLevelCommand, "ExportGeometryToLevelCommand");
    }
    [DisplayName("ExportGeometryToLevelCommand")]
    public ICommand ExportGeometryToLevelCommand
    {
      get { return this.m_ExportGeometryToLevelCommand; }
    }

    private ICommand m_SelectShoulderTaperLineCommand;
    private void DestroySelectShoulderTaperLineCommandProperty()
    {
      this.DestroyProperty(ref this.m_SelectShoulderTaperLineCommand, "SelectShoulderTaperLineCommand");
    }
    [DisplayName("SelectShoulderTaperLineCommand")]
    public ICommand SelectShoulderTaperLineCommand
    {
      get { return this.m_SelectShoulderTaperLineCommand; }
    }

    private ICommand m_SelectShoulderTaperTwoPointsCommand;
    private void DestroySelectShoulderTaperTwoPointsCommandProperty()
    {
      this.DestroyProperty(ref this.m_SelectShoulderTaperTwoPointsCommand, "SelectShoulderTaperTwoPointsCommand");
    }
    [DisplayName("SelectShoulderTaperTwoPointsCommand")]
    public ICommand SelectShoulderTaperTwoPointsCommand
    {
      get { return this.m_SelectShoulderTaperTwoPointsCommand; }
    }

    private ICommand m_ToggleViewCommand;
    private void DestroyToggleViewCommandProperty()
    {
      this.DestroyProperty(ref this.m_ToggleViewCommand, "ToggleViewCommand");
    }
    [DisplayName("ToggleViewCommand")]
    public ICommand ToggleViewCommand
    {
      get { return this.m_ToggleViewCommand; }
    }

    private ICommand m_CalculateFeedsAndSpeedsCommand;
    private void DestroyCalculateFeedsAndSpeedsCommandProperty()
    {
      this.DestroyProperty(ref this.m_CalculateFeedsAndSpeedsCommand, "CalculateFeedsAndSpeedsCommand");
    }
    [DisplayName("CalculateFeedsAndSpeedsCommand")]
    public ICommand CalculateFeedsAndSpeedsCommand
    {
      get { return this.m_CalculateFeedsAndSpeedsCommand; }
    }

    private ICommand m_ToolTabGotFocusCommand;
    private void DestroyToolTabGotFocusCommandProperty()
    {
      this.DestroyProperty(ref this.m_ToolTabGotFocusCommand, "ToolTabGotFocusCommand");
    }
    [DisplayName("ToolTabGotFocusCommand")]
    public ICommand ToolTabGotFocusCommand
    {
      get { return this.m_ToolTabGotFocusCommand; }
    }

    private ICommand m_GeometryTabGotFocusCommand;
    private void DestroyGeometryTabGotFocusCommandProperty()
    {
      this.DestroyProperty(ref this.m_GeometryTabGotFocusCommand, "GeometryTabGotFocusCommand");
    }
    [DisplayName("GeometryTabGotFocusCommand")]
    public ICommand GeometryTabGotFocusCommand
    {
      get { return this.m_GeometryTabGotFocusCommand; }
    }

    private ICommand m_ParametersTabGotFocusCommand;
    private void DestroyParametersTabGotFocusCommandProperty()
    {
      this.DestroyProperty(ref this.m_ParametersTabGotFocusCommand, "ParametersTabGotFocusCommand");
    }
    [DisplayName("ParametersTabGotFocusCommand")]
    public ICommand ParametersTabGotFocusCommand
    {
      get { return this.m_ParametersTabGotFocusCommand; }
    }

    private ICommand m_CoolantTabGotFocusCommand;
    private void DestroyCoolantTabGotFocusCommandProperty()
    {
      this.DestroyProperty(ref this.m_CoolantTabGotFocusCommand, "CoolantTabGotFocusCommand");
    }
    [DisplayName("CoolantTabGotFocusCommand")]
    public ICommand CoolantTabGotFocusCommand
    {
      get { return this.m_CoolantTabGotFocusCommand; }
    }

    private ICommand m_NameGotFocusCommand;
    private void DestroyNameGotFocusCommandProperty()
    {
      this.DestroyProperty(ref this.m_NameGotFocusCommand, "NameGotFocusCommand");
    }
    [DisplayName("NameGotFocusCommand")]
    public ICommand NameGotFocusCommand
    {
      get { return this.m_NameGotFocusCommand; }
    }

    /// <summary>
    /// Built over OnWizardBackCommand and CanWizardBackCommand. Unlike the host commands above, its
    /// availability is decided here from SelectedTab.
    /// </summary>
    private ICommand m_WizardBackCommand;
    private void DestroyWizardBackCommandProperty()
    {
      this.DestroyProperty(ref this.m_WizardBackCommand, "WizardBackCommand");
    }
    [DisplayName("WizardBackCommand")]
    public ICommand WizardBackCommand
    {
      get { return this.m_WizardBackCommand; }
    }

    /// <summary>
    /// Built over OnWizardNextCommand and CanWizardNextCommand. Its availability depends on both
    /// SelectedTab and MaxWizardTabIndex.
    /// </summary>
    private ICommand m_WizardNextCommand;
    private void DestroyWizardNextCommandProperty()
    {
      this.DestroyProperty(ref this.m_WizardNextCommand, "WizardNextCommand");
    }
    [DisplayName("WizardNextCommand")]
    public ICommand WizardNextCommand
    {
      get { return this.m_WizardNextCommand; }
    }
    #endregion

    #region Properties

    /// <summary>
    /// Every child field below follows the same pattern. It is filled once in the constructor,
    /// exposed by a getter with no setter, and cleared by its destroyer, which raises the property
    /// name so bindings drop the value before the old object is disposed.
    /// </summary>
    private EditableBoolViewModel m_ShowToolTabWarning;
    private void DestroyShowToolTabWarningProperty()
    {
      this.DestroyProperty(ref this.m_ShowToolTabWarning, "ShowToolTabWarning");
    }
    public EditableBoolViewModel ShowToolTabWarning
    {
      get { return this.m_ShowToolTabWarning; }
    }

    private EditableBoolViewModel m_ShowParametersTabWarning;
    private void DestroyShowParametersTabWarningProperty()
    {
      this.DestroyProperty(ref this.m_ShowParametersTabWarning, "ShowParametersTabWarning");
    }
    public EditableBoolViewModel ShowParametersTabWarning
    {
      get { return this.m_ShowParametersTabWarning; }
    }

    /// <summary>
    /// Read by IsToolTabValid and watched by UpdateMaxWizardTabIndex.
    /// </summary>
    private EditableIntViewModel m_ToolNumber;
    private void DestroyToolNumberProperty()
    {
      this.DestroyProperty(ref this.m_ToolNumber, "ToolNumber");
    }
    public EditableIntViewModel ToolNumber
    {
      get { return this.m_ToolNumber; }
    }

    /// <summary>
    /// HeadNumber is also one of the eight tool tab values behind the wizard limit.
    /// </summary>
    private EditableIntViewModel m_HeadNumber;
    private void DestroyHeadNumberProperty()
    {
      this.DestroyProperty(ref this.m_HeadNumber, "HeadNumber");
    }
    public EditableIntViewModel HeadNumber
    {
      get { return this.m_HeadNumber; }
    }

    /// <summary>
    /// Wraps the host's manufacturer list through ICatalogManufacturerList.
    /// </summary>
    private CatalogManufacturerListViewModel m_CatalogManufacturers;
    private void DestroyCatalogManufacturersProperty()
    {
      this.DestroyProperty(ref this.m_CatalogManufacturers, "CatalogManufacturers");
    }
    public CatalogManufacturerListViewModel CatalogManufacturers
    {
      get { return this.m_CatalogManufacturers; }
    }

    /// <summary>
    /// ManufacturerCode is also one of the eight tool tab values behind the wizard limit.
    /// </summary>
    private EditableStringViewModel m_ManufacturerCode;
    private void DestroyManufacturerCodeProperty()
    {
      this.DestroyProperty(ref this.m_ManufacturerCode, "ManufacturerCode");
    }
    public EditableStringViewModel ManufacturerCode
    {
      get { return this.m_ManufacturerCode; }
    }

    /// <summary>
    /// Wraps the host's grade list through IEditableCatalogItemList, a different interface from the
    /// manufacturer list.
    /// </summary>
    private CatalogGradeListViewModel m_CatalogGrades;
    private void DestroyCatalogGradesProperty()
    {
      this.DestroyProperty(ref this.m_CatalogGrades, "CatalogGrades");
    }
    public CatalogGradeListViewModel CatalogGrades
    {
      get { return this.m_CatalogGrades; }
    }

    /// <summary>
    /// HelixAngle is also one of the eight tool tab values behind the wizard limit.
    /// </summary>
    private EditableDoubleViewModel m_HelixAngle;
    private void DestroyHelixAngleProperty()
    {
      this.DestroyProperty(ref this.m_HelixAngle, "HelixAngle");
    }
    public EditableDoubleViewModel HelixAngle
    {
      get { return this.m_HelixAngle; }
    }

    /// <summary>
    /// The helix type editor. HelixTypes, filled in the constructor, lists every HelixType member
    /// alongside it.
    /// </summary>
    private EditableHelixTypeViewModel m_DefineHelixAs;
    private void DestroyDefineHelixAsProperty()
    {
      this.DestroyProperty(ref this.m_DefineHelixAs, "DefineHelixAs");
    }
    public EditableHelixTypeViewModel DefineHelixAs
    {
      get { return this.m_DefineHelixAs; }
    }

    private EditableBoolViewModel m_IsVariablePitch;
    private void DestroyIsVariablePitchProperty()
    {
      this.DestroyProperty(ref this.m_IsVariablePitch, "IsVariablePitch");
    }
    public EditableBoolViewModel IsVariablePitch
    {
      get { return this.m_IsVariablePitch; }
    }

    /// <summary>
    /// RequiredPilotDiameter is also one of the eight tool tab values behind the wizard limit.
    /// </summary>
    private EditableDoubleViewModel m_RequiredPilotDiameter;
    private void DestroyRequiredPilotDiameterProperty()
    {
      this.DestroyProperty(ref this.m_RequiredPilotDiameter, "RequiredPilotDiameter");
    }
    public EditableDoubleViewModel RequiredPilotDiameter
    {
      get { return this.m_RequiredPilotDiameter; }
    }

    /// <summary>
    /// Chuck is also one of the eight tool tab values behind the wizard limit.
    /// </summary>
    private EditableStringViewModel m_Chuck;
    private void DestroyChuckProperty()
    {
      this.DestroyProperty(ref this.m_Chuck, "Chuck");
    }
    public EditableStringViewModel Chuck
    {
      get { return this.m_Chuck; }
    }

    private EditableBoolViewModel m_Scalable;
    private void DestroyScalableProperty()
    {
      this.DestroyProperty(ref this.m_Scalable, "Scalable");
    }
    public EditableBoolViewModel Scalable
    {
      get { return this.m_Scalable; }
    }

    /// <summary>
    /// First of the dimension view models. Each one wraps a separate IDesignerDimension child named
    /// like its property.
    /// </summary>
    private DesignerDimensionViewModel m_OverallLength;
    private void DestroyOverallLengthProperty()
    {
      this.DestroyProperty(ref this.m_OverallLength, "OverallLength");
    }
    public DesignerDimensionViewModel OverallLength
    {
      get { return this.m_OverallLength; }
    }

    private DesignerDimensionViewModel m_CuttingLength;
    private void DestroyCuttingLengthProperty()
    {
      this.DestroyProperty(ref this.m_CuttingLength, "CuttingLength");
    }
    public DesignerDimensionViewModel CuttingLength
    {
      get { return this.m_CuttingLength; }
    }

    private DesignerDimensionViewModel m_PrimaryDiameter;
    private void DestroyPrimaryDiameterProperty()
    {
      this.DestroyProperty(ref this.m_PrimaryDiameter, "PrimaryDiameter");
    }
    public DesignerDimensionViewModel PrimaryDiameter
    {
      get { return this.m_PrimaryDiameter; }
    }

    private DesignerDimensionViewModel m_SecondaryDiameter;
    private void DestroySecondaryDiameterProperty()
    {
      this.DestroyProperty(ref this.m_SecondaryDiameter, "SecondaryDiameter");
    }
    public DesignerDimensionViewModel SecondaryDiameter
    {
      get { return this.m_SecondaryDiameter; }
    }

    private DesignerDimensionViewModel m_SecondaryLength;
    private void DestroySecondaryLengthProperty()
    {
      this.DestroyProperty(ref this.m_SecondaryLength, "SecondaryLength");
    }
    public DesignerDimensionViewModel SecondaryLength
    {
      get { return this.m_SecondaryLength; }
    }

    private DesignerDimensionViewModel m_PrimaryAngle;
    private void DestroyPrimaryAngleProperty()
    {
      this.DestroyProperty(ref this.m_PrimaryAngle, "PrimaryAngle");
    }
    public DesignerDimensionViewModel PrimaryAngle
    {
      get { return this.m_PrimaryAngle; }
    }

    private DesignerDimensionViewModel m_SecondaryAngle;
    private void DestroySecondaryAngleProperty()
    {
      this.DestroyProperty(ref this.m_SecondaryAngle, "SecondaryAngle");
    }
    public DesignerDimensionViewModel SecondaryAngle
    {
      get { return this.m_SecondaryAngle; }
    }

    private DesignerDimensionViewModel m_TertiaryAngle;
    private void DestroyTertiaryAngleProperty()
    {
      this.DestroyProperty(ref this.m_TertiaryAngle, "TertiaryAngle");
    }
    public DesignerDimensionViewModel TertiaryAngle
    {
      get { return this.m_TertiaryAngle; }
    }

    private DesignerDimensionViewModel m_PrimaryCornerRadius;
    private void DestroyPrimaryCornerRadiusProperty()
    {
      this.DestroyProperty(ref this.m_PrimaryCornerRadius, "PrimaryCornerRadius");
    }
    public DesignerDimensionViewModel PrimaryCornerRadius
    {
      get { return this.m_PrimaryCornerRadius; }
    }

    private DesignerDimensionViewModel m_SecondaryCornerRadius;
    private void DestroySecondaryCornerRadiusProperty()
    {
      this.DestroyProperty(ref this.m_SecondaryCornerRadius, "SecondaryCornerRadius");
    }
    public DesignerDimensionViewModel SecondaryCornerRadius
    {
      get { return this.m_SecondaryCornerRadius; }
    }

    private DesignerDimensionViewModel m_TertiaryCornerRadius;
    private void DestroyTertiaryCornerRadiusProperty()
    {
      this.DestroyProperty(ref this.m_TertiaryCornerRadius, "TertiaryCornerRadius");
    }
    public DesignerDimensionViewModel TertiaryCornerRadius
    {
      get { return this.m_TertiaryCornerRadius; }
    }

    private DesignerDimensionViewModel m_PrimaryChamferLength;
    private void DestroyPrimaryChamferLengthProperty()
    {
      this.DestroyProperty(ref this.m_PrimaryChamferLength, "PrimaryChamferLength");
    }
    public DesignerDimensionViewModel PrimaryChamferLength
    {
      get { return this.m_PrimaryChamferLength; }
    }

    private DesignerDimensionViewModel m_SecondaryChamferLength;
    private void DestroySecondaryChamferLengthProperty()
    {
      this.DestroyProperty(ref this.m_SecondaryChamferLength, "SecondaryChamferLength");
    }
    public DesignerDimensionViewModel SecondaryChamferLength
    {
      get { return this.m_SecondaryChamferLength; }
    }

    /// <summary>
    /// A plain boolean kept separately from the tool type enum, which also has RightHandedTap and
    /// LeftHandedTap members.
    /// </summary>
    private EditableBoolViewModel m_IsTapLeftHanded;
    private void DestroyIsTapLeftHandedProperty()
    {
      this.DestroyProperty(ref this.m_IsTapLeftHanded, "IsTapLeftHanded");
    }
    public EditableBoolViewModel IsTapLeftHanded
    {
      get { return this.m_IsTapLeftHanded; }
    }

    private EditableTapTipTreatmentViewModel m_DefineTapTipTreatmentAs;
    private void DestroyDefineTapTipTreatmentAsProperty()
    {
      this.DestroyProperty(ref this.m_DefineTapTipTreatmentAs, "DefineTapTipTreatmentAs");
    }
    public EditableTapTipTreatmentViewModel DefineTapTipTreatmentAs
    {
      get { return this.m_DefineTapTipTreatmentAs; }
    }

    /// <summary>
    /// The thread form editor. ThreadForms lists every ThreadForm member, Undefined last.
    /// </summary>
    private EditableThreadFormViewModel m_DefineThreadFormAs;
    private void DestroyDefineThreadFormAsProperty()
    {
      this.DestroyProperty(ref this.m_DefineThreadFormAs, "DefineThreadFormAs");
    }
    public EditableThreadFormViewModel DefineThreadFormAs
    {
      get { return this.m_DefineThreadFormAs; }
    }

    /// <summary>
    /// Built as a dimension view model like the lengths and angles, over the host child named
    /// ThreadInfo.
    /// </summary>
    private DesignerDimensionViewModel m_ThreadInfo;
    private void DestroyThreadInfoProperty()
    {
      this.DestroyProperty(ref this.m_ThreadInfo, "ThreadInfo");
    }
    public DesignerDimensionViewModel ThreadInfo
    {
      get { return this.m_ThreadInfo; }
    }

    /// <summary>
    /// Shares its editor type with DefineSecondaryCornerTreatmentAs below. The two differ only by
    /// host child.
    /// </summary>
    private EditableCornerTreatmentViewModel m_DefinePrimaryCornerTreatmentAs;
    private void DestroyDefinePrimaryCornerTreatmentAsProperty()
    {
      this.DestroyProperty(ref this.m_DefinePrimaryCornerTreatmentAs, "DefinePrimaryCornerTreatmentAs");
    }
    public EditableCornerTreatmentViewModel DefinePrimaryCornerTreatmentAs
    {
      get { return this.m_DefinePrimaryCornerTreatmentAs; }
    }

    private EditableCornerTreatmentViewModel m_DefineSecondaryCornerTreatmentAs;
    private void DestroyDefineSecondaryCornerTreatmentAsProperty()
    {
      this.DestroyProperty(ref this.m_DefineSecondaryCornerTreatmentAs, "DefineSecondaryCornerTreatmentAs");
    }
    public EditableCornerTreatmentViewModel DefineSecondaryCornerTreatmentAs
    {
      get { return this.m_DefineSecondaryCornerTreatmentAs; }
    }

    private DesignerDimensionViewModel m_ShoulderLength;
    private void DestroyShoulderLengthProperty()
    {
      this.DestroyProperty(ref this.m_ShoulderLength, "ShoulderLength");
    }
    public DesignerDimensionViewModel ShoulderLength
    {
      get { return this.m_ShoulderLength; }
    }

    private DesignerDimensionViewModel m_ShoulderDiameter;
    private void DestroyShoulderDiameterProperty()
    {
      this.DestroyProperty(ref this.m_ShoulderDiameter, "ShoulderDiameter");
    }
    public DesignerDimensionViewModel ShoulderDiameter
    {
      get { return this.m_ShoulderDiameter; }
    }

    private DesignerDimensionViewModel m_ShankDiameter;
    private void DestroyShankDiameterProperty()
    {
      this.DestroyProperty(ref this.m_ShankDiameter, "ShankDiameter");
    }
    public DesignerDimensionViewModel ShankDiameter
    {
      get { return this.m_ShankDiameter; }
    }

    /// <summary>
    /// The shank style editor, built over IEditableShankStyle.
    /// </summary>
    private EditableShankStyleViewModel m_DefineShankStyleAs;
    private void DestroyDefineShankStyleAsProperty()
    {
      this.DestroyProperty(ref this.m_DefineShankStyleAs, "DefineShankStyleAs");
    }
    public EditableShankStyleViewModel DefineShankStyleAs
    {
      get { return this.m_DefineShankStyleAs; }
    }

    private DesignerDimensionViewModel m_TaperLength;
    private void DestroyTaperLengthProperty()
    {
      this.DestroyProperty(ref this.m_TaperLength, "TaperLength");
    }
    public DesignerDimensionViewModel TaperLength
    {
      get { return this.m_TaperLength; }
    }

    private DesignerDimensionViewModel m_TaperAngle;
    private void DestroyTaperAngleProperty()
    {
      this.DestroyProperty(ref this.m_TaperAngle, "TaperAngle");
    }
    public DesignerDimensionViewModel TaperAngle
    {
      get { return this.m_TaperAngle; }
    }

    private DesignerDimensionViewModel m_NeckDiameter;
    private void DestroyNeckDiameterProperty()
    {
      this.DestroyProperty(ref this.m_NeckDiameter, "NeckDiameter");
    }
    public DesignerDimensionViewModel NeckDiameter
    {
      get { return this.m_NeckDiameter; }
    }

    private DesignerDimensionViewModel m_NeckLength;
    private void DestroyNeckLengthProperty()
    {
      this.DestroyProperty(ref this.m_NeckLength, "NeckLength");
    }
    public DesignerDimensionViewModel NeckLength
    {
      get { return this.m_NeckLength; }
    }

    /// <summary>
    /// Shares EditableModelRenderingViewModel with RenderParametricModelAs. Each wraps its own host
    /// child.
    /// </summary>
    private EditableModelRenderingViewModel m_RenderAntiCollisionModelAs;
    private void DestroyRenderAntiCollisionModelAsProperty()
    {
      this.DestroyProperty(ref this.m_RenderAntiCollisionModelAs, "RenderAntiCollisionModelAs");
    }
    public EditableModelRenderingViewModel RenderAntiCollisionModelAs
    {
      get { return this.m_RenderAntiCollisionModelAs; }
    }

    private EditableModelRenderingViewModel m_RenderParametricModelAs;
    private void DestroyRenderParametricModelAsProperty()
    {
      this.DestroyProperty(ref this.m_RenderParametricModelAs, "RenderParametricModelAs");
    }
    public EditableModelRenderingViewModel RenderParametricModelAs
    {
      get { return this.m_RenderParametricModelAs; }
    }

    private EditableDoubleViewModel m_MaximumCuttingDeviation;
    private void DestroyMaximumCuttingDeviationProperty()
    {
      this.DestroyProperty(ref this.m_MaximumCuttingDeviation, "MaximumCuttingDeviation");
    }
    public EditableDoubleViewModel MaximumCuttingDeviation
    {
      get { return this.m_MaximumCuttingDeviation; }
    }

    private EditableDoubleViewModel m_ModelOpacity;
    private void DestroyModelOpacityProperty()
    {
      this.DestroyProperty(ref this.m_ModelOpacity, "ModelOpacity");
    }
    public EditableDoubleViewModel ModelOpacity
    {
      get { return this.m_ModelOpacity; }
    }

    /// <summary>
    /// Wraps the host's IStandardSizeToolList child.
    /// </summary>
    private StandardSizeToolListViewModel m_StandardSizeTools;
    private void DestroyStandardSizeToolsProperty()
    {
      this.DestroyProperty(ref this.m_StandardSizeTools, "StandardSizeTools");
    }
    public StandardSizeToolListViewModel StandardSizeTools
    {
      get { return this.m_StandardSizeTools; }
    }

    /// <summary>
    /// LengthOffset is also one of the eight tool tab values behind the wizard limit.
    /// </summary>
    private EditableIntViewModel m_LengthOffset;
    private void DestroyLengthOffsetProperty()
    {
      this.DestroyProperty(ref this.m_LengthOffset, "LengthOffset");
    }
    public EditableIntViewModel LengthOffset
    {
      get { return this.m_LengthOffset; }
    }

    /// <summary>
    /// DiameterOffset is also one of the eight tool tab values behind the wizard limit.
    /// </summary>
    private EditableIntViewModel m_DiameterOffset;
    private void DestroyDiameterOffsetProperty()
    {
      this.DestroyProperty(ref this.m_DiameterOffset, "DiameterOffset");
    }
    public EditableIntViewModel DiameterOffset
    {
      get { return this.m_DiameterOffset; }
    }

    private EditableDoubleViewModel m_SurfaceFeetPerMinute;
    private void DestroySurfaceFeetPerMinuteProperty()
    {
      this.DestroyProperty(ref this.m_SurfaceFeetPerMinute, "SurfaceFeetPerMinute");
    }
    public EditableDoubleViewModel SurfaceFeetPerMinute
    {
      get { return this.m_SurfaceFeetPerMinute; }
    }

    private EditableDoubleViewModel m_FeedPerTooth;
    private void DestroyFeedPerToothProperty()
    {
      this.DestroyProperty(ref this.m_FeedPerTooth, "FeedPerTooth");
    }
    public EditableDoubleViewModel FeedPerTooth
    {
      get { return this.m_FeedPerTooth; }
    }

    private EditableIntViewModel m_NumberOfFlutes;
    private void DestroyNumberOfFlutesProperty()
    {
      this.DestroyProperty(ref this.m_NumberOfFlutes, "NumberOfFlutes");
    }
    public EditableIntViewModel NumberOfFlutes
    {
      get { return this.m_NumberOfFlutes; }
    }

    private EditableDoubleViewModel m_FeedRate;
    private void DestroyFeedRateProperty()
    {
      this.DestroyProperty(ref this.m_FeedRate, "FeedRate");
    }
    public EditableDoubleViewModel FeedRate
    {
      get { return this.m_FeedRate; }
    }

    private EditableDoubleViewModel m_PlungeRate;
    private void DestroyPlungeRateProperty()
    {
      this.DestroyProperty(ref this.m_PlungeRate, "PlungeRate");
    }
    public EditableDoubleViewModel PlungeRate
    {
      get { return this.m_PlungeRate; }
    }

    private EditableDoubleViewModel m_RetractRate;
    private void DestroyRetractRateProperty()
    {
      this.DestroyProperty(ref this.m_RetractRate, "RetractRate");
    }
    public EditableDoubleViewModel RetractRate
    {
      get { return this.m_RetractRate; }
    }

    private EditableIntViewModel m_SpindleSpeed;
    private void DestroySpindleSpeedProperty()
    {
      this.DestroyProperty(ref this.m_SpindleSpeed, "SpindleSpeed");
    }
    public EditableIntViewModel SpindleSpeed
    {
      get { return this.m_SpindleSpeed; }
    }

    /// <summary>
    /// Wraps the host's tool material list through ICatalogItemList.
    /// </summary>
    private CatalogToolMaterialListViewModel m_CatalogToolMaterials;
    private void DestroyCatalogToolMaterialsProperty()
    {
      this.DestroyProperty(ref this.m_CatalogToolMaterials, "CatalogToolMaterials");
    }
    public CatalogToolMaterialListViewModel CatalogToolMaterials
    {
      get { return this.m_CatalogToolMaterials; }
    }

    private EditableDoubleViewModel m_CuttingSpeedAdjustment;
    private void DestroyCuttingSpeedAdjustmentProperty()
    {
      this.DestroyProperty(ref this.m_CuttingSpeedAdjustment, "CuttingSpeedAdjustment");
    }
    public EditableDoubleViewModel CuttingSpeedAdjustment
    {
      get { return this.m_CuttingSpeedAdjustment; }
    }

    private EditableDoubleViewModel m_FeedPerToothAdjustment;
    private void DestroyFeedPerToothAdjustmentProperty()
    {
      this.DestroyProperty(ref this.m_FeedPerToothAdjustment, "FeedPerToothAdjustment");
    }
    public EditableDoubleViewModel FeedPerToothAdjustment
    {
      get { return this.m_FeedPerToothAdjustment; }
    }

    private EditableDoubleViewModel m_Peck1;
    private void DestroyPeck1Property()
    {
      this.DestroyProperty(ref this.m_Peck1, "Peck1");
    }
    public EditableDoubleViewModel Peck1
    {
      get { return this.m_Peck1; }
    }

    private EditableDoubleViewModel m_Peck2;
    private void DestroyPeck2Property()
    {
      this.DestroyProperty(ref this.m_Peck2, "Peck2");
    }
    public EditableDoubleViewModel Peck2
    {
      get { return this.m_Peck2; }
    }

    private EditableDoubleViewModel m_PeckClearance;
    private void DestroyPeckClearanceProperty()
    {
      this.DestroyProperty(ref this.m_PeckClearance, "PeckClearance");
    }
    public EditableDoubleViewModel PeckClearance
    {
      get { return this.m_PeckClearance; }
    }

    private EditableDoubleViewModel m_Dwell;
    private void DestroyDwellProperty()
    {
      this.DestroyProperty(ref this.m_Dwell, "Dwell");
    }
    public EditableDoubleViewModel Dwell
    {
      get { return this.m_Dwell; }
    }

    private EditableDoubleViewModel m_ChipBreak;
    private void DestroyChipBreakProperty()
    {
      this.DestroyProperty(ref this.m_ChipBreak, "ChipBreak");
    }
    public EditableDoubleViewModel ChipBreak
    {
      get { return this.m_ChipBreak; }
    }

    /// <summary>
    /// Filled by SetCatalogItemReference through ref rather than by direct assignment. Its
    /// destroyer clears it the same way as the other fields.
    /// </summary>
    private CatalogItemReferenceCollection m_CycleReferences;
    private void DestroyCycleReferencesProperty()
    {
      this.DestroyProperty(ref this.m_CycleReferences, "CycleReferences");
    }
    public CatalogItemReferenceCollection CycleReferences
    {
      get { return this.m_CycleReferences; }
    }

    private EditableBoolViewModel m_IsRoughingTool;
    private void DestroyIsRoughingToolProperty()
    {
      this.DestroyProperty(ref this.m_IsRoughingTool, "IsRoughingTool");
    }
    public EditableBoolViewModel IsRoughingTool
    {
      get { return this.m_IsRoughingTool; }
    }

    private EditableBoolViewModel m_IsFinishingTool;
    private void DestroyIsFinishingToolProperty()
    {
      this.DestroyProperty(ref this.m_IsFinishingTool, "IsFinishingTool");
    }
    public EditableBoolViewModel IsFinishingTool
    {
      get { return this.m_IsFinishingTool; }
    }

    private EditableDoubleViewModel m_RoughXYStepoverPercent;
    private void DestroyRoughXYStepoverPercentProperty()
    {
      this.DestroyProperty(ref this.m_RoughXYStepoverPercent, "RoughXYStepoverPercent");
    }
    public EditableDoubleViewModel RoughXYStepoverPercent
    {
      get { return this.m_RoughXYStepoverPercent; }
    }

    private EditableDoubleViewModel m_RoughXYStepoverValue;
    private void DestroyRoughXYStepoverValueProperty()
    {
      this.DestroyProperty(ref this.m_RoughXYStepoverValue, "RoughXYStepoverValue");
    }
    public EditableDoubleViewModel RoughXYStepoverValue
    {
      get { return this.m_RoughXYStepoverValue; }
    }

    private EditableDoubleViewModel m_RoughZStepdownPercent;
    private void DestroyRoughZStepdownPercentProperty()
    {
      this.DestroyProperty(ref this.m_RoughZStepdownPercent, "RoughZStepdownPercent");
    }
    public EditableDoubleViewModel RoughZStepdownPercent
    {
      get { return this.m_RoughZStepdownPercent; }
    }

    private EditableDoubleViewModel m_RoughZStepdownValue;
    private void DestroyRoughZStepdownValueProperty()
    {
      this.DestroyProperty(ref this.m_RoughZStepdownValue, "RoughZStepdownValue");
    }
    public EditableDoubleViewModel RoughZStepdownValue
    {
      get { return this.m_RoughZStepdownValue; }
    }

    private EditableDoubleViewModel m_FinishXYStepoverPercent;
    private void DestroyFinishXYStepoverPercentProperty()
    {
      this.DestroyProperty(ref this.m_FinishXYStepoverPercent, "FinishXYStepoverPercent");
    }
    public EditableDoubleViewModel FinishXYStepoverPercent
    {
      get { return this.m_FinishXYStepoverPercent; }
    }

    private EditableDoubleViewModel m_FinishXYStepoverValue;
    private void DestroyFinishXYStepoverValueProperty()
    {
      this.DestroyProperty(ref this.m_FinishXYStepoverValue, "FinishXYStepoverValue");
    }
    public EditableDoubleViewModel FinishXYStepoverValue
    {
      get { return this.m_FinishXYStepoverValue; }
    }

    private EditableDoubleViewModel m_FinishZStepdownPercent;
    private void DestroyFinishZStepdownPercentProperty()
    {
      this.DestroyProperty(ref this.m_FinishZStepdownPercent, "FinishZStepdownPercent");
    }
    public EditableDoubleViewModel FinishZStepdownPercent
    {
      get { return this.m_FinishZStepdownPercent; }
    }

    private EditableDoubleViewModel m_FinishZStepdownValue;
    private void DestroyFinishZStepdownValueProperty()
    {
      this.DestroyProperty(ref this.m_FinishZStepdownValue, "FinishZStepdownValue");
    }
    public EditableDoubleViewModel FinishZStepdownValue
    {
      get { return this.m_FinishZStepdownValue; }
    }

    /// <summary>
    /// Filled by SetCoolantReference through ref. CustomCoolant below uses the same helper over its
    /// own host child.
    /// </summary>
    private CoolantViewModel m_StandardCoolant;
    private void DestroyStandardCoolantProperty()
    {
      this.DestroyProperty(ref this.m_StandardCoolant, "StandardCoolant");
    }
    public CoolantViewModel StandardCoolant
    {
      get { return this.m_StandardCoolant; }
    }

    private CoolantViewModel m_CustomCoolant;
    private void DestroyCustomCoolantProperty()
    {
      this.DestroyProperty(ref this.m_CustomCoolant, "CustomCoolant");
    }
    public CoolantViewModel CustomCoolant
    {
      get { return this.m_CustomCoolant; }
    }
    #endregion

    #region Public Types

    /// <summary>
    /// Fixes the native interface that ModelRenderingEditor is built over to
    /// IEditableModelRendering. It adds no behaviour beyond its Dispose override.
    /// </summary>
    public class EditableModelRenderingViewModel : ModelRenderingEditor
    {

      #region Constructors/finalizers

      // Guard to detect redundancy.
      private bool m_IsDisposed = false;

      public unsafe EditableModelRenderingViewModel(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableModelRendering* model)
        : base(model)
      {
      }

      /// <summary>
      /// A method to dispose of the instance.
      /// </summary>
      /// <param name="disposing">True if called from Dispose() or false if called from the finalizer.</param>
      [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
      protected override void Dispose(bool disposing)
      {
	      // This nested type uses the same disposal pattern as the outer class: the flag is set on
	      // the first disposing call, and base.Dispose runs from finally on every call.
	      if (disposing)
	      {
		      // Free the state
              try
              {
                  // Guard to detect redundancy
                  if (this.m_IsDisposed == false)
                  {
                      this.m_IsDisposed = true;
                  }
              }
              finally
              {
                  base.Dispose(true);
              }
	      }
          else
          {
              // Free only state for which the class has exclusive ownership
              try
              {
              }
              finally
              {
                  base.Dispose(false);
              }
          }
      }

      #endregion

    }
    /// <summary>
    /// Builds AssignableValueViewModel over the host's IEditableHelixType. It adds no members of
    /// its own.
    /// </summary>
    public class EditableHelixTypeViewModel : AssignableValueViewModel
    {

      #region Constructors/finalizers

      // Guard to detect redundancy.
      private bool m_IsDisposed = false;

      public unsafe EditableHelixTypeViewModel(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableHelixType* model)
        : base(model)
      {
      }

      /// <summary>
      /// A method to dispose of the instance.
      /// </summary>
      /// <param name="disposing">True if called from Dispose() or false if called from the finalizer.</param>
      [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
      protected override void Dispose(bool disposing)
      {
	      if (disposing)
	      {
		      // Free the state
              try
              {
                  // Guard to detect redundancy
                  if (this.m_IsDisposed == false)
                  {
                      this.m_IsDisposed = true;
                  }
              }
              finally
              {
                  base.Dispose(true);
              }
	      }
          else
          {
              // Free only state for which the class has exclusive ownership
              try
              {
              }
              finally
              {
                  base.Dispose(false);
              }
          }
      }

      #endregion

    }
    /// <summary>
    /// Builds TapTipTreatmentEditor over the host's IEditableTapTipTreatment.
    /// </summary>
    public class EditableTapTipTreatmentViewModel : TapTipTreatmentEditor
    {

      #region Constructors/finalizers

      // Guard to detect redundancy.
      private bool m_IsDisposed = false;

      public unsafe EditableTapTipTreatmentViewModel(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableTapTipTreatment* model)
        : base(model)
      {
      }

      /// <summary>
      /// A method to dispose of the instance.
      /// </summary>
      /// <param name="disposing">True if called from Dispose() or false if called from the finalizer.</param>
      [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
      protected override void Dispose(bool disposing)
      {
	      if (disposing)
	      {
		      // Free the state
              try
              {
                  // Guard to detect redundancy
                  if (this.m_IsDisposed == false)
                  {
                      this.m_IsDisposed = true;
                  }
              }
              finally
              {
                  base.Dispose(true);
              }
	      }
          else
          {
              // Free only state for which the class has exclusive ownership
              try
              {
              }
              finally
              {
                  base.Dispose(false);
              }
          }
      }

      #endregion

    }
    /// <summary>
    /// Builds ThreadFormValueEditor over the host's IEditableThreadForm.
    /// </summary>
    public class EditableThreadFormViewModel : ThreadFormValueEditor
    {

      #region Constructors/finalizers

      // Guard to detect redundancy.
      private bool m_IsDisposed = false;

      public unsafe EditableThreadFormViewModel(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableThreadForm* model)
        : base(model)
      {
      }

      /// <summary>
      /// A method to dispose of the instance.
      /// </summary>
      /// <param name="disposing">True if called from Dispose() or false if called from the finalizer.</param>
      [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
      protected override void Dispose(bool disposing)
      {
	      if (disposing)
	      {
		      // Free the state
              try
              {
                  // Guard to detect redundancy
                  if (this.m_IsDisposed == false)
                  {
                      this.m_IsDisposed = true;
                  }
              }
              finally
              {
                  base.Dispose(true);
              }
	      }
          else
          {
              // Free only state for which the class has exclusive ownership
              try
              {
              }
              finally
              {
                  base.Dispose(false);
              }
          }
      }

      #endregion

    }
    /// <summary>
    /// Builds AssignableCornerTreatmentValue over IEditableCornerTreatment. The constructor creates
    /// two of these, one for the primary and one for the secondary corner.
    /// </summary>
    public class EditableCornerTreatmentViewModel : AssignableCornerTreatmentValue
    {

      #region Constructors/finalizers

      // Guard to detect redundancy.
      private bool m_IsDisposed = false;

      public unsafe EditableCornerTreatmentViewModel(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableCornerTreatment* model)
        : base(model)
      {
      }

      /// <summary>
      /// A method to dispose of the instance.
      /// </summary>
      /// <param name="disposing">True if called from Dispose() or false if called from the finalizer.</param>
      [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
      protected override void Dispose(bool disposing)
      {
	      if (disposing)
	      {
		      // Free the state
              try
              {
                  // Guard to detect redundancy
                  if (this.m_IsDisposed == false)
                  {
                      this.m_IsDisposed = true;
                  }
              }
              finally
              {
                  base.Dispose(true);
              }
	      }
          else
          {
              // Free only state for which the class has exclusive ownership
              try
              {
              }
              finally
              {
                  base.Dispose(false);
              }
          }
      }

      #endregion

    }
    /// <summary>
    /// Builds ShankStyleAssignableProperty over the host's IEditableShankStyle.
    /// </summary>
    public class EditableShankStyleViewModel : ShankStyleAssignableProperty
    {

      #region Constructors/finalizers

      // Guard to detect redundancy.
      private bool m_IsDisposed = false;

      public unsafe EditableShankStyleViewModel(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableShankStyle* model)
        : base(model)
      {
      }

      /// <summary>
      /// A method to dispose of the instance.
      /// </summary>
      /// <param name="disposing">True if called from Dispose() or false if called from the finalizer.</param>
      [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
      protected override void Dispose(bool disposing)
      {
	      if (disposing)
	      {
		      // Free the state
              try
              {
                  // Guard to detect redundancy
                  if (this.m_IsDisposed == false)
                  {
                      this.m_IsDisposed = true;
                  }
              }
              finally
              {
                  base.Dispose(true);
              }
	      }
          else
          {
              // Free only state for which the class has exclusive ownership
              try
              {
              }
              finally
              {
                  base.Dispose(false);
              }
          }
      }

      #endregion

    }
    /// <summary>
    /// Builds AssignableGeometrySourceValue over the host's IEditableCustomGeometrySource.
    /// </summary>
    public class EditableCustomGeometrySourceViewModel : AssignableGeometrySourceValue
    {

      #region Constructors/finalizers

      // Guard to detect redundancy.
      private bool m_IsDisposed = false;

      public unsafe EditableCustomGeometrySourceViewModel(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableCustomGeometrySource* model)
        : base(model)
      {
      }

      /// <summary>
      /// A method to dispose of the instance.
      /// </summary>
      /// <param name="disposing">True if called from Dispose() or false if called from the finalizer.</param>
      [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
      protected override void Dispose(bool disposing)
      {
	      if (disposing)
	      {
		      // Free the state
              try
              {
                  // Guard to detect redundancy
                  if (this.m_IsDisposed == false)
                  {
                      this.m_IsDisposed = true;
                  }
              }
              finally
              {
                  base.Dispose(true);
              }
	      }
          else
          {
              // Free only state for which the class has exclusive ownership
              try
              {
              }
              finally
              {
                  base.Dispose(false);
              }
          }
      }

      #endregion

    }
    /// <summary>
    /// Tool types as read from the host with Get&lt;Type&gt; and written back through DefineToolAs.
    /// Members are numbered by position from 0, so BullNosedEndmill is 19.
    /// </summary>
    public enum Type
    {
      Undefined,
      CenterDrill,
      SpotDrill,
      StandardDrill,
      RightHandedTap,
      LeftHandedTap,
      Reamer,
      FineBoringTool,
      CounterBore,
      CounterSink,
      FlatEndmill,
      BallNosedEndmill,
      ChamferMill,
      FaceMill,
      SlotMill,
      RadiusMill,
      DoveMill,
      TaperMill,
      LollipopMill,
      BullNosedEndmill,
      /// <summary>
      /// Pinned at 21, so no member has the value 20, and the members after it run from 22 to 29.
      /// Inserting a member before BullNosedEndmill renumbers every member up to it, but not those
      /// from EngraveTool on.
      /// </summary>
      EngraveTool = 21,
      BradpointDrill,
      HighfeedMill,
      ThreadMill,
      BarrelMill,
      TaperForm,
      LensForm,
      LensBarrelForm,
      OvalForm
    }

    /// <summary>
    /// Pairs a tool type with its group, one item per host entry. It raises no change
    /// notifications, and its equality is by reference, which the SelectedTypeGroupItem setter
    /// relies on.
    /// </summary>
    public class TypeGroupItem
    {

      #region Constructors/finalizers

      public TypeGroupItem(Type type, TypeGroup typeGroup)
      {
        this.DefineToolAs = type;

        this.GroupTypeBy = typeGroup;
      }
      #endregion

      private Type m_DefineToolAs;
      public Type DefineToolAs
      {
        get { return m_DefineToolAs; }
        set
        {
          m_DefineToolAs = value;
        }
      }

      private TypeGroup m_GroupTypeBy;
      public TypeGroup GroupTypeBy
      {
        get { return m_GroupTypeBy; }
        set
        {
          m_GroupTypeBy = value;
        }
      }

    }
    /// <summary>
    /// Group values read from each host item's GroupTypeBy.
    /// </summary>
    public enum TypeGroup
    {
      Milling,
      AcceleratedFinishing,
      Holemaking,
    }

    /// <summary>
    /// Numbered 0 to 3 with no gaps. The wizard adds or subtracts 1 to move and casts the tab count
    /// minus 1 to find the last tab, so these members must line up with m_TabValidFunctions.
    /// </summary>
    public enum DesignerTab
    {
      Tool,
      Geometry,
      Parameters,
      Coolant,
    }

    public enum CornerTreatment
    {
      None,
      CornerChamfer,
      CornerRadius,
      FullRadius,
    }

    public enum CustomGeometrySource
    {
      Model,
      Level,
    }

    /// <summary>
    /// HelixTypes exposes all four members in this order.
    /// </summary>
    public enum HelixType
    {
      None,
      Up,
      Down,
      Compression,
    }

    public enum ModelRendering
    {
      Shaded,
      Wireframe,
    }

    public enum ShankStyle
    {
      Straight,
      Tapered,
      ReducedNeck,
    }

    /// <summary>
    /// The two tap tip treatments, numbered 0 and 1.
    /// </summary>
    public enum TapTipTreatment
    {
      Plug,
      Bottoming,
    }

    #endregion

    #region Public methods
    #endregion

    #region Private methods

    /// <summary>
    /// Hands a child out of the view model in this order: clear the field, announce the null, then
    /// dispose the old value. On a field that is already null it still raises the name but disposes
    /// nothing, so a second call is harmless.
    /// </summary>
    private void DestroyProperty<T>(ref T field, string propertyName) where T : class
    {
      // The flag is set before anything changes, so code elsewhere that reads it during the
      // notification below sees a destroy in progress.
      this.m_InPropertyDestroyer = true;
      T value = field;
      field = null;
      // Raised while the old object is still alive and the field is already null. Bindings re-read
      // the property, get null and detach before Dispose runs.
      RaisePropertyChanged(propertyName);
      // The as-cast yields null both for a null value and for a type that is not IDisposable. In
      // either case nothing is disposed.
      IDisposable disposable = value as IDisposable;
      if (disposable != null)
        disposable.Dispose();
    }

    /// <summary>
    /// Back is available on every tab after Tool. For example, Geometry (1) &gt; Tool (0) gives
    /// true, and Tool itself gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool CanWizardBackCommand()
    {
      return this.SelectedTab > DesignerTab.Tool;
    }

    /// <summary>
    /// Repeats the guard so that a direct call on the first tab does nothing. The subtraction reads
    /// the host's tab and writes the smaller one back, so Parameters (2) becomes Geometry (1).
    /// </summary>
    private void OnWizardBackCommand()
    {
      if (this.SelectedTab > DesignerTab.Tool)
        this.SelectedTab -= 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private bool CanWizardNextCommand()
    {
      // Four validity functions, so the last tab is index 3, Coolant.
      int tabCount = this.m_TabValidFunctions.Count;

      // Keeps this instance reachable until this point in the method.
      GC.KeepAlive(this);

      // With no limit, GetValueOrDefault supplies 3. Example: the limit is null and the tab is
      // Geometry (1): 3 > 1 and 1 != 3, so Next is allowed. With a limit of 0 (tool tab invalid)
      // on Tool, 0 > 0 fails. On Coolant, 3 > 3 fails, so Next stops at the last tab.
      if ((this.MaxWizardTabIndex.GetValueOrDefault(tabCount - 1) > (int)this.SelectedTab) && (this.SelectedTab != (DesignerTab)(tabCount - 1)))
        return true;

      return false;
    }

    /// <summary>
    /// Re-checks the same rule before moving, so a direct call cannot step past the limit or the
    /// last tab. Otherwise it adds one to the host's SelectedTab.
    /// </summary>
    private void OnWizardNextCommand()
    {
      if (this.CanWizardNextCommand())
        this.SelectedTab += 1;
    }

    /// <summary>
    /// Built once in the constructor. It must be non-null before
    /// SetSelectedTypeGroupItemFromDefineToolAs runs, because that method loops over it. Assigning
    /// a new list does not change the current selection.
    /// </summary>
    public IEnumerable<TypeGroupItem> TypeGroupItems { get; set; }

    private TypeGroupItem m_SelectedTypeGroupItem;
    public TypeGroupItem SelectedTypeGroupItem
    {
      get { return m_SelectedTypeGroupItem; }
      // Selecting an item writes its tool type to the host. When the host reports DefineToolAs
      // back, SetSelectedTypeGroupItemFromDefineToolAs finds the same item, and the reference
      // check here stops the round trip.
      set
      {
        // This is a reference comparison, because TypeGroupItem does not override equality.
        if (m_SelectedTypeGroupItem != value)
        {
          m_SelectedTypeGroupItem = value;

          RaisePropertyChanged("SelectedTypeGroupItem");

          // A null selection writes Type.Undefined to the host. On the echo, the selection then
          // moves to an item whose type is Undefined if one exists, and otherwise stays null.
          this.DefineToolAs = value == null ? Type.Undefined : this.m_SelectedTypeGroupItem.DefineToolAs;
        }

        // Runs on every set, including sets that change nothing.
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// The selected tab is the host's; the model observer raises its changes.
    /// </summary>
    public unsafe DesignerTab SelectedTab
    {
      // No copy is kept here: every read goes to the host, and so does the subtraction or addition
      // in the wizard methods. The setter raises nothing itself.
      get { return NativeHost.Native.Of(this.RawNativeModel).Get<DesignerTab>("SelectedTab"); }
      set { NativeHost.Native.Of(this.RawNativeModel)["SelectedTab"] = value; }
    }

    /// <summary>
    /// The tool type is the host's; the model observer raises its changes.
    /// </summary>
    public unsafe Type DefineToolAs
    {
      // Read on every access, so each comparison in SetSelectedTypeGroupItemFromDefineToolAs is a
      // separate host read. The setter is how a type group selection reaches the host.
      get { return NativeHost.Native.Of(this.RawNativeModel).Get<Type>("DefineToolAs"); }
      set { NativeHost.Native.Of(this.RawNativeModel)["DefineToolAs"] = value; }
    }

    #region HelixTypes

    /// <summary>
    /// Assigned once in the constructor. The private setter raises HelixTypes only when a different
    /// array reference is assigned.
    /// </summary>
    private IEnumerable<HelixType> m_HelixTypes;
    public IEnumerable<HelixType> HelixTypes
    {
      get { return m_HelixTypes; }
      private set
      {
        if (m_HelixTypes != value)
        {
          m_HelixTypes = value;
          RaisePropertyChanged("HelixTypes");
        }
      }
    }
    #endregion

    #region ThreadForms
    /// <summary>
    /// Members are numbered by position, so Undefined is 7. Enum.GetValues therefore puts it last
    /// in ThreadForms.
    /// </summary>
    public enum ThreadForm
    {
      UnifiedNational,
      Metric,
      Acme,
      AcmeStub,
      ButtressPull,
      ButtressPush,
      NationalPipeThread,      
      Undefined,
    }

    /// <summary>
    /// Filled once in the constructor from Enum.GetValues, in numeric order.
    /// </summary>
    private IEnumerable<ThreadForm> m_ThreadForms;
    public IEnumerable<ThreadForm> ThreadForms
    {
      get { return m_ThreadForms; }
      private set
      {
        if (m_ThreadForms != value)
        {
          m_ThreadForms = value;
          RaisePropertyChanged("ThreadForms");
        }
      }
    }
    #endregion

    #region IsMetricSelected

    /// <summary>
    /// A local copy of the host's unit flag. It is written only by the constructor and by
    /// OnHostValueChanged.
    /// </summary>
    private bool m_IsMetricSelected;
    public bool IsMetricSelected
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { return m_IsMetricSelected; }
      [param: MarshalAs(UnmanagedType.U1)]
      private set
      {
        // Raising IsMetricSelected here reaches OnHostValueChanged, which re-reads the same host
        // value. The second assignment finds no change and stops, so the echo ends after one
        // round.
        if (m_IsMetricSelected != value)
        {
          m_IsMetricSelected = value;
          RaisePropertyChanged("IsMetricSelected");
        }
      }
    }
    #endregion

    #region SpindleDirections
    /// <summary>
    /// Stored as short. Enum.GetValues still returns a SpindleDirection array, so the cast in the
    /// constructor holds.
    /// </summary>
    public enum SpindleDirection : short
    {
      Clockwise,
      Counterclockwise,
    }

    private IEnumerable<SpindleDirection> m_SpindleDirections;
    public IEnumerable<SpindleDirection> SpindleDirections
    {
      get { return m_SpindleDirections; }
      private set
      {
        if (m_SpindleDirections != value)
        {
          m_SpindleDirections = value;
          RaisePropertyChanged("SpindleDirections");
        }
      }
    }
    #endregion

    #region MaxWizardTabIndex

    /// <summary>
    /// Index of the last tab the wizard may reach, or null for no limit. CanWizardNextCommand
    /// treats null as the last tab.
    /// </summary>
    private int? m_MaxWizardTabIndex;
    public int? MaxWizardTabIndex
    {
      get { return m_MaxWizardTabIndex; }
      // Raises on every assignment, even of an equal value. UpdateMaxWizardTabIndex does the
      // comparison before assigning, which avoids redundant notifications.
      private set
      {
        m_MaxWizardTabIndex = value;
        RaisePropertyChanged("MaxWizardTabIndex");
      }
    }
    #endregion

    /// <summary>
    /// The wizard may go as far as the first tab that is not valid; with every tab valid there is
    /// no limit (null).
    /// </summary>
    private void UpdateMaxWizardTabIndex(object sender, PropertyChangedEventArgs e)
    {
      // FindIndex calls the functions in tab order and stops at the first one that returns false.
      // If ToolNumber is invalid, the result is 0 and the three later functions are not called. If
      // all return true, the result is -1.
      int firstInvalidTab = this.m_TabValidFunctions.FindIndex(isTabValid => !isTabValid());
      // -1 becomes null, meaning no limit. Any other index becomes the limit, so the wizard can
      // reach the first invalid tab but not move past it.
      int? maxWizardTabIndex = firstInvalidTab < 0 ? (int?)null : firstInvalidTab;
      if (maxWizardTabIndex != this.m_MaxWizardTabIndex)
        this.MaxWizardTabIndex = maxWizardTabIndex;
    }

    /// <summary>
    /// Follows the host: its unit system, and the type group item of its tool type.
    /// </summary>
    private unsafe void OnHostValueChanged(object sender, PropertyChangedEventArgs e)
    {
      // The unit flag is re-read from the host rather than taken from the event. A DefineToolAs
      // change re-selects the matching type group item. Other property names are ignored.
      if (e.PropertyName == "IsMetricSelected")
        this.IsMetricSelected = NativeHost.Native.Of(this.RawNativeModel).Get<bool>("IsMetricSelected");
      else if (e.PropertyName == "DefineToolAs")
        this.SetSelectedTypeGroupItemFromDefineToolAs();
    }

    #region SetSelectedTypeGroupItemFromDefineToolAs

    /// <summary>
    /// Selects the item whose tool type matches the host's. If several items share a type, the last
    /// match wins. If none matches, the current selection is left unchanged.
    /// </summary>
    private void SetSelectedTypeGroupItemFromDefineToolAs()
    {
      foreach (TypeGroupItem item in this.TypeGroupItems)
      {
        if (item.DefineToolAs == this.DefineToolAs)
          this.SelectedTypeGroupItem = item;
      }
    }
    #endregion

    #region IsToolTabValid

    /// <summary>
    /// Valid while none of the tool tab's values is invalid in the host's view.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool IsToolTabValid()
    {
      // The eight values listed here must stay the same as the eight the constructor subscribes
      // to. The || chain stops at the first invalid value, so later values are not read.
      return !(this.ToolNumber.IsInvalid || this.LengthOffset.IsInvalid || this.DiameterOffset.IsInvalid || this.HeadNumber.IsInvalid
        || this.ManufacturerCode.IsInvalid || this.HelixAngle.IsInvalid || this.RequiredPilotDiameter.IsInvalid || this.Chuck.IsInvalid);
    }
    #endregion

    #region IsGeometryTabValid

    [return: MarshalAs(UnmanagedType.U1)]
    private bool IsGeometryTabValid()
    {
      // Returns true unconditionally, so FindIndex never stops at the geometry tab.
      return true;
    }
    #endregion

    #region IsParametersTabValid

    [return: MarshalAs(UnmanagedType.U1)]
    private bool IsParametersTabValid()
    {
      // Returns true unconditionally, like the geometry check.
      return true;
    }
    #endregion

    #region IsCoolantTabValid

    [return: MarshalAs(UnmanagedType.U1)]
    private bool IsCoolantTabValid()
    {
      // Returns true unconditionally, so with a valid tool tab the limit is null.
      return true;
    }
    #endregion

    /// <summary>
    /// Set once in the constructor with four entries in DesignerTab order. Both
    /// UpdateMaxWizardTabIndex and CanWizardNextCommand read it.
    /// </summary>
    private List<System.Func<bool>> m_TabValidFunctions;
    
    #endregion
  }

  #endregion

}
