using System;
using System.Collections.Generic;
using NativeHost;

/// <summary>What the host creates for `open Job`: the job's native object and its view model.</summary>
internal static unsafe partial class Program
{
    private static readonly Dictionary<string, Func<HostModel, object>> Jobs = new Dictionary<string, Func<HostModel, object>>
    {
        ["ToolSetup"] = host => new PelroLin.ViewModels.ToolSetupViewModel(Native.Wrap<IToolSetup>(host)),
        ["CommonThreadingParameters"] = host => new PelroLin.ViewModels.CommonThreadingParametersViewModel(new PelroLin.Implementations.CommonThreadingParametersModel(host)),
        ["ConnectionReference"] = host => new PelroLin.ViewModels.ConnectionReferenceViewModel(new PelroLin.Implementations.ConnectionReferenceModel(host)),
        ["ProcessEditor"] = host => new PelroLin.ViewModels.SaveAsGeometry.ProcessEditorViewModel(new PelroLin.Implementations.SaveAsGeometry.ProcessEditorModel(host)),
        ["SaveToLibrary"] = host => new PelroLin.Interop.SaveToLibraryManagerViewModel(Native.Wrap<ISaveToLibraryManager>(host)),
        ["SaveAsGeometry"] = host => new PelroLin.Interop.SaveAsGeometryManagerViewModel(Native.Wrap<ISaveAsGeometryManager>(host)),
    };
}
