using System;
using System.Collections.Generic;
using NativeHost;

/// <summary>What the host creates for `open Job`: the job's native object and its view model.</summary>
internal static unsafe partial class Program
{
    private static readonly Dictionary<string, Func<HostModel, object>> Jobs = new Dictionary<string, Func<HostModel, object>>
    {
        ["ToolSetup"] = host => new PelroLin.ViewModels.ToolSetupViewModel(Native.Wrap<IToolSetup>(host)),
        ["StandardSizeToolList"] = host => new PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel(Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList>(host)),
    };
}
