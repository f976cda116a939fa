/*
 * Checks that HGlobalStringMarshaler copies a managed string into native memory readable through
 * the given char pointer. Disposing the marshal_context must dispose the IDisposable entries on
 * its clean-up list in insertion order.
 */
using System;
using System.Collections.Generic;
using msclr.interop;
using Xunit;

public unsafe class MarshalTests
{
    private sealed class Node : IDisposable
    {
        public List<string> Log;
        public string Name;
        public void Dispose() => Log.Add(Name);
    }

    [Fact]
    public void StringIsMarshalledToNativeMemoryAndTheContextReleasesItsNodesInOrder()
    {
        var log = new List<string>();
        char* text;
        using (var context = new marshal_context())
        {
            context._clean_up_list.AddLast(new HGlobalStringMarshaler(&text, "Tool angle"));
            Assert.Equal("Tool angle", new string(text));
            context._clean_up_list.AddLast(new Node { Log = log, Name = "first" });
            // A non-disposable entry must be passed over without error, leaving only first and
            // second in the log.
            context._clean_up_list.AddLast("not disposable");
            context._clean_up_list.AddLast(new Node { Log = log, Name = "second" });
        }
        Assert.Equal(new[] { "first", "second" }, log);
    }
}
