/*
 * Maps each job name that `open` accepts to a factory that builds that job's view model over the
 * current HostModel. Most factories pass the host to Native.Wrap with the native interface type
 * that the view model's constructor takes. Three instead build a managed model class directly over
 * the host. Two cast the wrapped result to a pointer type, which is why the class is unsafe. The
 * scan tool geometry entries build their view model from named children and actions of the host.
 * Program.Run looks a name up here and keeps the result as the view model that later commands act
 * on.
 */
using System;
using System.Collections.Generic;
using ManagedUI.Controls.Commands;
using ManagedUI.Interop;
using NativeHost;

/// <summary>What the host creates for `open Job`: the job's native object and its view model.</summary>
internal static unsafe partial class Program
{
    /// <summary>
    /// Keys use the default string comparer, so `open toolsetup` finds nothing and only lists the
    /// keys. Each call builds a new view model, so opening the same job twice gives two separate
    /// objects. A "Dialog" key wraps the same kind of view model as its plain key inside a modal
    /// content view model; for example, `open InsertAndDefinitionDialog` puts it under
    /// TypedContent. The scan tool geometry children are created empty by HostModel.Child on first
    /// use, so their values read as unset until a `host` command sets them.
    /// </summary>
    private static readonly Dictionary<string, Func<HostModel, object>> Jobs = new Dictionary<string, Func<HostModel, object>>
    {
        ["ToolItemRecord"] = host => new PelroLin.ViewModels.ToolItemRecordViewModel(Native.Wrap<IToolItemRecord>(host)),
        ["HolderDesignerManager"] = host => new PelroLin.ViewModels.HolderDesignerManagerViewModel(Native.Wrap<IHolderDesignerManager>(host)),
        ["SelectInsertDefinition"] = host => new PelroLin.Interop.SelectInsertDefinitionManagerViewModel(Native.Wrap<ISelectInsertDefinitionManager>(host)),
        ["ToolDesignerManager"] = host => new PelroLin.ViewModels.ToolDesignerManagerViewModel(Native.Wrap<IToolDesignerManager>(host)),
        ["LatheCenterDesigner"] = host => new PelroLin.ViewModels.LatheCenterDesigner.DesignerViewModel(Native.Wrap<Cnc.Tool.Applets.LatheCenterDesigner.Observable.IDesigner>(host)),
        ["MillHolderDesigner"] = host => new PelroLin.ViewModels.MillHolderDesigner.DesignerViewModel(Native.Wrap<Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner>(host)),
        ["Connection"] = host => new PelroLin.ViewModels.ConnectionViewModel(Native.Wrap<Cnc.Tool.Applets.Observable.IConnection>(host)),
        ["Segment"] = host => new PelroLin.ViewModels.SegmentViewModel(Native.Wrap<IObservableModelProxy>(host)),
        ["DesignerParameters"] = host => new PelroLin.ViewModels.DesignerParametersViewModel(Native.Wrap<IDesignerParameters>(host)),
        ["InsertDesigner"] = host => new PelroLin.ViewModels.InsertDesignerManagerViewModel(Native.Wrap<IInsertDesignerManager>(host)),
        ["InsertAndDefinitionModal"] = host => new PelroLin.ViewModels.InsertAndDefinitionModalViewModel(Native.Wrap<IInsertAndDefinitionModal>(host)),
        ["InsertReference"] = host => new PelroLin.ViewModels.InsertReferenceViewModel(Native.Wrap<IInsertReference>(host)),
        ["InsertAndDefinitionDialog"] = host => new PelroLin.Interop.InsertAndDefinitionModalContentViewModel { TypedContent = new PelroLin.ViewModels.InsertAndDefinitionModalViewModel(Native.Wrap<IInsertAndDefinitionModal>(host)) },
        ["ScanToolGeometry"] = host => ScanToolGeometry(host),
        ["ScanToolGeometryDialog"] = host => new PelroLin.Interop.ScanToolGeometryModalContentViewModel(ScanToolGeometry(host)),
        ["ToolSetup"] = host => new PelroLin.ViewModels.ToolSetupViewModel(Native.Wrap<IToolSetup>(host)),
        ["ToolAssemblyMating"] = host => new PelroLin.ViewModels.ToolAssemblyMatingViewModel(Native.Wrap<IToolAssemblyMating>(host)),
        ["ToolCoolantReferences"] = host => new ManagedUI.Interop.CoolantViewModel((NativeStub79*)Native.Wrap<IToolCoolantReferenceCollection>(host)),
        ["CatalogManufacturers"] = host => new PelroLin.ViewModels.CatalogManufacturerListViewModel(Native.Wrap<Cnc.Tool.Applets.Observable.ICatalogManufacturerList>(host)),
        ["CatalogGrades"] = host => new PelroLin.ViewModels.CatalogGradeListViewModel(Native.Wrap<Cnc.Tool.Applets.Observable.IEditableCatalogItemList>(host)),
        ["CatalogToolMaterials"] = host => new PelroLin.ViewModels.CatalogToolMaterialListViewModel(Native.Wrap<Cnc.Tool.Applets.Observable.ICatalogItemList>(host)),
        ["CatalogItemReferences"] = host => new ManagedUI.Interop.CatalogItemReferenceCollection((NativeStub51*)Native.Wrap<ICatalogItemReferenceCollection>(host)),
        ["MillToolDesigner"] = host => new PelroLin.ViewModels.MillToolDesigner.DesignerViewModel(Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner>(host)),
        ["DesignerDimension"] = host => new PelroLin.ViewModels.DesignerDimensionViewModel(Native.Wrap<Cnc.Tool.Applets.Observable.IDesignerDimension>(host)),
        ["StandardSizeToolList"] = host => new PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel(Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList>(host)),
        ["CommonThreadingParameters"] = host => new PelroLin.ViewModels.CommonThreadingParametersViewModel(new PelroLin.Implementations.CommonThreadingParametersModel(host)),
        ["ConnectionReference"] = host => new PelroLin.ViewModels.ConnectionReferenceViewModel(new PelroLin.Implementations.ConnectionReferenceModel(host)),
        ["ProcessEditor"] = host => new PelroLin.ViewModels.SaveAsGeometry.ProcessEditorViewModel(new PelroLin.Implementations.SaveAsGeometry.ProcessEditorModel(host)),
        ["SaveToLibrary"] = host => new PelroLin.Interop.SaveToLibraryManagerViewModel(Native.Wrap<ISaveToLibraryManager>(host)),
        ["SaveAsGeometry"] = host => new PelroLin.Interop.SaveAsGeometryManagerViewModel(Native.Wrap<ISaveAsGeometryManager>(host)),
        ["MillToolAssemblyDesigner"] = host => new PelroLin.Interop.MillToolAssemblyDesignerManagerViewModel(Native.Wrap<IMillToolAssemblyDesignerManager>(host)),
        ["MillDetailsPaneParameters"] = host => new PelroLin.Interop.MillDetailsPaneParametersViewModel(Native.Wrap<IMillDetailsPaneParameters>(host)),
    };

