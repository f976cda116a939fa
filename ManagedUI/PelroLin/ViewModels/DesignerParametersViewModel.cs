/*
 * Exposes the host's designer parameters to data binding as one command, seventeen editable value
 * view models and the item lists for three combo boxes. The constructor takes a single host handle
 * from the native pointer, binds each value view model to the host child of the same name and
 * registers a destroyer for each with the base class. Each destroyer clears its field, raises
 * PropertyChanged so bindings drop the old object, then disposes it. IsValid combines the
 * IsInvalid flags of all seventeen value view models for the parameters tab.
 */
#pragma warning disable 0436, 0108, 0162, 0219, 0628, 1570, 1587, 1591, 1711

namespace PelroLin.ViewModels
{
    /// <summary>
    /// Provides the user interface for managing designer parameters.
    ///</summary>
    public  class DesignerParametersViewModel
        : global::ManagedUI.Interop.DesignerParametersModelBase
    {
        #region Construction/Destruction

            /// <summary>
            /// Creates the command and the value view models over the host's designer parameters;
            /// each is released by its destroyer.
            /// </summary>
            public unsafe DesignerParametersViewModel(global::IDesignerParameters* model)
                : base(model)
            {
                // One handle serves every child lookup and the command below. host.Child is given
                // the same string as the property name, so a rename must change both.
                global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
                // The lambda captures host, so the command invokes the host operation by name for
                // as long as the command object lives, until its destroyer drops it.
                m_ComputeFromMaterialCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ComputeFromMaterial"));
                // Each destroyer is registered right after its field is set, so the chain order
                // follows construction order and release runs in that same order.
                RegisterPropertyDestroyer(DestroyComputeFromMaterialCommandProperty);
                m_FeedRate = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("FeedRate"));
                // Registering the method group creates a delegate bound to this instance, so the
                // destroyer clears this object's field.
                RegisterPropertyDestroyer(DestroyFeedRateProperty);
                m_PlungeRate = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("PlungeRate"));
                RegisterPropertyDestroyer(DestroyPlungeRateProperty);
                m_PercentMaterialFeed = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("PercentMaterialFeed"));
                RegisterPropertyDestroyer(DestroyPercentMaterialFeedProperty);
                // SpindleSpeed, like SpringCuts, uses the int view model; the other fifteen values
                // use the double one.
                m_SpindleSpeed = new global::ManagedUI.Interop.EditableIntViewModel(host.Child("SpindleSpeed"));
                RegisterPropertyDestroyer(DestroySpindleSpeedProperty);
                m_PercentMaterialCS = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("PercentMaterialCS"));
                RegisterPropertyDestroyer(DestroyPercentMaterialCSProperty);
                m_RoughingDepthOfCut = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("RoughingDepthOfCut"));
                RegisterPropertyDestroyer(DestroyRoughingDepthOfCutProperty);
                m_FinishingDepthOfCut = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("FinishingDepthOfCut"));
                RegisterPropertyDestroyer(DestroyFinishingDepthOfCutProperty);
                m_RoughingOverlapAmount = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("RoughingOverlapAmount"));
                RegisterPropertyDestroyer(DestroyRoughingOverlapAmountProperty);
                m_FacingRetractionAmount = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("FacingRetractionAmount"));
                RegisterPropertyDestroyer(DestroyFacingRetractionAmountProperty);
                m_FacingOvercutAmount = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("FacingOvercutAmount"));
                RegisterPropertyDestroyer(DestroyFacingOvercutAmountProperty);
                m_FirstDepthOfCut = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("FirstDepthOfCut"));
                RegisterPropertyDestroyer(DestroyFirstDepthOfCutProperty);
                m_LastDepthOfCut = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("LastDepthOfCut"));
                RegisterPropertyDestroyer(DestroyLastDepthOfCutProperty);
                m_FinishAllowance = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("FinishAllowance"));
                RegisterPropertyDestroyer(DestroyFinishAllowanceProperty);
                m_Pulloff = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("Pulloff"));
                RegisterPropertyDestroyer(DestroyPulloffProperty);
                m_SpringCuts = new global::ManagedUI.Interop.EditableIntViewModel(host.Child("SpringCuts"));
                RegisterPropertyDestroyer(DestroySpringCutsProperty);
                m_StockClearance = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("StockClearance"));
                RegisterPropertyDestroyer(DestroyStockClearanceProperty);
                m_BackoffPercent = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("BackoffPercent"));
                RegisterPropertyDestroyer(DestroyBackoffPercentProperty);
                // Enum.GetValues returns a new array sorted by underlying value, which here is
                // declaration order, so InsertMaterials lists six items from Carbide to Unknown.
                // The cast works because the array's element type is the enum.
                InsertMaterials = (InsertMaterial[])global::System.Enum.GetValues(typeof(InsertMaterial));
                // Assigning through the private setter raises PropertyChanged, though handlers
                // added after construction will not have seen it.
                SpindleSpeedUnit = (SpindleSpeedUnits[])global::System.Enum.GetValues(typeof(SpindleSpeedUnits));
                // The three lists are set last, after every value view model and destroyer is in
                // place.
                FeedRateUnits = (FeedRateUnit[])global::System.Enum.GetValues(typeof(FeedRateUnit));
            }

            /// <summary>
            /// Private to this class; it guards the managed part of Dispose so that the body runs
            /// once, while base.Dispose is still called on every call.
            /// </summary>
            private bool m_IsDisposed;

            /// <summary>
            /// Releases references to any native resources.
            /// </summary>
            [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                // Both branches end in base.Dispose with the same flag; the finally makes sure the
                // base class still runs its release if the step here throws.
                if (disposing)
                {
                    try
                    {
                        // dispose managed resources
                        if (!m_IsDisposed)
                        {
                            // Only the flag is set; the view models are released by their
                            // registered destroyers, not here.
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
                    // Nothing of its own to release on this path; the finally just forwards the
                    // false flag.
                    try
                    {
						// no unmanaged resources to dispose.
                    }
                    finally
                    {
                        base.Dispose(disposing);
                    }
                }

            }

        #endregion

        #region Commands

            /// <summary>
            /// Set in the constructor and cleared only by its destroyer. There is no setter, so
            /// bindings see a change only through that destroyer's PropertyChanged.
            /// </summary>
            private global::System.Windows.Input.ICommand m_ComputeFromMaterialCommand;

            ///<summary>
            ///Gets the <see cref="global::System.Windows.Input.ICommand"/> instance to use for changing the 'ComputeFromMaterialCommand' property.
            ///</summary>
            [global::System.ComponentModel.DisplayName("ComputeFromMaterialCommand")]
            public global::System.Windows.Input.ICommand ComputeFromMaterialCommand
            {
                // Returns null once the destroyer has run, so a binding made after that gets no
                // command to execute.
                get { return m_ComputeFromMaterialCommand; }
            }

            /// <summary>
            /// Order matters. Clearing the field before raising PropertyChanged lets a listener
            /// reading the property in its handler get null rather than the command about to be
            /// disposed. Disposal comes last, after bindings have been told of the change.
            /// </summary>
            private void DestroyComputeFromMaterialCommandProperty()
            {
                m_InPropertyDestroyer = true;
                global::System.Windows.Input.ICommand oldValue = m_ComputeFromMaterialCommand;
                m_ComputeFromMaterialCommand = null;
                RaisePropertyChanged("ComputeFromMaterialCommand");

                // The field is typed as ICommand, so the old command is disposed only if it also
                // implements IDisposable.
                global::System.IDisposable disposable = oldValue as global::System.IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                // KeepAlive holds this object reachable until the destroyer has finished.
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// Holds the child view model bound to the host value FeedRate; it is null after its
            /// destroyer ran.
            /// </summary>
            private global::ManagedUI.Interop.EditableDoubleViewModel m_FeedRate;

            private void DestroyFeedRateProperty()
            {
                // Set before the field is cleared, so code reached through the PropertyChanged
                // raised below can see that a destroyer is running.
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_FeedRate;
                m_FeedRate = null;
                // Raised while the field is already null, so a listener reading FeedRate in its
                // handler gets null.
                RaisePropertyChanged("FeedRate");

                // The editable view model is cast straight to IDisposable; the null check leaves a
                // field that is already empty alone.
                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_PlungeRate;

            private void DestroyPlungeRateProperty()
            {
                // Same order as the FeedRate destroyer: flag, clear, notify, dispose.
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_PlungeRate;
                m_PlungeRate = null;
                RaisePropertyChanged("PlungeRate");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_PercentMaterialFeed;

            private void DestroyPercentMaterialFeedProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_PercentMaterialFeed;
                m_PercentMaterialFeed = null;
                RaisePropertyChanged("PercentMaterialFeed");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// Int-valued field, bound to the host child SpindleSpeed.
            /// </summary>
            private global::ManagedUI.Interop.EditableIntViewModel m_SpindleSpeed;

            /// <summary>
            /// Same clear, notify, dispose sequence as the double-valued destroyers, applied to the
            /// int view model.
            /// </summary>
            private void DestroySpindleSpeedProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableIntViewModel oldValue = m_SpindleSpeed;
                m_SpindleSpeed = null;
                RaisePropertyChanged("SpindleSpeed");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_PercentMaterialCS;

            private void DestroyPercentMaterialCSProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_PercentMaterialCS;
                m_PercentMaterialCS = null;
                RaisePropertyChanged("PercentMaterialCS");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// Field, destroyer and getter for each remaining value follow the same pattern; only
            /// the name and, for SpringCuts, the view model type change.
            /// </summary>
            private global::ManagedUI.Interop.EditableDoubleViewModel m_RoughingDepthOfCut;

            private void DestroyRoughingDepthOfCutProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_RoughingDepthOfCut;
                m_RoughingDepthOfCut = null;
                RaisePropertyChanged("RoughingDepthOfCut");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_FinishingDepthOfCut;

            private void DestroyFinishingDepthOfCutProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_FinishingDepthOfCut;
                m_FinishingDepthOfCut = null;
                RaisePropertyChanged("FinishingDepthOfCut");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_RoughingOverlapAmount;

            private void DestroyRoughingOverlapAmountProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_RoughingOverlapAmount;
                m_RoughingOverlapAmount = null;
                RaisePropertyChanged("RoughingOverlapAmount");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_FacingRetractionAmount;

            private void DestroyFacingRetractionAmountProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_FacingRetractionAmount;
                m_FacingRetractionAmount = null;
                RaisePropertyChanged("FacingRetractionAmount");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_FacingOvercutAmount;

            private void DestroyFacingOvercutAmountProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_FacingOvercutAmount;
                m_FacingOvercutAmount = null;
                RaisePropertyChanged("FacingOvercutAmount");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_FirstDepthOfCut;

            private void DestroyFirstDepthOfCutProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_FirstDepthOfCut;
                m_FirstDepthOfCut = null;
                RaisePropertyChanged("FirstDepthOfCut");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_LastDepthOfCut;

            private void DestroyLastDepthOfCutProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_LastDepthOfCut;
                m_LastDepthOfCut = null;
                RaisePropertyChanged("LastDepthOfCut");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_FinishAllowance;

            private void DestroyFinishAllowanceProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_FinishAllowance;
                m_FinishAllowance = null;
                RaisePropertyChanged("FinishAllowance");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableDoubleViewModel m_Pulloff;

            private void DestroyPulloffProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_Pulloff;
                m_Pulloff = null;
                RaisePropertyChanged("Pulloff");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            private global::ManagedUI.Interop.EditableIntViewModel m_SpringCuts;

            /// <summary>
            /// SpringCuts is the second int-valued field; its destroyer follows the same order as
            /// the others.
            /// </summary>
            private void DestroySpringCutsProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableIntViewModel oldValue = m_SpringCuts;
                m_SpringCuts = null;
                RaisePropertyChanged("SpringCuts");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// StockClearance is released second to last, since it was registered second to last.
            /// </summary>
            private global::ManagedUI.Interop.EditableDoubleViewModel m_StockClearance;

            private void DestroyStockClearanceProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_StockClearance;
                m_StockClearance = null;
                RaisePropertyChanged("StockClearance");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

            /// <summary>
            /// BackoffPercent is the last value the constructor fills before the three combo box
            /// lists.
            /// </summary>
            private global::ManagedUI.Interop.EditableDoubleViewModel m_BackoffPercent;

            /// <summary>
            /// Last destroyer registered by the constructor, so it runs last when the chain is
            /// invoked.
            /// </summary>
            private void DestroyBackoffPercentProperty()
            {
                m_InPropertyDestroyer = true;
                global::ManagedUI.Interop.EditableDoubleViewModel oldValue = m_BackoffPercent;
                m_BackoffPercent = null;
                RaisePropertyChanged("BackoffPercent");

                if (oldValue != null)
                    ((global::System.IDisposable)oldValue).Dispose();
                global::System.GC.KeepAlive(this);

            }

        #endregion

        #region Properties

            /// <summary>
            /// Read-only: returns the object the constructor created, or null once
            /// DestroyFeedRateProperty has run.
            /// </summary>
            public global::ManagedUI.Interop.EditableDoubleViewModel FeedRate
            {
                get { return m_FeedRate; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel PlungeRate
            {
                get { return m_PlungeRate; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel PercentMaterialFeed
            {
                get { return m_PercentMaterialFeed; }
            }

            /// <summary>
            /// Returns the int view model bound to SpindleSpeed, or null after release.
            /// </summary>
            public global::ManagedUI.Interop.EditableIntViewModel SpindleSpeed
            {
                get { return m_SpindleSpeed; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel PercentMaterialCS
            {
                get { return m_PercentMaterialCS; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel RoughingDepthOfCut
            {
                get { return m_RoughingDepthOfCut; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel FinishingDepthOfCut
            {
                get { return m_FinishingDepthOfCut; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel RoughingOverlapAmount
            {
                get { return m_RoughingOverlapAmount; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel FacingRetractionAmount
            {
                get { return m_FacingRetractionAmount; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel FacingOvercutAmount
            {
                get { return m_FacingOvercutAmount; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel FirstDepthOfCut
            {
                get { return m_FirstDepthOfCut; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel LastDepthOfCut
            {
                get { return m_LastDepthOfCut; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel FinishAllowance
            {
                get { return m_FinishAllowance; }
            }

            /// <summary>
            /// Returns the Pulloff view model, or null after release.
            /// </summary>
            public global::ManagedUI.Interop.EditableDoubleViewModel Pulloff
            {
                get { return m_Pulloff; }
            }

            public global::ManagedUI.Interop.EditableIntViewModel SpringCuts
            {
                get { return m_SpringCuts; }
            }

            public global::ManagedUI.Interop.EditableDoubleViewModel StockClearance
            {
                get { return m_StockClearance; }
            }

            /// <summary>
            /// Last of the seventeen value getters, all plain field reads.
            /// </summary>
            public global::ManagedUI.Interop.EditableDoubleViewModel BackoffPercent
            {
                get { return m_BackoffPercent; }
            }

            /// <summary>
            /// The parameters tab of the insert modal is valid while none of the values is invalid.
            /// </summary>
            public bool IsValid()
            {
                // The short-circuit OR stops at the first invalid value: if only
                // PlungeRate.IsInvalid is true, the scan ends there and the method returns false.
                // Each property is dereferenced, so it must be called while the view models exist,
                // before the destroyers have set them to null.
                return !(FeedRate.IsInvalid || PlungeRate.IsInvalid || PercentMaterialFeed.IsInvalid ||
                    SpindleSpeed.IsInvalid || PercentMaterialCS.IsInvalid ||
                    RoughingDepthOfCut.IsInvalid || FinishingDepthOfCut.IsInvalid ||
                    RoughingOverlapAmount.IsInvalid || FacingRetractionAmount.IsInvalid ||
                    FacingOvercutAmount.IsInvalid || FirstDepthOfCut.IsInvalid ||
                    LastDepthOfCut.IsInvalid || FinishAllowance.IsInvalid || Pulloff.IsInvalid ||
                    SpringCuts.IsInvalid || StockClearance.IsInvalid || BackoffPercent.IsInvalid);
            }

            ///<summary>
            ///A gets/sets the source for the 'InsertMaterial' combo box item source.
            ///</summary>
            public global::System.Collections.Generic.IEnumerable<InsertMaterial> InsertMaterials
            {
                get { return m_InsertMaterials; }
                private set
                {
                    // Reference check: assigning the same array instance raises nothing, while a
                    // new array with equal contents still raises PropertyChanged.
                    if (!object.ReferenceEquals(m_InsertMaterials, value))
                    {
                        m_InsertMaterials = value;
                        RaisePropertyChanged("InsertMaterials");
                    }
                }
            }
            /// <summary>
            /// Backing field; it is null until the constructor assigns the enum array.
            /// </summary>
            private global::System.Collections.Generic.IEnumerable<InsertMaterial> m_InsertMaterials;

            ///<summary>
            ///A gets/sets the source for the 'SpindleSpeedUnit' combo box item source.
            ///</summary>
            public global::System.Collections.Generic.IEnumerable<SpindleSpeedUnits> SpindleSpeedUnit
            {
                // Holds the two SpindleSpeedUnits values, CuttingSurfaceSpeed then
                // RevolutionsPerMinute.
                get { return m_SpindleSpeedUnit; }
                private set
                {
                    // Same reference-only guard as InsertMaterials, raising under the property
                    // name SpindleSpeedUnit.
                    if (!object.ReferenceEquals(m_SpindleSpeedUnit, value))
                    {
                        m_SpindleSpeedUnit = value;
                        RaisePropertyChanged("SpindleSpeedUnit");
                    }
                }
            }
            /// <summary>
            /// Backing field; it is null until the constructor runs.
            /// </summary>
            private global::System.Collections.Generic.IEnumerable<SpindleSpeedUnits> m_SpindleSpeedUnit;

            ///<summary>
            ///A gets/sets the source for the 'FeedRateUnit' combo box item source.
            ///</summary>
            public global::System.Collections.Generic.IEnumerable<FeedRateUnit> FeedRateUnits
            {
                // Holds the two FeedRateUnit values, UnitsPerRevolution then UnitsPerMinute.
                get { return m_FeedRateUnits; }
                private set
                {
                    if (!object.ReferenceEquals(m_FeedRateUnits, value))
                    {
                        m_FeedRateUnits = value;
                        RaisePropertyChanged("FeedRateUnits");
                    }
                }
            }
            /// <summary>
            /// Backing field; it is null until the constructor runs.
            /// </summary>
            private global::System.Collections.Generic.IEnumerable<FeedRateUnit> m_FeedRateUnits;

        #endregion

        #region FieldTypes

        /// <summary>
        /// No values are assigned, so members number from zero: Carbide is 0 and Unknown is 5. The
        /// combo box source lists them in that order.
        /// </summary>
        public enum InsertMaterial
        {
            Carbide,
            Cermet,
            Ceramic,
            CubicBoronNitride,
            Diamond,
            Unknown
        }

        /// <summary>
        /// CuttingSurfaceSpeed is 0 and RevolutionsPerMinute is 1.
        /// </summary>
        public enum SpindleSpeedUnits
        {
            CuttingSurfaceSpeed,
            RevolutionsPerMinute
        }

        /// <summary>
        /// UnitsPerRevolution is 0 and UnitsPerMinute is 1.
        /// </summary>
        public enum FeedRateUnit
        {
            UnitsPerRevolution,
            UnitsPerMinute
        }


        #endregion
    }
}
