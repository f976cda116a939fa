// Stand-in for MCCoreBase (an outside assembly of the maker, which cannot be had): the coolant states
// of one coolant row, over the host's object of them. Only what the interop layer calls.
using System;
using NativeHost;

namespace MCCoreBase.ViewModels.Toolpath
{
    public class CoolantStateReferenceViewModelCollection : IDisposable
    {
        private HostModel m_States;

        public CoolantStateReferenceViewModelCollection(HostModel states)
        {
            m_States = states;
        }

        public void Dispose()
        {
            m_States = null;
        }
    }
}
