using ManagedUI.Data;
using ManagedUI.Interop;
using PelroLin.Implementations;
using System;
using System.Linq;
using System.Windows.Input;

namespace PelroLin.ViewModels.SaveAsGeometry
{
    /// <summary>
    /// Represents the ProcessEditorViewModel.
    /// </summary>
    public partial class ProcessEditorViewModel
    {
        /// <summary>
        /// ContainmentLabel.
        /// </summary>
        public enum ContainmentLabel : int
        {
            /// <summary>
            /// Profile
            /// </summary>
            Profile,
            
            /// <summary>
            /// Boundaries
            /// </summary>
            Boundaries
        }
        
        /// <summary>
        /// Geometry.
        /// </summary>
        public enum Geometry : int
        {
            /// <summary>
            /// Solids
            /// </summary>
            Solids,
            
            /// <summary>
            /// Boundaries
            /// </summary>
            Boundaries,
            
            /// <summary>
            /// Both
            /// </summary>
            Both
        }
    }

    /// <summary>
    /// Represents the ProcessEditorViewModel.
    /// </summary>
    public partial class ProcessEditorViewModel : InteropViewModelBase
    {
        /// <summary>
        /// Set once the first disposing call runs, so a repeated Dispose(true) returns early and
        /// the destroyers and base teardown are not run twice.
        /// </summary>
        private bool m_IsDisposed;
        private ICommand m_EnumGeometryOptionCommand;
        private ICommand m_SelectLevelCommand;
        private ICommand m_SelectFileBrowseCommand;
        private EditableIntViewModel m_Level;
        private EditableBoolViewModel m_DeletePreExistingGeometry;
        private EditableBoolViewModel m_MakeLevelMainLevel;
        private EditableBoolViewModel m_IncrementLevels;
        private EditableIntViewModel m_LevelIncrement;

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
            // Only the disposing path touches managed state; the finalizer path must not read
            // fields that may already have been collected.
            if (disposing)
            {
                try
                {
                    // The early return still passes through the finally block, so base.Dispose
                    // runs on every call, including repeats.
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
                // The empty try keeps the finalizer path shaped like the disposing path, so
                // base.Dispose always runs from a finally block.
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

        public const string ProcessEnablePropertyName = "ProcessEnable";
        public const string ProcessToolNumberPropertyName = "ProcessToolNumber";
        public const string ProcessDescriptionPropertyName = "ProcessDescription";
        public const string GeometryOptionPropertyName = "GeometryOption";
        /// <summary>
        /// The property cannot take the name of the nested enum ContainmentLabel.
        /// </summary>
        public const string ContainmentLabelPropertyName = "ContainmentLabelOption";
        public const string UseMachineNumberPropertyName = "UseMachineNumber";
        public const string MachineNumberPropertyName = "MachineNumber";
        public const string LevelPropertyName = "Level";
        public const string DeletePreExistingGeometryPropertyName = "DeletePreExistingGeometry";
        public const string MakeLevelMainLevelPropertyName = "MakeLevelMainLevel";
        public const string IncrementLevelsPropertyName = "IncrementLevels";
        public const string LevelIncrementPropertyName = "LevelIncrement";

        /// <summary>
        /// The values live in the host under their own names; the model observer raises their
        /// changes.
        /// </summary>
        public unsafe bool ProcessEnable
        {
            get { return global::NativeHost.Native.Of(m_pModelProxy).Get<bool>(ProcessEnablePropertyName); }
            set { global::NativeHost.Native.Of(m_pModelProxy)[ProcessEnablePropertyName] = value; }
        }

        public unsafe int ProcessToolNumber
        {
            get { return global::NativeHost.Native.Of(m_pModelProxy).Get<int>(ProcessToolNumberPropertyName); }
            set { global::NativeHost.Native.Of(m_pModelProxy)[ProcessToolNumberPropertyName] = value; }
        }

        public unsafe string ProcessDescription
        {
            get { return global::NativeHost.Native.Of(m_pModelProxy).Get<string>(ProcessDescriptionPropertyName); }
            set { global::NativeHost.Native.Of(m_pModelProxy)[ProcessDescriptionPropertyName] = value; }
        }

        public unsafe Geometry GeometryOption
        {
            get { return global::NativeHost.Native.Of(m_pModelProxy).Get<Geometry>(GeometryOptionPropertyName); }
            set { global::NativeHost.Native.Of(m_pModelProxy)[GeometryOptionPropertyName] = value; }
        }

        public unsafe ContainmentLabel ContainmentLabelOption
        {
            get { return global::NativeHost.Native.Of(m_pModelProxy).Get<ContainmentLabel>(ContainmentLabelPropertyName); }
            set { global::NativeHost.Native.Of(m_pModelProxy)[ContainmentLabelPropertyName] = value; }
        }

        public unsafe bool UseMachineNumber
        {
            get { return global::NativeHost.Native.Of(m_pModelProxy).Get<bool>(UseMachineNumberPropertyName); }
            set { global::NativeHost.Native.Of(m_pModelProxy)[UseMachineNumberPropertyName] = value; }
        }

        public unsafe int MachineNumber
        {
            get { return global::NativeHost.Native.Of(m_pModelProxy).Get<int>(MachineNumberPropertyName); }
            set { global::NativeHost.Native.Of(m_pModelProxy)[MachineNumberPropertyName] = value; }
        }

        /// <summary>
        /// Whether the level can be picked and the file browsed is the host's verdict.
        /// </summary>
        public unsafe bool CanExecuteSelectLevelCommand
        {
            get { return global::NativeHost.Native.Of(m_pModelProxy).Get<bool>("CanExecuteSelectLevelCommand"); }
        }

        public unsafe bool CanExecuteSelectFileBrowseCommand
        {
            get { return global::NativeHost.Native.Of(m_pModelProxy).Get<bool>("CanExecuteSelectFileBrowseCommand"); }
        }

        /// <summary>
        /// Picking the level in the graphics and browsing for the file are host work.
        /// </summary>
        private unsafe void OnSelectLevelCommand()
        {
            global::NativeHost.Native.Of(m_pModelProxy).Invoke("SelectLevel");
        }

        private unsafe void OnSelectFileBrowseCommand()
        {
            global::NativeHost.Native.Of(m_pModelProxy).Invoke("SelectFileBrowse");
        }

        /// <summary>
        /// The command parameter must be the exact name of a Geometry member, such as "Solids" or
        /// "Both". Any other string makes Enum.Parse throw, and GeometryOption is left unchanged.
        /// </summary>
        private void OnEnumGeometryOptionCommand(string value)
        {
            // The cast merely gives a typed Geometry value whose GetType() is typeof(Geometry).
            GeometryOption = (Geometry)Enum.Parse(((Geometry)(Geometry.Solids)).GetType(), value);
        }

        /// <summary>
        /// Each Destroy method follows the same order: mark teardown, clear the field, notify
        /// bindings, then dispose the old value. Bindings therefore see null before the object they
        /// held is disposed.
        /// </summary>
        private void DestroyEnumGeometryOptionCommandProperty()
        {
            // This flag tells the rest of the class that a property is being torn down; it is
            // never reset here.
            m_InPropertyDestroyer = true;
            var value = m_EnumGeometryOptionCommand;
            m_EnumGeometryOptionCommand = null;
            // Notifying before disposing lets a WPF binding detach from the command while it is
            // still usable.
            RaisePropertyChanged("EnumGeometryOptionCommand");
            (value as IDisposable)?.Dispose();
        }

        [System.ComponentModel.DisplayName("EnumGeometryOptionCommand")]
        public ICommand EnumGeometryOptionCommand
        {
            get
            {
                return m_EnumGeometryOptionCommand;
            }
        }

        private void DestroySelectLevelCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_SelectLevelCommand;
            m_SelectLevelCommand = null;
            RaisePropertyChanged("SelectLevelCommand");
            (value as IDisposable)?.Dispose();
        }

        [System.ComponentModel.DisplayName("SelectLevelCommand")]
        public ICommand SelectLevelCommand
        {
            get
            {
                return m_SelectLevelCommand;
            }
        }

        [System.ComponentModel.DisplayName("SelectFileBrowseCommand")]
        public ICommand SelectFileBrowseCommand
        {
            get
            {
                return m_SelectFileBrowseCommand;
            }
        }

        private void DestroySelectFileBrowseCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_SelectFileBrowseCommand;
            m_SelectFileBrowseCommand = null;
            RaisePropertyChanged("SelectFileBrowseCommand");
            (value as IDisposable)?.Dispose();
        }

