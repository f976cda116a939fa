using ManagedUI.Data;
using ManagedUI.Interop;
using PelroLin.Implementations;
using System;
using System.Linq;
using System.Windows.Input;

namespace PelroLin.ViewModels
{
    /// <summary>
    /// Represents the CommonThreadingParametersViewModel.
    /// </summary>
    public partial class CommonThreadingParametersViewModel
    {
        /// <summary>
        /// ThreadingUnits.
        /// </summary>
        public enum ThreadingUnits : int
        {
            /// <summary>
            /// ThreadsPerInch
            /// </summary>
            ThreadsPerInch,
            
            /// <summary>
            /// Pitch
            /// </summary>
            Pitch
        }
    }

    /// <summary>
    /// Represents the CommonThreadingParametersViewModel.
    /// </summary>
    public partial class CommonThreadingParametersViewModel : CommonThreadingParametersModelBase
    {
        /// <summary>
        /// Guards against a second Dispose(true); base.Dispose still runs each time from the
        /// finally block.
        /// </summary>
        private bool m_IsDisposed;
        private ICommand m_EnumThreadingUnitsByCommand;
        private EditableDoubleViewModel m_MinPitch;
        private EditableDoubleViewModel m_MaxPitch;

        /// <summary>
        ///  Called from <see cref="object.Finalize"/> and dispose methods to free resources.
        /// </summary>
        /// <param name="disposing">Indicates whether the method call comes from a dispose method { true: from Dispose(), false: a destructor }.</param>
        /// <remarks>
        /// <para>Derived classes should override this method to dispose <see cref="IDisposable"/> fields and invoke <c>base.Dispose(disposing)</c>.</para>
        /// <para>To dispose of managed resources: This method is invoked by the public Dispose method and the <see cref="object.Finalize"/> method. When the disposing parameter is <b>true</b>, this method disposes of the resources held by any managed objects that implement the IDisposable interface (e.g. other ViewModels, Commands).</para>
        /// <para>When this method is being invoked by the <c>Finalize</c>, then the disposing method should be <b>false</b>.</para>
        /// <para>This method can also be invoked from inside derived classes to dispose of managed resources. However, it does not dispose of unmanaged resources held by the current class.</para>
        /// <para>To dispose of unmanaged resources: the class must override the <see cref="object.Finalize"/> method.</para>
        /// </remarks>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Only Dispose() reaches the managed teardown; the finalizer goes straight to the
            // base.
            if (disposing)
            {
                try
                {
                    if (m_IsDisposed) return;
                    m_IsDisposed = true;
                }
                finally
                {	
                    // Call base's Dispose
                    base.Dispose(disposing);
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    // Call base's Dispose
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// The value must be a ThreadingUnits member name, "ThreadsPerInch" or "Pitch". Any other
        /// string throws, and ThreadingUnitsBy keeps its value.
        /// </summary>
        private void OnEnumThreadingUnitsByCommand(string value)
        {
            ThreadingUnitsBy = (ThreadingUnits)Enum.Parse(((ThreadingUnits)(ThreadingUnits.ThreadsPerInch)).GetType(), value);
        }

        /// <summary>
        /// Clears and notifies before disposing so bindings detach from a still-live command.
        /// </summary>
        private void DestroyEnumThreadingUnitsByCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_EnumThreadingUnitsByCommand;
            m_EnumThreadingUnitsByCommand = null;
            RaisePropertyChanged("EnumThreadingUnitsByCommand");
            (value as IDisposable)?.Dispose();
        }

        [System.ComponentModel.DisplayName("EnumThreadingUnitsByCommand")]
        public ICommand EnumThreadingUnitsByCommand
        {
            get
            {
                return m_EnumThreadingUnitsByCommand;
            }
        }

        public const string ThreadHeightPropertyName = "ThreadHeight";
        public const string NumberOfRoughsPropertyName = "NumberOfRoughs";
        public const string RoughPropertyName = "Rough";
        public const string ThreadingUnitsByPropertyName = "ThreadingUnitsBy";
        public const string CutInAngleOfApproachPropertyName = "CutInAngleOfApproach";
        public const string MinPitchPropertyName = "MinPitch";
        public const string MaxPitchPropertyName = "MaxPitch";

        /// <summary>
        /// The values live in the host under their own names; the model observer raises their
        /// changes.
        /// </summary>
        public unsafe double ThreadHeight
        {
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<double>(ThreadHeightPropertyName); }
            set { global::NativeHost.Native.Of(RawNativeModel)[ThreadHeightPropertyName] = value; }
        }

        public unsafe int NumberOfRoughs
        {
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<int>(NumberOfRoughsPropertyName); }
            set { global::NativeHost.Native.Of(RawNativeModel)[NumberOfRoughsPropertyName] = value; }
        }

        public unsafe double Rough
        {
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<double>(RoughPropertyName); }
            set { global::NativeHost.Native.Of(RawNativeModel)[RoughPropertyName] = value; }
        }

        public unsafe ThreadingUnits ThreadingUnitsBy
        {
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<ThreadingUnits>(ThreadingUnitsByPropertyName); }
            set { global::NativeHost.Native.Of(RawNativeModel)[ThreadingUnitsByPropertyName] = value; }
        }

        public unsafe double CutInAngleOfApproach
        {
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<double>(CutInAngleOfApproachPropertyName); }
            set { global::NativeHost.Native.Of(RawNativeModel)[CutInAngleOfApproachPropertyName] = value; }
        }

        [System.ComponentModel.DisplayName("MinPitch")]
        public EditableDoubleViewModel MinPitch
        {
            get
            {
                return m_MinPitch;
            }
        }

        [System.ComponentModel.DisplayName("MaxPitch")]
        public EditableDoubleViewModel MaxPitch
        {
            get
            {
                return m_MaxPitch;
            }
        }

        /// <summary>
        /// The threading parameters of the insert modal are valid while neither pitch is invalid.
        /// </summary>
        public bool IsValid()
        {
            return !(MinPitch.IsInvalid || MaxPitch.IsInvalid);
        }

        /// <summary>
        /// The pitch child view models are owned by this view model and disposed when it is
        /// destroyed.
        /// </summary>
        private void DestroyMinPitchProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_MinPitch;
            m_MinPitch = null;
            RaisePropertyChanged("MinPitch");
            // A null field, meaning already destroyed, makes this a no-op.
            value?.Dispose();
        }

        private void DestroyMaxPitchProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_MaxPitch;
            m_MaxPitch = null;
            RaisePropertyChanged("MaxPitch");
            value?.Dispose();
        }
    }
}
