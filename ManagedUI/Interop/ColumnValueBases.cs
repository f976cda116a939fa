namespace ManagedUI.Interop
{
    using System;
    using NativeHost;

    using static PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel;

    /// <summary>
    /// One item of a standard size tool list's column lists: the value of one object of the host's
    /// list. Its list disposes it when the host removes the object.
    /// </summary>
    public abstract class ListValueBase<T> : EditableValueViewModelBase<T>, IDisposable
    {
        protected unsafe ListValueBase(IObservableModelProxy* proxy) : base(Native.Of(proxy)) { }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                base.Dispose();
        }

        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public class DrillColumnValueBase : ListValueBase<DrillColumnName>
    {
        protected unsafe DrillColumnValueBase(IObservableModelProxy* proxy) : base(proxy) { }
    }

    public class SpotDrillColumnValueBase : ListValueBase<SpotDrillColumnName>
    {
        protected unsafe SpotDrillColumnValueBase(IObservableModelProxy* proxy) : base(proxy) { }
    }

    public class CenterDrillColumnValueBase : ListValueBase<CenterDrillColumnName>
    {
        protected unsafe CenterDrillColumnValueBase(IObservableModelProxy* proxy) : base(proxy) { }
    }

    public class BradPointDrillColumnValueBase : ListValueBase<BradPointDrillColumnName>
    {
        protected unsafe BradPointDrillColumnValueBase(IObservableModelProxy* proxy) : base(proxy) { }
    }

    public class TapDrillColumnValueBase : ListValueBase<TapDrillColumnName>
    {
        protected unsafe TapDrillColumnValueBase(IObservableModelProxy* proxy) : base(proxy) { }
    }

    /// <summary>One display index of a grid column.</summary>
    public class IntegerValueBase : ListValueBase<int>
    {
        protected unsafe IntegerValueBase(IObservableModelProxy* proxy) : base(proxy) { }
    }
}
