// Stand-in for one native object of the CAM engine (the host program, which is not rebuilt):
// a tool setup, a designer, a tab, an editable value or a list item.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.InteropServices;

namespace NativeHost
{
    public class HostModel
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private readonly Dictionary<string, HostModel> m_Children = new Dictionary<string, HostModel>();
        private readonly Dictionary<string, Action<object>> m_Actions = new Dictionary<string, Action<object>>();
        private IntPtr m_Pointer;

        /// <summary>Raised with the value's name whenever one of this object's values changes.</summary>
        public event Action<string> Changed;

        /// <summary>Raised for every host action of every object, as it happens.</summary>
        public static event Action<HostModel, string, object> AnyInvoked;

        /// <summary>The objects of a native collection.</summary>
        public ObservableCollection<HostModel> Items { get; } = new ObservableCollection<HostModel>();

        /// <summary>Every host action asked of this object, in order.</summary>
        public List<(string Name, object Parameter)> Invoked { get; } = new List<(string, object)>();

        public object this[string name]
        {
            get { return m_Values.TryGetValue(name, out object value) ? value : null; }
            set
            {
                if (Equals(this[name], value))
                    return;
                m_Values[name] = value;
                Changed?.Invoke(name);
            }
        }

        /// <summary>The value of that name as a T; default when it is unset.</summary>
        public T Get<T>(string name)
        {
            object value = this[name];
            if (value == null)
                return default;
            if (value is T typed)
                return typed;
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum)
                return (T)Enum.Parse(type, value.ToString());
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>The nested object of that name, made on first use.</summary>
        public HostModel Child(string name)
        {
            if (!m_Children.TryGetValue(name, out HostModel child))
                m_Children[name] = child = new HostModel();
            return child;
        }

        /// <summary>Registers what the host does for an action.</summary>
        public void On(string name, Action<object> action)
        {
            m_Actions[name] = action;
        }

        /// <summary>Records a host action and runs what is registered for it.</summary>
        public void Invoke(string name, object parameter = null)
        {
            Invoked.Add((name, parameter));
            AnyInvoked?.Invoke(this, name, parameter);
            if (m_Actions.TryGetValue(name, out Action<object> action))
                action(parameter);
        }

        /// <summary>The native address of this object: 8 bytes holding a handle to it.</summary>
        internal IntPtr Pointer
        {
            get
            {
                if (m_Pointer == IntPtr.Zero)
                {
                    m_Pointer = Marshal.AllocHGlobal(IntPtr.Size);
                    Marshal.WriteIntPtr(m_Pointer, GCHandle.ToIntPtr(GCHandle.Alloc(this)));
                }
                return m_Pointer;
            }
        }
    }
}
