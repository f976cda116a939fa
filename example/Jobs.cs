using System;
using System.Collections.Generic;
using NativeHost;

/// <summary>What the host creates for `open Job`: the job's native object and its view model.</summary>
internal static unsafe partial class Program
{
    private static readonly Dictionary<string, Func<HostModel, object>> Jobs = new Dictionary<string, Func<HostModel, object>>
    {
        ["ToolItemRecord"] = host => new PelroLin.ViewModels.ToolItemRecordViewModel(Native.Wrap<IToolItemRecord>(host)),
        ["HolderDesignerManager"] = host => new PelroLin.ViewModels.HolderDesignerManagerViewModel(Native.Wrap<IHolderDesignerManager>(host)),
        ["SelectInsertDefinition"] = host => new PelroLin.Interop.SelectInsertDefinitionManagerViewModel(Native.Wrap<ISelectInsertDefinitionManager>(host)),
        ["ToolDesignerManager"] = host => new PelroLin.ViewModels.ToolDesignerManagerViewModel(Native.Wrap<IToolDesignerManager>(host)),
        ["LatheCenterDesigner"] = host => new PelroLin.ViewModels.LatheCenterDesigner.DesignerViewModel(Native.Wrap<Cnc.Tool.Applets.LatheCenterDesigner.Observable.IDesigner>(host)),
        ["Segment"] = host => new PelroLin.ViewModels.SegmentViewModel(Native.Wrap<IObservableModelProxy>(host)),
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
    };
}
