/*
 * Exposes the host's tool setup to data binding through two commands that call host operations by
 * name and four commands that take an enum member's name as a string and write the matching option
 * to the host. It also holds five editable value view models. The four option properties hold no
 * state; each get and set goes to the host through RawNativeModel under the property's own name.
 * Every command and value view model gets a destroyer registered with ToolSetupModelBase, which
 * runs them in registration order on Dispose. IsValid checks the two angle values for the machine
 * orientation tab.
 */
#pragma warning disable 0436, 0108, 0162, 0219, 0628, 1570, 1587, 1591, 1711

namespace PelroLin.ViewModels
{
    /// <summary>
    /// Provides the user interface for managing the tool setup.
    ///</summary>
    public partial class ToolSetupViewModel
        : global::ManagedUI.Interop.ToolSetupModelBase
    {
        #region Construction/Destruction

            /// <summary>
            /// Creates the commands and the value view models over the host's tool setup; each is
            /// released by its destroyer.
            /// </summary>
            public unsafe ToolSetupViewModel(global::IToolSetup* model)
                : base(model)
            {
                // One handle, taken from the native pointer, serves the two host commands and
                // every child lookup; the option properties look the host up again on each access
                // instead.
                global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
                // The lambda captures host, so executing the command calls the host operation
                // SelectPlungeDirection until the destroyer drops the command.
                m_SelectPlungeDirectionCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("SelectPlungeDirection"));
                // Registered straight after its field is set. ToolSetupModelBase adds each
                // destroyer once and runs the chain in this same order.
                RegisterPropertyDestroyer(DestroySelectPlungeDirectionCommandProperty);
                m_SelectFeedDirectionCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("SelectFeedDirection"));
                RegisterPropertyDestroyer(DestroySelectFeedDirectionCommandProperty);
                // Typed on string: the command parameter must be a member name of
                // MountingPositionOrientation, which the handler parses.
                m_EnumMountingPositionOrientationOptionCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnEnumMountingPositionOrientationOptionCommand);
                RegisterPropertyDestroyer(DestroyEnumMountingPositionOrientationOptionCommandProperty);
                // The TurretPosition, DefaultActiveSpindle and SpindleRotation commands follow,
                // each parsing its own enum in its own handler.
                m_EnumTurretPositionOptionCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnEnumTurretPositionOptionCommand);
                RegisterPropertyDestroyer(DestroyEnumTurretPositionOptionCommandProperty);
                m_EnumDefaultActiveSpindleOptionCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnEnumDefaultActiveSpindleOptionCommand);
                RegisterPropertyDestroyer(DestroyEnumDefaultActiveSpindleOptionCommandProperty);
                m_EnumSpindleRotationOptionCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnEnumSpindleRotationOptionCommand);
                RegisterPropertyDestroyer(DestroyEnumSpindleRotationOptionCommandProperty);
                // The first three values are booleans and use EditableBoolViewModel; each binds
                // the host child with the same name as its property.
                m_MountingPositionReverse = new global::ManagedUI.Interop.EditableBoolViewModel(host.Child("MountingPositionReverse"));
                RegisterPropertyDestroyer(DestroyMountingPositionReverseProperty);
                m_ShowStock = new global::ManagedUI.Interop.EditableBoolViewModel(host.Child("ShowStock"));
                RegisterPropertyDestroyer(DestroyShowStockProperty);
                m_ShowGnomon = new global::ManagedUI.Interop.EditableBoolViewModel(host.Child("ShowGnomon"));
                RegisterPropertyDestroyer(DestroyShowGnomonProperty);
                // The two angles use the double view model and are the only values IsValid looks
                // at.
                m_MountingAngle = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("MountingAngle"));
                RegisterPropertyDestroyer(DestroyMountingAngleProperty);
                m_AxialRotationAngle = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("AxialRotationAngle"));
                // Last destroyer in the chain, so AxialRotationAngle is released last.
                RegisterPropertyDestroyer(DestroyAxialRotationAngleProperty);
            }

            /// <summary>
            /// Private to this class and separate from the base field of the same name; it guards
            /// only the managed step of Dispose.
            /// </summary>
            private bool m_IsDisposed;

            /// <summary>
            /// Releases references to any native resources.
            /// </summary>
            [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                // Either way, the finally calls base.Dispose with the same flag. With true, that
                // runs the destroyer chain and disposes the observer and the model holder; with
                // false, the base does nothing.
                if (disposing)
                {
                    try
                    {
                        // dispose managed resources
                        if (!m_IsDisposed)
                        {
                            // Only the flag changes here; the commands and view models are
                            // released by the destroyers the base invokes.
                            m_IsDisposed = true;
                        }
                    }
                    finally
                    {
                        // dispose base class resources
                        base.Dispose(disposing);
                    }
                }
                else
                {
                    try
                    {
						// no unmanaged resources to dispose.
                    }
                    finally
                    {
                        // The false path has nothing of its own to release and only forwards the
                        // flag.
                        base.Dispose(disposing);
                    }
                }

            }

        #endregion

        #region Commands

            /// <summary>
            /// Created in the constructor and dropped only by its destroyer; there is no setter.
            /// </summary>
            private global::System.Windows.Input.ICommand m_SelectPlungeDirectionCommand;

            ///<summary>
            ///Gets the <see cref="global::System.Windows.Input.ICommand"/> instance to use for selecting the plunge direction.
            ///</summary>
            [global::System.ComponentModel.DisplayName("SelectPlungeDirectionCommand")]
            public global::System.Windows.Input.ICommand SelectPlungeDirectionCommand
            {
                get { return m_SelectPlungeDirectionCommand; }
            }

            /// <summary>
            /// Clears the field before raising PropertyChanged, so a listener reading the property
            /// in its handler gets null rather than the command about to be disposed.
            /// </summary>
            private void DestroySelectPlungeDirectionCommandProperty()
            {
                m_InPropertyDestroyer = true;
                global::System.Windows.Input.ICommand oldValue = m_SelectPlungeDirectionCommand;
                m_SelectPlungeDirectionCommand = null;
                RaisePropertyChanged("SelectPlungeDirectionCommand");

                // Disposed only if the object behind the ICommand also implements IDisposable.
                global::System.IDisposable disposable = oldValue as global::System.IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// Backing field for the feed direction command; it has the same lifecycle as the
            /// plunge direction command.
            /// </summary>
            private global::System.Windows.Input.ICommand m_SelectFeedDirectionCommand;

            ///<summary>
            ///Gets the <see cref="global::System.Windows.Input.ICommand"/> instance to use for selecting the feed direction.
            ///</summary>
            [global::System.ComponentModel.DisplayName("SelectFeedDirectionCommand")]
            public global::System.Windows.Input.ICommand SelectFeedDirectionCommand
            {
                get { return m_SelectFeedDirectionCommand; }
            }

            private void DestroySelectFeedDirectionCommandProperty()
            {
                m_InPropertyDestroyer = true;
                global::System.Windows.Input.ICommand oldValue = m_SelectFeedDirectionCommand;
                m_SelectFeedDirectionCommand = null;
                RaisePropertyChanged("SelectFeedDirectionCommand");

                global::System.IDisposable disposable = oldValue as global::System.IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// Backing field for the string-parameter command that sets
            /// MountingPositionOrientationOption.
            /// </summary>
            private global::System.Windows.Input.ICommand m_EnumMountingPositionOrientationOptionCommand;

            ///<summary>
            ///Gets the <see cref="global::System.Windows.Input.ICommand"/> instance to use for changing the 'MountingPositionOrientationOption' property.
            ///</summary>
            [global::System.ComponentModel.DisplayName("EnumMountingPositionOrientationOptionCommand")]
            public global::System.Windows.Input.ICommand EnumMountingPositionOrientationOptionCommand
            {
                get { return m_EnumMountingPositionOrientationOptionCommand; }
            }

            private void DestroyEnumMountingPositionOrientationOptionCommandProperty()
            {
                // Set before clearing the field, so handlers of the PropertyChanged below can tell
                // a destroyer is running. ToolSetupModelBase declares it but never reads it
                // itself.
                m_InPropertyDestroyer = true;
                global::System.Windows.Input.ICommand oldValue = m_EnumMountingPositionOrientationOptionCommand;
                m_EnumMountingPositionOrientationOptionCommand = null;
                RaisePropertyChanged("EnumMountingPositionOrientationOptionCommand");

                global::System.IDisposable disposable = oldValue as global::System.IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::System.Windows.Input.ICommand m_EnumTurretPositionOptionCommand;

            ///<summary>
            ///Gets the <see cref="global::System.Windows.Input.ICommand"/> instance to use for changing the 'TurretPositionOption' property.
            ///</summary>
            [global::System.ComponentModel.DisplayName("EnumTurretPositionOptionCommand")]
            public global::System.Windows.Input.ICommand EnumTurretPositionOptionCommand
            {
                get { return m_EnumTurretPositionOptionCommand; }
            }

            private void DestroyEnumTurretPositionOptionCommandProperty()
            {
                m_InPropertyDestroyer = true;
                global::System.Windows.Input.ICommand oldValue = m_EnumTurretPositionOptionCommand;
                m_EnumTurretPositionOptionCommand = null;
                RaisePropertyChanged("EnumTurretPositionOptionCommand");

                global::System.IDisposable disposable = oldValue as global::System.IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::System.Windows.Input.ICommand m_EnumDefaultActiveSpindleOptionCommand;

            ///<summary>
            ///Gets the <see cref="global::System.Windows.Input.ICommand"/> instance to use for changing the 'DefaultActiveSpindleOption' property.
            ///</summary>
            [global::System.ComponentModel.DisplayName("EnumDefaultActiveSpindleOptionCommand")]
            public global::System.Windows.Input.ICommand EnumDefaultActiveSpindleOptionCommand
            {
                get { return m_EnumDefaultActiveSpindleOptionCommand; }
            }

            private void DestroyEnumDefaultActiveSpindleOptionCommandProperty()
            {
                m_InPropertyDestroyer = true;
                global::System.Windows.Input.ICommand oldValue = m_EnumDefaultActiveSpindleOptionCommand;
                m_EnumDefaultActiveSpindleOptionCommand = null;
                RaisePropertyChanged("EnumDefaultActiveSpindleOptionCommand");

                global::System.IDisposable disposable = oldValue as global::System.IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// Last of the six command fields; its destroyer is the sixth in the chain.
            /// </summary>
            private global::System.Windows.Input.ICommand m_EnumSpindleRotationOptionCommand;

            ///<summary>
            ///Gets the <see cref="global::System.Windows.Input.ICommand"/> instance to use for changing the 'SpindleRotationOption' property.
            ///</summary>
            [global::System.ComponentModel.DisplayName("EnumSpindleRotationOptionCommand")]
            public global::System.Windows.Input.ICommand EnumSpindleRotationOptionCommand
            {
                get { return m_EnumSpindleRotationOptionCommand; }
            }

            private void DestroyEnumSpindleRotationOptionCommandProperty()
            {
                m_InPropertyDestroyer = true;
                global::System.Windows.Input.ICommand oldValue = m_EnumSpindleRotationOptionCommand;
                m_EnumSpindleRotationOptionCommand = null;
                RaisePropertyChanged("EnumSpindleRotationOptionCommand");

                global::System.IDisposable disposable = oldValue as global::System.IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// First value view model; its destroyer runs after all six command destroyers.
            /// </summary>
            private global::ManagedUI.Interop.EditableBoolViewModel m_MountingPositionReverse;

            private void DestroyMountingPositionReverseProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableBoolViewModel oldValue = m_MountingPositionReverse;
                m_MountingPositionReverse = null;
                RaisePropertyChanged("MountingPositionReverse");

                // Cast straight to IDisposable; the null check leaves an already cleared field
                // alone.
                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// ShowStock, like ShowGnomon, is a bool bound to the host child of the same name.
            /// </summary>
            private global::ManagedUI.Interop.EditableBoolViewModel m_ShowStock;

            private void DestroyShowStockProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableBoolViewModel oldValue = m_ShowStock;
                m_ShowStock = null;
                RaisePropertyChanged("ShowStock");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableBoolViewModel m_ShowGnomon;

            private void DestroyShowGnomonProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableBoolViewModel oldValue = m_ShowGnomon;
                m_ShowGnomon = null;
                RaisePropertyChanged("ShowGnomon");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// Bound to the host child MountingAngle; IsValid reads its IsInvalid flag.
            /// </summary>
            private global::ManagedUI.Interop.EditableDoubleViewModel m_MountingAngle;

            private void DestroyMountingAngleProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_MountingAngle;
                m_MountingAngle = null;
                RaisePropertyChanged("MountingAngle");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// Second angle checked by IsValid; it is released last of all.
            /// </summary>
            private global::ManagedUI.Interop.EditableDoubleViewModel m_AxialRotationAngle;

            private void DestroyAxialRotationAngleProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_AxialRotationAngle;
                m_AxialRotationAngle = null;
                RaisePropertyChanged("AxialRotationAngle");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

        #endregion

        #region Properties

            /// <summary>
            /// Returns the bool view model, or null once its destroyer has run.
            /// </summary>
            public global::ManagedUI.Interop.EditableBoolViewModel MountingPositionReverse
            {
                get { return m_MountingPositionReverse; }
            }

            public global::ManagedUI.Interop.EditableBoolViewModel ShowStock
            {
                get { return m_ShowStock; }
            }

            public global::ManagedUI.Interop.EditableBoolViewModel ShowGnomon
            {
                get { return m_ShowGnomon; }
            }

            /// <summary>
            /// Returns the double view model for the mounting angle, or null after release.
            /// </summary>
            public global::ManagedUI.Interop.EditableDoubleViewModel MountingAngle
            {
                get { return m_MountingAngle; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel AxialRotationAngle
            {
                get { return m_AxialRotationAngle; }
            }

            /// <summary>
            /// The options live in the host under their own names; the model observer raises their
            /// changes.
            /// </summary>
            public unsafe MountingPositionOrientation MountingPositionOrientationOption
            {
                // Resolves the host from RawNativeModel on every read, so the value comes from the
                // host each time and nothing is cached here.
                get { return global::NativeHost.Native.Of(RawNativeModel).Get<MountingPositionOrientation>("MountingPositionOrientationOption"); }
                // Writes with no equality check, so setting the current value again still goes to
                // the host.
                set { global::NativeHost.Native.Of(RawNativeModel)["MountingPositionOrientationOption"] = value; }
            }

            public unsafe TurretPosition TurretPositionOption
            {
                // Same host-backed pattern as MountingPositionOrientationOption, under the key
                // TurretPositionOption.
                get { return global::NativeHost.Native.Of(RawNativeModel).Get<TurretPosition>("TurretPositionOption"); }
                set { global::NativeHost.Native.Of(RawNativeModel)["TurretPositionOption"] = value; }
            }

            public unsafe DefaultActiveSpindle DefaultActiveSpindleOption
            {
                // Asks the host for a DefaultActiveSpindle under this key; the setter passes the
                // enum value as it is.
                get { return global::NativeHost.Native.Of(RawNativeModel).Get<DefaultActiveSpindle>("DefaultActiveSpindleOption"); }
                set { global::NativeHost.Native.Of(RawNativeModel)["DefaultActiveSpindleOption"] = value; }
            }

            public unsafe SpindleRotation SpindleRotationOption
            {
                // The getter asks the host for a SpindleRotation under this key.
                get { return global::NativeHost.Native.Of(RawNativeModel).Get<SpindleRotation>("SpindleRotationOption"); }
                set { global::NativeHost.Native.Of(RawNativeModel)["SpindleRotationOption"] = value; }
            }

            /// <summary>
            /// The machine orientation tab of the insert modal is valid while neither angle is.
            /// </summary>
            public bool IsValid()
            {
                // Short-circuit OR: if MountingAngle is invalid, AxialRotationAngle is not read.
                // Both are dereferenced, so call this before disposal sets them to null.
                return !(MountingAngle.IsInvalid || AxialRotationAngle.IsInvalid);
            }

        #endregion

        #region Command Handlers

            private void OnEnumMountingPositionOrientationOptionCommand(string value)
            {
                // Enum.Parse is called without the ignoreCase flag. "Horizontal" sets Horizontal
                // and "horizontal" throws ArgumentException. A numeric string such as "1" also
                // gives Horizontal, since that member is 1, and null throws ArgumentNullException.
                // The setter then writes the result to the host.
                MountingPositionOrientationOption = (MountingPositionOrientation)global::System.Enum.Parse(typeof(MountingPositionOrientation), value);
                // Keeps this object reachable until the host write has returned.
                global::System.GC.KeepAlive(this);
            }

            private void OnEnumTurretPositionOptionCommand(string value)
            {
                // Parses like the mounting handler: "Bottom" or "1" gives Bottom, and an unknown
                // name throws before anything is written.
                TurretPositionOption = (TurretPosition)global::System.Enum.Parse(typeof(TurretPosition), value);
                global::System.GC.KeepAlive(this);
            }

            private void OnEnumDefaultActiveSpindleOptionCommand(string value)
            {
                // A string that is neither Left, Right nor a number throws ArgumentException,
                // leaving the host option unchanged.
                DefaultActiveSpindleOption = (DefaultActiveSpindle)global::System.Enum.Parse(typeof(DefaultActiveSpindle), value);
                global::System.GC.KeepAlive(this);
            }

            private void OnEnumSpindleRotationOptionCommand(string value)
            {
                // Counterclockwise is 0 and Clockwise is 1, so "0" and "Counterclockwise" set the
                // same option.
                SpindleRotationOption = (SpindleRotation)global::System.Enum.Parse(typeof(SpindleRotation), value);
                global::System.GC.KeepAlive(this);
            }

        #endregion

        #region FieldTypes

        /// <summary>
        /// No values are assigned, so Left is 0 and Right is 1; numeric command parameters map by
        /// these numbers.
        /// </summary>
        public enum DefaultActiveSpindle
        {
            Left,
            Right
        }

        /// <summary>
        /// Vertical is 0 and Horizontal is 1.
        /// </summary>
        public enum MountingPositionOrientation
        {
            Vertical,
            Horizontal
        }

        public enum SpindleRotation
        {
            Counterclockwise,
            Clockwise
        }

        /// <summary>
        /// Top is 0 and Bottom is 1.
        /// </summary>
        public enum TurretPosition
        {
            Top,
            Bottom
        }

        #endregion
    }
}