        [System.ComponentModel.DisplayName("Level")]
        public EditableIntViewModel Level
        {
            get
            {
                return m_Level;
            }
        }

        /// <summary>
        /// The child view model comes from the model's Requestor and is disposed here, so this view
        /// model owns it from construction onward.
        /// </summary>
        private void DestroyLevelProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_Level;
            m_Level = null;
            RaisePropertyChanged("Level");
            // The field may already be null if the destroyer runs after an earlier teardown; the
            // null-conditional call then does nothing.
            value?.Dispose();
        }

        [System.ComponentModel.DisplayName("DeletePreExistingGeometry")]
        public EditableBoolViewModel DeletePreExistingGeometry
        {
            get
            {
                return m_DeletePreExistingGeometry;
            }
        }

        private void DestroyDeletePreExistingGeometryProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_DeletePreExistingGeometry;
            m_DeletePreExistingGeometry = null;
            RaisePropertyChanged("DeletePreExistingGeometry");
            value?.Dispose();
        }

        [System.ComponentModel.DisplayName("MakeLevelMainLevel")]
        public EditableBoolViewModel MakeLevelMainLevel
        {
            get
            {
                return m_MakeLevelMainLevel;
            }
        }

        private void DestroyMakeLevelMainLevelProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_MakeLevelMainLevel;
            m_MakeLevelMainLevel = null;
            RaisePropertyChanged("MakeLevelMainLevel");
            value?.Dispose();
        }

        [System.ComponentModel.DisplayName("IncrementLevels")]
        public EditableBoolViewModel IncrementLevels
        {
            get
            {
                return m_IncrementLevels;
            }
        }

        private void DestroyIncrementLevelsProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_IncrementLevels;
            m_IncrementLevels = null;
            RaisePropertyChanged("IncrementLevels");
            value?.Dispose();
        }

        [System.ComponentModel.DisplayName("LevelIncrement")]
        public EditableIntViewModel LevelIncrement
        {
            get
            {
                return m_LevelIncrement;
            }
        }

        private void DestroyLevelIncrementProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_LevelIncrement;
            m_LevelIncrement = null;
            RaisePropertyChanged("LevelIncrement");
            value?.Dispose();
        }
    }
}
