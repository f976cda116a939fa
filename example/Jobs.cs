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
        ["ToolSetup"] = host => new PelroLin.ViewModels.ToolSetupViewModel(Native.Wrap<IToolSetup>(host)),
    };
}
