using ManagedUI.Interop;
using NativeHost;

namespace ManagedUI.Data
{
    /// <summary>
    /// A data model of a generated view model. Its native counterpart holds the model's values: the host
    /// object it is given, or a new one.
    /// </summary>
    public abstract class Model
    {
        protected Model(HostModel native)
        {
            Native = native;
        }

        public HostModel Native { get; }
    }

    /// <summary>
    /// The data-side bases of the view models that show a data model; the requestor of an editable
    /// value is one.
    /// </summary>
    public abstract class ViewModelBase
    {
    }

    public abstract class ViewModel : ViewModelBase
    {
    }

    /// <summary>
    /// An editable value of a data model, a child object of its counterpart. Its requestor is the view
    /// model over that value, made when it is first asked for.
    /// </summary>
    public class EditableDoubleModel : Model
    {
        private object m_Requestor;

        public EditableDoubleModel(HostModel native) : base(native) { }

        public object Requestor => m_Requestor ?? (m_Requestor = new EditableDoubleViewModel(Native));
    }

    public class EditableIntModel : Model
    {
        private object m_Requestor;

        public EditableIntModel(HostModel native) : base(native) { }

        public object Requestor => m_Requestor ?? (m_Requestor = new EditableIntViewModel(Native));
    }

    public class EditableBoolModel : Model
    {
        private object m_Requestor;

        public EditableBoolModel(HostModel native) : base(native) { }

        public object Requestor => m_Requestor ?? (m_Requestor = new EditableBoolViewModel(Native));
    }
}