    /// <summary>
    /// The scan tool geometry has no native model: its caller gives it the values over the
    /// caller's own native object, and focus commands that tell the host which value is edited.
    /// </summary>
    private static PelroLin.Interop.ScanToolGeometryViewModel ScanToolGeometry(HostModel host) => new PelroLin.Interop.ScanToolGeometryViewModel
    {
        EnableSideClearanceAngle = new EditableBoolViewModel(host.Child("EnableSideClearanceAngle")),
        SideClearanceAngle = new EditableDoubleViewModel(host.Child("SideClearanceAngle")),
        EnableEndClearanceAngle = new EditableBoolViewModel(host.Child("EnableEndClearanceAngle")),
        EndClearanceAngle = new EditableDoubleViewModel(host.Child("EndClearanceAngle")),
        EnableWidth = new EditableBoolViewModel(host.Child("EnableWidth")),
        Width = new EditableDoubleViewModel(host.Child("Width")),
        EnableHeight = new EditableBoolViewModel(host.Child("EnableHeight")),
        Height = new EditableDoubleViewModel(host.Child("Height")),
        WidthGotFocusCommand = new DelegateCommand(() => host.Invoke("WidthGotFocus")),
        WidthLostFocusCommand = new DelegateCommand(() => host.Invoke("WidthLostFocus")),
        HeightGotFocusCommand = new DelegateCommand(() => host.Invoke("HeightGotFocus")),
        HeightLostFocusCommand = new DelegateCommand(() => host.Invoke("HeightLostFocus")),
        SideClearanceAngleGotFocusCommand = new DelegateCommand(() => host.Invoke("SideClearanceAngleGotFocus")),
        SideClearanceAngleLostFocusCommand = new DelegateCommand(() => host.Invoke("SideClearanceAngleLostFocus")),
        EndClearanceAngleGotFocusCommand = new DelegateCommand(() => host.Invoke("EndClearanceAngleGotFocus")),
        EndClearanceAngleLostFocusCommand = new DelegateCommand(() => host.Invoke("EndClearanceAngleLostFocus")),
    };
}
