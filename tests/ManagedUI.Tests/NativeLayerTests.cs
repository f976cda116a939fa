/*
 * Tests the native handle wrappers. A model handle returns the wrapped host object until reset
 * clears it and tolerates a repeated Dispose. An observer handle that is reset to a new observer
 * stops the old one from hearing host changes, and disposing it stops the second observer as well.
 */
using System.Collections.Generic;
using NativeHost;
using Xunit;

public unsafe class NativeLayerTests
{
    [Fact]
    public void AModelHandleGivesItsHostObjectUntilResetAndIsReleasedOnce()
    {
        var host = new HostModel();
        var handle = new NativeToolSetupModel(Native.Wrap<IToolSetup>(host));
        Assert.Same(host, Native.Of(handle.GetToolSetup()));

        handle.reset();
        Assert.True(handle.GetToolSetup() == null);
        handle.Dispose();
        handle.Dispose();
    }

    [Fact]
    public void AnObserverThatItsBlockLetsGoOfNoLongerHearsTheHost()
    {
        var host = new HostModel();
        var heard = new List<string>();
        var handle = new MatingObserverHandle(Module1.Observe<MatingObserverTarget>(Native.Wrap<IToolAssemblyMating>(host), name => heard.Add("first " + name)));
        host["IsStoppingOnContact"] = true;

        // Resetting to a second observer releases the first, so the next change is heard only as
        // second.
        handle.reset(Module1.Observe<MatingObserverTarget>(Native.Wrap<IToolAssemblyMating>(host), name => heard.Add("second " + name)));
        host["IsStoppingOnContact"] = false;
        handle.Dispose();
        handle.Dispose();
        // This change comes after disposal, so neither observer may hear it.
        host["IsStoppingOnContact"] = true;

        Assert.Equal(new[] { "first IsStoppingOnContact", "second IsStoppingOnContact" }, heard);
    }
}
