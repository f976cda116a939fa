using System;
using System.Collections.Generic;
using NativeHost;

/// <summary>What the host creates for `open Job`: the job's native object and its view model.</summary>
internal static unsafe partial class Program
{
    private static readonly Dictionary<string, Func<HostModel, object>> Jobs = new Dictionary<string, Func<HostModel, object>>
    {
        ["LatheCenterDesigner"] = host => new PelroLin.ViewModels.LatheCenterDesigner.DesignerViewModel(Native.Wrap<Cnc.Tool.Applets.LatheCenterDesigner.Observable.IDesigner>(host)),
        ["Segment"] = host => new PelroLin.ViewModels.SegmentViewModel(Native.Wrap<IObservableModelProxy>(host)),
        ["ToolSetup"] = host => new PelroLin.ViewModels.ToolSetupViewModel(Native.Wrap<IToolSetup>(host)),
    };
}
