/*
 * Backs the insert designer view by passing edits and commands to a host model reached through a
 * native pointer. The constructor wraps named children of that host in editable value view models,
 * reference collections and parameter view models. It also builds commands that either invoke a
 * named host action or drive the add and edit popups for manufacturers and grades. The option
 * properties read and write the host directly by name. Whenever a change of the type, definition,
 * shape, threading style or grooving style option is raised, the RaisePropertyChanged override
 * re-announces every tooltip image key, the dimensions view selector key, the cut width visibility
 * and the read-only flag derived from those options. Each command, wrapped value and parameter
 * view model has a destroyer that clears its field, announces the null and then disposes the old
 * object, while Dispose unhooks the two relayed PropertyChanged subscriptions before the base
 * class runs.
 */
namespace PelroLin.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Windows;
    using ManagedUI.Controls.Commands;
    using ManagedUI.Interop;
    using NativeHost;
    using PelroLin.Implementations;

    public partial class InsertDesignerManagerViewModel : InteropViewModelBase2
    {
        /// <summary>
        /// Defines the shape of the base of an insert.
        /// </summary>
        public enum Shape
        {
            /// <summary>
            /// A triangle with 60 degree angles
            /// </summary>
            Triangle,

            /// <summary>
            /// A round shaped insert.
            /// </summary>
            Round,

            /// <summary>
            /// A diamond insert with an 80° angle
            /// </summary>
            Diamond80,

            /// <summary>
            /// A diamond insert with a 55° angle
            /// </summary>
            Diamond55,

            /// <summary>
            /// A diamond insert with an 75° angle
            /// </summary>
            Diamond75,

            /// <summary>
            /// A diamond insert with an 86° angle
            /// </summary>
            Diamond86,

            /// <summary>
            /// A diamond insert with an 35° angle
            /// </summary>
            Diamond35,

            /// <summary>
            /// A parallelogram insert with an 85° angle
            /// </summary>
            Parallelogram85,

            /// <summary>
            /// A parallelogram insert with an 82° angle
            /// </summary>
            Parallelogram82,

            /// <summary>
            /// A parallelogram insert with an 55° angle
            /// </summary>
            Parallelogram55,

            /// <summary>
            /// A trigon insert with an 80° angle
            /// </summary>
            Trigon80,

            /// <summary>
            /// A square shaped insert.
            /// </summary>
            Square,

            /// <summary>
            /// A hexagon insert.
            /// </summary>
            Hexagon,

            /// <summary>
            /// A rectangle insert.
            /// </summary>
            Rectangle,

            /// <summary>
            /// An octagon insert.
            /// </summary>
            Octagon,

            /// <summary>
            /// A pentagon insert.
            /// </summary>
            Pentagon
        }

        /// <summary>
        /// Defines the cutting style of an insert. One which holds regardless of whether the insert is mounted on the
        /// left or right position, or a hand-specific one.
        /// </summary>
        public enum CuttingSide
        {
            /// <summary>
            /// A right-hand insert.
            /// </summary>
            RightHanded,

            /// <summary>
            /// A left-hand insert.
            /// </summary>
            LeftHanded,

            /// <summary>
            /// Same Cut On Both Sides.
            /// </summary>
            Symmetric
        }

        /// <summary>
        /// Defines how the dimensions of an insert are specified.
        /// </summary>
        public enum Definition
        {
            /// <summary>
            /// Use the ANSI definition scheme.
            /// </summary>
            Ansi,

            /// <summary>
            /// Use the ISO definition scheme.
            /// </summary>
            Iso,

            /// <summary>
            /// Preset insert definition style and not manually changeable
            /// </summary>
            Parametric,

            /// <summary>
            /// Manually define cutting width.
            /// </summary>
            Custom
        }

        /// <summary>
        /// Defines the threading profile style for an insert.
        /// </summary>
        public enum CrossSection
        {
            /// <summary>
            /// Unified 60 degree with modified root witch a -.1803 reduction
            /// </summary>
            SectionA,

            /// <summary>
            /// Unified 60 degree with modified root witch a -.25 reduction
            /// </summary>
            SectionB,

            /// <summary>
            /// Unified 60 degree with modified root witch a +.28868 reduction
            /// </summary>
            SectionC,

            /// <summary>
            /// Unified 60 degree.
            /// </summary>
            SectionF,

            /// <summary>
            /// Unified 55 degree.
            /// </summary>
            SectionG,

            /// <summary>
            /// Unified 60 degree with modified root with a-.125
            /// </summary>
            SectionH,

            /// <summary>
            /// Unified 55 degree with modified root with a+.1804 reduction
            /// </summary>
            SectionJ,

            /// <summary>
            /// Metric profile with 60 degree flanks
            /// </summary>
            SectionM,

            /// <summary>
            /// Metric profile with 55 degree flanks
            /// </summary>
            SectionN,

            /// <summary>
            /// Unified 55 degree with modified root with a -.25 reduction
            /// </summary>
            SectionQ,

            /// <summary>
            /// Unified 55 degree with modified root witch a -.1803 reduction
            /// </summary>
            SectionR,

            /// <summary>
            /// Acme threading profile for top notching
            /// </summary>
            SectionT,

            /// <summary>
            /// Unified 55 degree with modified root witch a +.1804 reduction
            /// </summary>
            SectionU,

            /// <summary>
            /// Unified 55 degree with modified root witch a -.1804 reduction
            /// </summary>
            SectionW
        }

        /// <summary>
        /// Defines the threading style for an insert.
        /// </summary>
        public enum ThreadingStyle
        {
            /// <summary>
            /// Legacy 60 degree top notch design.
            /// </summary>
            LegacyTopnotchUnified1,

            /// <summary>
            /// 60 degree top notch design.
            /// </summary>
            TopnotchUnified2,

            /// <summary>
            /// Legacy Metric top notch design.
            /// </summary>
            LegacyTopnotchMetric1,

            /// <summary>
            /// Legacy Metric top notch design.
            /// </summary>
            LegacyTopnotchMetric2,

            /// <summary>
            /// Acme top notch design.
            /// </summary>
            TopnotchAcme,

            /// <summary>
            /// Legacy Acme stub top notch design.
            /// </summary>
            LegacyTopnotchAcmeStub,

            /// <summary>
            /// Buttress top notch design.
            /// </summary>
            TopnotchButtress,

            /// <summary>
            /// 60 degree laydown design.
            /// </summary>
            LaydownUnified1,

            /// <summary>
            /// Legacy Metric laydown design.
            /// </summary>
            LegacyLaydownMetric1,

            /// <summary>
            /// Acme laydown design.
            /// </summary>
            LaydownAcme,

            /// <summary>
            /// Legacy Acme stub laydown design.
            /// </summary>
            LegacyLaydownAcmeStub
        }

        /// <summary>
        /// Defines the grooving style for an insert.
        /// </summary>
        public enum GroovingStyle
        {
            /// <summary>
            /// Double-ended with square corners.
            /// </summary>
            DoubleEndSquare,

            /// <summary>
            /// Double-ended with radius corners.
            /// </summary>
            DoubleEndRadius,

            /// <summary>
            /// Double-ended with 40 degree V corners.
            /// </summary>
            DoubleEnd40,

            /// <summary>
            /// Double-ended with 45 degree chamfered corners.
            /// </summary>
            DoubleEnd45,

            /// <summary>
            /// Single-ended with pointing right and square corner.
            /// </summary>
            SingleEndSquare,

            /// <summary>
            /// Single-ended with pointing right and chamfered corner.
            /// </summary>
            SingleEndChamfer,

            /// <summary>
            /// Single-ended with pointing right and round corner.
            /// </summary>
            SingleEndRound,

            /// <summary>
            /// Single-ended with pointing right and radius corner.
            /// </summary>
            SingleEndRadius
        }

        /// <summary>
        /// Defines the different types of inserts.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// A general turning insert.
            /// </summary>
            GeneralTurning,

            /// <summary>
            /// A threading insert.
            /// </summary>
            Threading,

            /// <summary>
            /// A grooving insert.
            /// </summary>
            Grooving
        }

        #region IRaisePropertyChanged Implementation
        private bool m_IsDisposed;
        #endregion

        #region UI

        /// <summary>
        /// The command fields are assigned once in the constructor and set to null only by their
        /// matching destroyers, so each command getter returns null after teardown and a bound
        /// control sees the command disappear.
        /// </summary>
        private ICommand m_EnumTypeOptionCommand;
        private ICommand m_AddManufacturerCommand;
        private ICommand m_CancelAddManufacturerCommand;
        private ICommand m_RestoreDefaultManufacturersCommand;
        private ICommand m_EditManufacturerCommand;
        private ICommand m_DeleteManufacturerCommand;
        private ICommand m_AddGradeCommand;
        private ICommand m_CancelAddGradeCommand;
        private ICommand m_EditGradeCommand;
        private ICommand m_DeleteGradeCommand;
        private ICommand m_EnumCuttingSideOptionCommand;
        private ICommand m_EnumDefinitionOptionCommand;
        private ICommand m_SelectInsertModelBrowseCommand;
        private ICommand m_SelectInsertModelSolidCommand;
        private ICommand m_OptimizeInsertCommand;
        private ICommand m_RepairSmallFacesInsertCommand;
        private ICommand m_SelectCutWidthCommand;
        private ICommand m_SelectCornerRadiusCommand;

        #endregion

        #region Menu Options

        /// <summary>
        /// Both parameter view models are built over host children in the constructor. Any
        /// PropertyChanged they raise is relayed as a change of the whole DesignerParameters or
        /// CommonThreadingParameters property, so bindings on either property refresh on any inner
        /// change.
        /// </summary>
        private DesignerParametersViewModel m_DesignerParameters;
        private CommonThreadingParametersViewModel m_CommonThreadingParameters;

        /// <summary>
        /// Returns null once DestroyDesignerParametersProperty has run; Dispose_Events reads it
        /// through this getter and relies on that null to skip the unsubscribe.
        /// </summary>
        public DesignerParametersViewModel DesignerParameters
        {
            get { return m_DesignerParameters; }
        }

        /// <summary>
        /// Like DesignerParameters, this is null after its destroyer; Dispose_Events checks for
        /// that before removing the relay handler.
        /// </summary>
        public CommonThreadingParametersViewModel CommonThreadingParameters
        {
            get { return m_CommonThreadingParameters; }
        }

        /// <summary>
        /// Each editable value view model is built over the host child whose name matches the
        /// field, and each has its own destroyer registered right after it is created.
        /// </summary>
        private EditableStringViewModel m_InsertName;
        /// <summary>
        /// The rows of this collection are what OnEditManufacturerCommand turns into an index, and
        /// what DeleteManufacturerCommand hands to the host unchanged as the row object.
        /// </summary>
        private CatalogItemReferenceCollection m_ManufacturerReferences;
        private EditableBoolViewModel m_IsMultiDirectional;
        private EditableStringViewModel m_ManufacturerCode;
        /// <summary>
        /// Grade rows work like manufacturer rows: the edit command looks them up by index, and the
        /// delete command passes the row object itself.
        /// </summary>
        private CatalogItemReferenceCollection m_GradeReferences;
        private EditableBoolViewModel m_IsMetric;
        private EditableStringViewModel m_ModelName;
        private EditableDoubleViewModel m_ReliefAngle;
        private EditableDoubleViewModel m_InscribedCircleDiameter;
        private EditableDoubleViewModel m_Length;
        private EditableDoubleViewModel m_Width;
        private EditableDoubleViewModel m_Thickness;
        private EditableDoubleViewModel m_CornerRadius;
        private EditableDoubleViewModel m_NotchPointLocation;
        private EditableDoubleViewModel m_FlatWidth;
        private EditableDoubleViewModel m_LaydownHeight;
        private EditableDoubleViewModel m_ShankWidth;
        private EditableDoubleViewModel m_CutLength;
        private EditableDoubleViewModel m_EndAngle;

        /// <summary>
        /// These are filled once in the constructor from Enum.GetValues, so each lists every member
        /// of its enum in ascending value order, which here is declaration order because no member
        /// has an explicit value.
        /// </summary>
        private IEnumerable<Shape> m_Shapes;
        private IEnumerable<CrossSection> m_CrossSections;
        private IEnumerable<ThreadingStyle> m_ThreadingStyles;
        private IEnumerable<GroovingStyle> m_GroovingStyles;

        /// <summary>
        /// Index of the manufacturer row that the add popup is renaming, or -1 while the popup adds
        /// a new entry. OnEditManufacturerCommand sets it, and OnCancelAddManufacturerCommand
        /// resets it, which also happens after each add.
        /// </summary>
        private int m_EditingManufacturerIndex;
        /// <summary>
        /// The same convention applies to grades: -1 means add, and any other value is the grade
        /// row that the next add renames.
        /// </summary>
        private int m_EditingGradeIndex;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates the commands, the value view models and the parameters over the host's insert
        /// designer manager; each is released by its destroyer. Nothing is being added or edited
        /// yet.
        /// </summary>
        public unsafe InsertDesignerManagerViewModel(IInsertDesignerManager* model)
            : base(model)
        {
            // The commands below capture this host handle in their lambdas, so they keep using it
            // after the constructor returns, up to the point where their destroyers release them.
            HostModel host = Native.Of(model);
            // Starting from the empty string makes both can-add predicates return false until the
            // user types a name, because they reject only string.Empty.
            m_AddManufacturerName = string.Empty;
            m_AddGradeName = string.Empty;
            // -1 puts both popups in add mode, so the first confirm creates an entry instead of
            // renaming row 0.
            m_EditingManufacturerIndex = -1;
            m_EditingGradeIndex = -1;
            // Each member is created and then followed at once by registering its destroyer. The
            // same pairing repeats for every command, value view model, collection and parameter
            // view model below, so each one created here has a matching teardown.
            m_EnumTypeOptionCommand = new DelegateCommand<string>(OnEnumTypeOptionCommand);
            RegisterPropertyDestroyer(DestroyEnumTypeOptionCommandProperty);
            // The add command gets the captured host passed to its handler. Its can-execute
            // predicate looks only at the pending manufacturer name, not at whether a row is being
            // edited.
            m_AddManufacturerCommand = new DelegateCommand(() => OnAddManufacturerCommand(host), CanAddManufacturerCommand);
            RegisterPropertyDestroyer(DestroyAddManufacturerCommandProperty);
            m_CancelAddManufacturerCommand = new DelegateCommand(OnCancelAddManufacturerCommand);
            RegisterPropertyDestroyer(DestroyCancelAddManufacturerCommandProperty);
            // Restore, delete, select, optimize and repair hold no logic in this class. Each one
            // invokes the host action whose string name it passes, so renaming a host action means
            // changing the string here.
            m_RestoreDefaultManufacturersCommand = new DelegateCommand(() => host.Invoke("RestoreDefaultManufacturers"));
            RegisterPropertyDestroyer(DestroyRestoreDefaultManufacturersCommandProperty);
            // Edit takes the clicked row as an object. The handler converts it to an index and
            // opens the popup, and the host is only called later, when the add command confirms
            // the new name.
            m_EditManufacturerCommand = new DelegateCommand<object>(OnEditManufacturerCommand);
            RegisterPropertyDestroyer(DestroyEditManufacturerCommandProperty);
            // Delete, unlike edit, passes the clicked row object to the host as it is, without
            // converting it to an index.
            m_DeleteManufacturerCommand = new DelegateCommand<object>(item => host.Invoke("DeleteManufacturer", item));
            RegisterPropertyDestroyer(DestroyDeleteManufacturerCommandProperty);
            m_AddGradeCommand = new DelegateCommand(() => OnAddGradeCommand(host), CanAddGradeCommand);
            RegisterPropertyDestroyer(DestroyAddGradeCommandProperty);
            m_CancelAddGradeCommand = new DelegateCommand(OnCancelAddGradeCommand);
            RegisterPropertyDestroyer(DestroyCancelAddGradeCommandProperty);
            m_EditGradeCommand = new DelegateCommand<object>(OnEditGradeCommand);
            RegisterPropertyDestroyer(DestroyEditGradeCommandProperty);
            m_DeleteGradeCommand = new DelegateCommand<object>(item => host.Invoke("DeleteGrade", item));
            RegisterPropertyDestroyer(DestroyDeleteGradeCommandProperty);
            m_EnumCuttingSideOptionCommand = new DelegateCommand<string>(OnEnumCuttingSideOptionCommand);
            RegisterPropertyDestroyer(DestroyEnumCuttingSideOptionCommandProperty);
            m_EnumDefinitionOptionCommand = new DelegateCommand<string>(OnEnumDefinitionOptionCommand);
            RegisterPropertyDestroyer(DestroyEnumDefinitionOptionCommandProperty);
            m_SelectInsertModelBrowseCommand = new DelegateCommand(() => host.Invoke("SelectInsertModelBrowse"));
            RegisterPropertyDestroyer(DestroySelectInsertModelBrowseCommandProperty);
            m_SelectInsertModelSolidCommand = new DelegateCommand(() => host.Invoke("SelectInsertModelSolid"));
            RegisterPropertyDestroyer(DestroySelectInsertModelSolidCommandProperty);
            m_OptimizeInsertCommand = new DelegateCommand(() => host.Invoke("OptimizeInsert"));
            RegisterPropertyDestroyer(DestroyOptimizeInsertCommandProperty);
            m_RepairSmallFacesInsertCommand = new DelegateCommand(() => host.Invoke("RepairSmallFacesInsert"));
            RegisterPropertyDestroyer(DestroyRepairSmallFacesInsertCommandProperty);
            m_SelectCutWidthCommand = new DelegateCommand(() => host.Invoke("SelectCutWidth"));
            RegisterPropertyDestroyer(DestroySelectCutWidthCommandProperty);
            m_SelectCornerRadiusCommand = new DelegateCommand(() => host.Invoke("SelectCornerRadius"));
            RegisterPropertyDestroyer(DestroySelectCornerRadiusCommandProperty);
            // From here on, each value view model is constructed over the host child of the same
            // name. Changing a name string breaks the link to that child without any compile-time
            // error.
            m_InsertName = new EditableStringViewModel(host.Child("InsertName"));
            RegisterPropertyDestroyer(DestroyInsertNameProperty);
            m_IsMultiDirectional = new EditableBoolViewModel(host.Child("IsMultiDirectional"));
            RegisterPropertyDestroyer(DestroyIsMultiDirectionalProperty);
            m_ManufacturerCode = new EditableStringViewModel(host.Child("ManufacturerCode"));
            RegisterPropertyDestroyer(DestroyManufacturerCodeProperty);
            m_IsMetric = new EditableBoolViewModel(host.Child("IsMetric"));
            RegisterPropertyDestroyer(DestroyIsMetricProperty);
            m_ModelName = new EditableStringViewModel(host.Child("ModelName"));
            RegisterPropertyDestroyer(DestroyModelNameProperty);
            m_ReliefAngle = new EditableDoubleViewModel(host.Child("ReliefAngle"));
            RegisterPropertyDestroyer(DestroyReliefAngleProperty);
            m_InscribedCircleDiameter = new EditableDoubleViewModel(host.Child("InscribedCircleDiameter"));
            RegisterPropertyDestroyer(DestroyInscribedCircleDiameterProperty);
            m_Length = new EditableDoubleViewModel(host.Child("Length"));
            RegisterPropertyDestroyer(DestroyLengthProperty);
            m_Width = new EditableDoubleViewModel(host.Child("Width"));
            RegisterPropertyDestroyer(DestroyWidthProperty);
            m_Thickness = new EditableDoubleViewModel(host.Child("Thickness"));
            RegisterPropertyDestroyer(DestroyThicknessProperty);
            m_CornerRadius = new EditableDoubleViewModel(host.Child("CornerRadius"));
            RegisterPropertyDestroyer(DestroyCornerRadiusProperty);
            m_NotchPointLocation = new EditableDoubleViewModel(host.Child("NotchPointLocation"));
            RegisterPropertyDestroyer(DestroyNotchPointLocationProperty);
            m_FlatWidth = new EditableDoubleViewModel(host.Child("FlatWidth"));
            RegisterPropertyDestroyer(DestroyFlatWidthProperty);
            m_LaydownHeight = new EditableDoubleViewModel(host.Child("LaydownHeight"));
            RegisterPropertyDestroyer(DestroyLaydownHeightProperty);
            m_ShankWidth = new EditableDoubleViewModel(host.Child("ShankWidth"));
            RegisterPropertyDestroyer(DestroyShankWidthProperty);
            m_CutLength = new EditableDoubleViewModel(host.Child("CutLength"));
            RegisterPropertyDestroyer(DestroyCutLengthProperty);
            m_EndAngle = new EditableDoubleViewModel(host.Child("EndAngle"));
            RegisterPropertyDestroyer(DestroyEndAngleProperty);
            // Native.Wrap gives an ICatalogItemReferenceCollection pointer for the child. It is
            // cast to the pointer type that the collection constructor takes, and grades below use
            // the same construction.
            m_ManufacturerReferences = new CatalogItemReferenceCollection((NativeStub51*)Native.Wrap<ICatalogItemReferenceCollection>(host.Child("ManufacturerReferences")));
            RegisterPropertyDestroyer(DestroyManufacturerReferencesProperty);
            m_GradeReferences = new CatalogItemReferenceCollection((NativeStub51*)Native.Wrap<ICatalogItemReferenceCollection>(host.Child("GradeReferences")));
            RegisterPropertyDestroyer(DestroyGradeReferencesProperty);
            // The designer parameters are built on a wrapped IDesignerParameters pointer, while
            // the common threading parameters below go through a CommonThreadingParametersModel
            // over their host child.
            m_DesignerParameters = new DesignerParametersViewModel(Native.Wrap<IDesignerParameters>(host.Child("DesignerParameters")));
            RegisterPropertyDestroyer(DestroyDesignerParametersProperty);
            // The handler is kept in a field so that Dispose_Events removes exactly the delegate
            // added here and can then drop its reference.
            m_DesignerParametersPropertyChangedHandler = OnDesignerParametersPropertyChanged;
            m_DesignerParameters.PropertyChanged += m_DesignerParametersPropertyChangedHandler;
            m_CommonThreadingParameters = new CommonThreadingParametersViewModel(new CommonThreadingParametersModel(host.Child("CommonThreadingParameters")));
            RegisterPropertyDestroyer(DestroyCommonThreadingParametersProperty);
            m_CommonThreadingParametersPropertyChangedHandler = OnCommonThreadingParametersPropertyChanged;
            m_CommonThreadingParameters.PropertyChanged += m_CommonThreadingParametersPropertyChangedHandler;
            // Enum.GetValues returns an array of the enum's own type, so the cast holds. Each
            // setter raises its name because the field starts null; none of these names is in the
            // option list of the RaisePropertyChanged override.
            Shapes = (Shape[])Enum.GetValues(typeof(Shape));
            CrossSections = (CrossSection[])Enum.GetValues(typeof(CrossSection));
            ThreadingStyles = (ThreadingStyle[])Enum.GetValues(typeof(ThreadingStyle));
            GroovingStyles = (GroovingStyle[])Enum.GetValues(typeof(GroovingStyle));
            // Seeds the read-only flag from the current definition, because otherwise the override
            // updates it only when an option change is raised, and none has been raised yet.
            // Example: a host holding Parametric starts the view read-only.
            IsInsertParametersReadOnly = DefinitionOption == Definition.Parametric;
        }

        #endregion

        #region Destructors
        #endregion

        #region Private/Protected Methods
        /// <summary>
        /// Unhooks both relays. Each object is read through its property, which is null if the
        /// matching destroyer already ran; in that case the removal and the clearing of the handler
        /// field are skipped.
        /// </summary>
        void Dispose_Events()
        {
            var dp = DesignerParameters;
            if (dp is not null)
            {
                // The removal has to come before the handler field is cleared, because removing a
                // null delegate would leave the subscription in place and the parameters object
                // would keep calling back into this view model.
                dp.PropertyChanged -= m_DesignerParametersPropertyChangedHandler;
                m_DesignerParametersPropertyChangedHandler = null;
            }
            var ctp = CommonThreadingParameters;
            if (ctp is not null)
            {
                ctp.PropertyChanged -= m_CommonThreadingParametersPropertyChangedHandler;
                m_CommonThreadingParametersPropertyChangedHandler = null;
            }
        }
        #endregion

        #region Public Methods
        void Dispose_Resources()
        {
        }
        #endregion

        #region PropertyChanged Handling

        /// <summary>
        /// The base notification goes out first. If the raised name is one of the five options,
        /// every key and flag computed from options is raised too. The nested calls re-enter this
        /// override, but their names are not in the list, so the cascade stops after one level.
        /// Example: when a ShapeOption change is raised, fifteen derived names follow, and
        /// IsInsertParametersReadOnly follows only if its value actually flips.
        /// </summary>
        public override void RaisePropertyChanged(string propertyName)
        {
            base.RaisePropertyChanged(propertyName);

            // The list is rebuilt on each call. CuttingSideOption is not in it, so a change of
            // cutting side re-raises none of the keys, and none of the key getters read that
            // option.
            var propertyList = new List<string>();
            propertyList.Add(nameof(TypeOption));
            propertyList.Add(nameof(DefinitionOption));
            propertyList.Add(nameof(ShapeOption));
            propertyList.Add(nameof(ThreadingStyleOption));
            propertyList.Add(nameof(GroovingStyleOption));
            if (propertyList.Contains(propertyName))
            {
                // These names are plain strings. Renaming one of the derived properties needs the
                // matching string changed here, or the view keeps showing the old value after an
                // option change.
                RaisePropertyChanged("ThicknessToolTipImageKey");
                RaisePropertyChanged("CornerRadiusToolTipImageKey");
                RaisePropertyChanged("CuttingSideRightToolTipImageKey");
                RaisePropertyChanged("CuttingSideLeftToolTipImageKey");
                RaisePropertyChanged("LengthToolTipImageKey");
                RaisePropertyChanged("WidthToolTipImageKey");
                RaisePropertyChanged("TipPositionToolTipImageKey");
                RaisePropertyChanged("FlatWidthToolTipImageKey");
                RaisePropertyChanged("InscribedCircleDiameterToolTipImageKey");
                RaisePropertyChanged("ThreadHeightToolTipImageKey");
                RaisePropertyChanged("BodyWidthToolTipImageKey");
                RaisePropertyChanged("CutWidthToolTipImageKey");
                RaisePropertyChanged("CutDepthToolTipImageKey");
                RaisePropertyChanged("GeneralTurningInsertDimensionsViewSelectorKey");
                RaisePropertyChanged("IsCutWidthDimensionVisible");
                // A parametric definition is preset and not manually changeable.
                IsInsertParametersReadOnly = DefinitionOption == Definition.Parametric;
            }

        }
        #endregion

        #region Commands
        /// <summary>
        /// DisplayName repeats the property name, and the destroyer below raises that same string.
        /// </summary>
        [DisplayName("EnumTypeOptionCommand")]
        public ICommand EnumTypeOptionCommand
        {
            get { return m_EnumTypeOptionCommand; }
        }

        /// <summary>
        /// This is the teardown used by every command destroyer. It sets the destroyer flag, clears
        /// the field, announces the null so bindings let go of the command, and only then disposes
        /// the old instance, and only if it implements IDisposable, which ICommand does not
        /// require.
        /// </summary>
        void DestroyEnumTypeOptionCommandProperty()
        {
            m_InPropertyDestroyer = true;
            // The old command is kept in a local because the field is nulled before the
            // notification, and the object still has to be reached afterwards to dispose it.
            var command = m_EnumTypeOptionCommand;
            m_EnumTypeOptionCommand = null;
            RaisePropertyChanged("EnumTypeOptionCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("AddManufacturerCommand")]
        public ICommand AddManufacturerCommand
        {
            get { return m_AddManufacturerCommand; }
        }

        /// <summary>
        /// The add command's lambda holds the host handle captured in the constructor; this
        /// destroyer drops the field that references it.
        /// </summary>
        void DestroyAddManufacturerCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_AddManufacturerCommand;
            m_AddManufacturerCommand = null;
            RaisePropertyChanged("AddManufacturerCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("CancelAddManufacturerCommand")]
        public ICommand CancelAddManufacturerCommand
        {
            get { return m_CancelAddManufacturerCommand; }
        }

        void DestroyCancelAddManufacturerCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_CancelAddManufacturerCommand;
            m_CancelAddManufacturerCommand = null;
            RaisePropertyChanged("CancelAddManufacturerCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("RestoreDefaultManufacturersCommand")]
        public ICommand RestoreDefaultManufacturersCommand
        {
            get { return m_RestoreDefaultManufacturersCommand; }
        }

        /// <summary>
        /// The restore, delete, select, optimize and repair commands are lambdas over the same host
        /// handle, and each is released through its own destroyer that follows this pattern.
        /// </summary>
        void DestroyRestoreDefaultManufacturersCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_RestoreDefaultManufacturersCommand;
            m_RestoreDefaultManufacturersCommand = null;
            RaisePropertyChanged("RestoreDefaultManufacturersCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("EditManufacturerCommand")]
        public ICommand EditManufacturerCommand
        {
            get { return m_EditManufacturerCommand; }
        }

        void DestroyEditManufacturerCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_EditManufacturerCommand;
            m_EditManufacturerCommand = null;
            RaisePropertyChanged("EditManufacturerCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("DeleteManufacturerCommand")]
        public ICommand DeleteManufacturerCommand
        {
            get { return m_DeleteManufacturerCommand; }
        }

        void DestroyDeleteManufacturerCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_DeleteManufacturerCommand;
            m_DeleteManufacturerCommand = null;
            RaisePropertyChanged("DeleteManufacturerCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("AddGradeCommand")]
        public ICommand AddGradeCommand
        {
            get { return m_AddGradeCommand; }
        }

        void DestroyAddGradeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_AddGradeCommand;
            m_AddGradeCommand = null;
            RaisePropertyChanged("AddGradeCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("CancelAddGradeCommand")]
        public ICommand CancelAddGradeCommand
        {
            get { return m_CancelAddGradeCommand; }
        }

        void DestroyCancelAddGradeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_CancelAddGradeCommand;
            m_CancelAddGradeCommand = null;
            RaisePropertyChanged("CancelAddGradeCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("EditGradeCommand")]
        public ICommand EditGradeCommand
        {
            get { return m_EditGradeCommand; }
        }

        void DestroyEditGradeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_EditGradeCommand;
            m_EditGradeCommand = null;
            RaisePropertyChanged("EditGradeCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("DeleteGradeCommand")]
        public ICommand DeleteGradeCommand
        {
            get { return m_DeleteGradeCommand; }
        }

        void DestroyDeleteGradeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_DeleteGradeCommand;
            m_DeleteGradeCommand = null;
            RaisePropertyChanged("DeleteGradeCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("EnumCuttingSideOptionCommand")]
        public ICommand EnumCuttingSideOptionCommand
        {
            get { return m_EnumCuttingSideOptionCommand; }
        }

        void DestroyEnumCuttingSideOptionCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_EnumCuttingSideOptionCommand;
            m_EnumCuttingSideOptionCommand = null;
            RaisePropertyChanged("EnumCuttingSideOptionCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("EnumDefinitionOptionCommand")]
        public ICommand EnumDefinitionOptionCommand
        {
            get { return m_EnumDefinitionOptionCommand; }
        }

        void DestroyEnumDefinitionOptionCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_EnumDefinitionOptionCommand;
            m_EnumDefinitionOptionCommand = null;
            RaisePropertyChanged("EnumDefinitionOptionCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("SelectInsertModelBrowseCommand")]
        public ICommand SelectInsertModelBrowseCommand
        {
            get { return m_SelectInsertModelBrowseCommand; }
        }

        void DestroySelectInsertModelBrowseCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_SelectInsertModelBrowseCommand;
            m_SelectInsertModelBrowseCommand = null;
            RaisePropertyChanged("SelectInsertModelBrowseCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("SelectInsertModelSolidCommand")]
        public ICommand SelectInsertModelSolidCommand
        {
            get { return m_SelectInsertModelSolidCommand; }
        }

        void DestroySelectInsertModelSolidCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_SelectInsertModelSolidCommand;
            m_SelectInsertModelSolidCommand = null;
            RaisePropertyChanged("SelectInsertModelSolidCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("OptimizeInsertCommand")]
        public ICommand OptimizeInsertCommand
        {
            get { return m_OptimizeInsertCommand; }
        }

        void DestroyOptimizeInsertCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_OptimizeInsertCommand;
            m_OptimizeInsertCommand = null;
            RaisePropertyChanged("OptimizeInsertCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("RepairSmallFacesInsertCommand")]
        public ICommand RepairSmallFacesInsertCommand
        {
            get { return m_RepairSmallFacesInsertCommand; }
        }

        void DestroyRepairSmallFacesInsertCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_RepairSmallFacesInsertCommand;
            m_RepairSmallFacesInsertCommand = null;
            RaisePropertyChanged("RepairSmallFacesInsertCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("SelectCutWidthCommand")]
        public ICommand SelectCutWidthCommand
        {
            get { return m_SelectCutWidthCommand; }
        }

        void DestroySelectCutWidthCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_SelectCutWidthCommand;
            m_SelectCutWidthCommand = null;
            RaisePropertyChanged("SelectCutWidthCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        [DisplayName("SelectCornerRadiusCommand")]
        public ICommand SelectCornerRadiusCommand
        {
            get { return m_SelectCornerRadiusCommand; }
        }

        void DestroySelectCornerRadiusCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var command = m_SelectCornerRadiusCommand;
            m_SelectCornerRadiusCommand = null;
            RaisePropertyChanged("SelectCornerRadiusCommand");
            if (command is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Unlike the command destroyers, this casts the old value straight to IDisposable, so the
        /// parameter view model type has to implement it or the cast throws. The relay handler is
        /// not removed here; Dispose_Events does that, and skips it once this has cleared the
        /// field.
        /// </summary>
        void DestroyDesignerParametersProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_DesignerParameters;
            m_DesignerParameters = null;
            RaisePropertyChanged("DesignerParameters");
            if (value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        /// <summary>
        /// This follows the same steps as the designer parameters destroyer. After it runs, the
        /// CommonThreadingParameters getter returns null and Dispose_Events leaves the subscription
        /// alone.
        /// </summary>
        void DestroyCommonThreadingParametersProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_CommonThreadingParameters;
            m_CommonThreadingParameters = null;
            RaisePropertyChanged("CommonThreadingParameters");
            if (value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableStringViewModel InsertName
        {
            get
            {
                return m_InsertName;
            }
        }

        /// <summary>
        /// The value destroyers share one shape. The field is cleared and announced before
        /// disposal, so anything reacting to the notification reads null rather than a disposed
        /// view model.
        /// </summary>
        void DestroyInsertNameProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_InsertName;
            m_InsertName = null;
            RaisePropertyChanged("InsertName");
            // Casting to object makes this a reference comparison, so any == operator defined on
            // the view model type is bypassed.
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        /// <summary>
        /// OnEditManufacturerCommand reads this collection to turn a clicked row into the index it
        /// later sends to the host.
        /// </summary>
        public CatalogItemReferenceCollection ManufacturerReferences
        {
            get
            {
                return m_ManufacturerReferences;
            }
        }

        /// <summary>
        /// The collection is cast straight to IDisposable, so the collection type has to implement
        /// it.
        /// </summary>
        void DestroyManufacturerReferencesProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_ManufacturerReferences;
            m_ManufacturerReferences = null;
            RaisePropertyChanged("ManufacturerReferences");
            if (value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableBoolViewModel IsMultiDirectional
        {
            get
            {
                return m_IsMultiDirectional;
            }
        }

        void DestroyIsMultiDirectionalProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_IsMultiDirectional;
            m_IsMultiDirectional = null;
            RaisePropertyChanged("IsMultiDirectional");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableStringViewModel ManufacturerCode
        {
            get
            {
                return m_ManufacturerCode;
            }
        }

        void DestroyManufacturerCodeProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_ManufacturerCode;
            m_ManufacturerCode = null;
            RaisePropertyChanged("ManufacturerCode");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public CatalogItemReferenceCollection GradeReferences
        {
            get
            {
                return m_GradeReferences;
            }
        }

        void DestroyGradeReferencesProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_GradeReferences;
            m_GradeReferences = null;
            RaisePropertyChanged("GradeReferences");
            if (value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableBoolViewModel IsMetric
        {
            get
            {
                return m_IsMetric;
            }
        }

        void DestroyIsMetricProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_IsMetric;
            m_IsMetric = null;
            RaisePropertyChanged("IsMetric");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableStringViewModel ModelName
        {
            get { return m_ModelName; }
        }

        void DestroyModelNameProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_ModelName;
            m_ModelName = null;
            RaisePropertyChanged("ModelName");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel ReliefAngle
        {
            get { return m_ReliefAngle; }
        }

        void DestroyReliefAngleProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_ReliefAngle;
            m_ReliefAngle = null;
            RaisePropertyChanged("ReliefAngle");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel InscribedCircleDiameter
        {
            get { return m_InscribedCircleDiameter; }
        }

        void DestroyInscribedCircleDiameterProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_InscribedCircleDiameter;
            m_InscribedCircleDiameter = null;
            RaisePropertyChanged("InscribedCircleDiameter");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel Length
        {
            get { return m_Length; }
        }

        void DestroyLengthProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_Length;
            m_Length = null;
            RaisePropertyChanged("Length");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel Width
        {
            get { return m_Width; }
        }

        void DestroyWidthProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_Width;
            m_Width = null;
            RaisePropertyChanged("Width");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel Thickness
        {
            get { return m_Thickness; }
        }

        void DestroyThicknessProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_Thickness;
            m_Thickness = null;
            RaisePropertyChanged("Thickness");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel CornerRadius
        {
            get { return m_CornerRadius; }
        }

        void DestroyCornerRadiusProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_CornerRadius;
            m_CornerRadius = null;
            RaisePropertyChanged("CornerRadius");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel NotchPointLocation
        {
            get { return m_NotchPointLocation; }
        }

        void DestroyNotchPointLocationProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_NotchPointLocation;
            m_NotchPointLocation = null;
            RaisePropertyChanged("NotchPointLocation");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel FlatWidth
        {
            get { return m_FlatWidth; }
        }

        void DestroyFlatWidthProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_FlatWidth;
            m_FlatWidth = null;
            RaisePropertyChanged("FlatWidth");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel LaydownHeight
        {
            get { return m_LaydownHeight; }
        }

        void DestroyLaydownHeightProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_LaydownHeight;
            m_LaydownHeight = null;
            RaisePropertyChanged("LaydownHeight");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel ShankWidth
        {
            get { return m_ShankWidth; }
        }

        void DestroyShankWidthProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_ShankWidth;
            m_ShankWidth = null;
            RaisePropertyChanged("ShankWidth");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel CutLength
        {
            get { return m_CutLength; }
        }

        void DestroyCutLengthProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_CutLength;
            m_CutLength = null;
            RaisePropertyChanged("CutLength");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        public EditableDoubleViewModel EndAngle
        {
            get { return m_EndAngle; }
        }

        void DestroyEndAngleProperty()
        {
            m_InPropertyDestroyer = true;
            var value = m_EndAngle;
            m_EndAngle = null;
            RaisePropertyChanged("EndAngle");
            if ((object)value != null)
            {
                ((IDisposable)value).Dispose();
            }
        }

        /// <summary>
        /// The setter compares references, so assigning a different array with the same members
        /// still raises Shapes. The setter is private, and only the constructor assigns it.
        /// </summary>
        public IEnumerable<Shape> Shapes
        {
            get
            {
                return m_Shapes;
            }
            private set
            {
                if (m_Shapes != value)
                {
                    m_Shapes = value;
                    RaisePropertyChanged("Shapes");
                }
            }
        }

        /// <summary>
        /// The same reference-compare setter is used for the cross sections, threading styles and
        /// grooving styles, each filled once from its enum.
        /// </summary>
        public IEnumerable<CrossSection> CrossSections
        {
            get
            {
                return m_CrossSections;
            }
            private set
            {
                if (m_CrossSections != value)
                {
                    m_CrossSections = value;
                    RaisePropertyChanged("CrossSections");
                }
            }
        }


        public IEnumerable<ThreadingStyle> ThreadingStyles
        {
            get
            {
                return m_ThreadingStyles;
            }
            private set
            {
                if (m_ThreadingStyles != value)
                {
                    m_ThreadingStyles = value;
                    RaisePropertyChanged("ThreadingStyles");
                }
            }
        }


        public IEnumerable<GroovingStyle> GroovingStyles
        {
            get
            {
                return m_GroovingStyles;
            }
            private set
            {
                if (m_GroovingStyles != value)
                {
                    m_GroovingStyles = value;
                    RaisePropertyChanged("GroovingStyles");
                }
            }
        }


        /// <summary>
        /// The options live in the host under their own names; the model observer raises their
        /// changes.
        /// </summary>
        public unsafe Type TypeOption
        {
            // Each read goes to the host by name. Key getters such as ThicknessToolTipImageKey
            // read TypeOption more than once, and each read is a separate host query.
            get { return Native.Of(RawNativeModel).Get<Type>("TypeOption"); }
            set { Native.Of(RawNativeModel)["TypeOption"] = value; }
        }

        public unsafe Shape ShapeOption
        {
            // ShapeOption feeds the general turning keys and the dimensions view selector key, and
            // each read queries the host.
            get { return Native.Of(RawNativeModel).Get<Shape>("ShapeOption"); }
            set { Native.Of(RawNativeModel)["ShapeOption"] = value; }
        }

        public unsafe Definition DefinitionOption
        {
            // DefinitionOption decides the read-only flag and the cut width visibility, and is
            // part of the dimensions view selector key.
            get { return Native.Of(RawNativeModel).Get<Definition>("DefinitionOption"); }
            set { Native.Of(RawNativeModel)["DefinitionOption"] = value; }
        }

        /// <summary>
        /// No derived key reads this option, so its changes cause no cascade in the
        /// RaisePropertyChanged override.
        /// </summary>
        public unsafe CuttingSide CuttingSideOption
        {
            get { return Native.Of(RawNativeModel).Get<CuttingSide>("CuttingSideOption"); }
            set { Native.Of(RawNativeModel)["CuttingSideOption"] = value; }
        }

        public unsafe ThreadingStyle ThreadingStyleOption
        {
            get { return Native.Of(RawNativeModel).Get<ThreadingStyle>("ThreadingStyleOption"); }
            set { Native.Of(RawNativeModel)["ThreadingStyleOption"] = value; }
        }

        public unsafe GroovingStyle GroovingStyleOption
        {
            get { return Native.Of(RawNativeModel).Get<GroovingStyle>("GroovingStyleOption"); }
            set { Native.Of(RawNativeModel)["GroovingStyleOption"] = value; }
        }

        /// <summary>
        /// Joins the definition name and the shape name with no separator. Example: Iso with
        /// Diamond80 gives "IsoDiamond80", and Parametric with Round gives "ParametricRound". An
        /// undefined enum value prints as its number, for instance "Iso" followed by the number.
        /// </summary>
        public string GeneralTurningInsertDimensionsViewSelectorKey
        {
            get
            {
                string shape = ShapeOption.ToString();
                var key = DefinitionOption.ToString() + shape;
                return key;
            }
        }
        #endregion

        private string m_AddManufacturerName;
        /// <summary>
        /// The name typed in the add popup, which is used both for a new entry and as the new name
        /// of an edited row. The can-add predicate checks it, and cancel and confirm reset it.
        /// </summary>
        public string AddManufacturerName
        {
            get
            {
                return m_AddManufacturerName;
            }
            set
            {
                if (m_AddManufacturerName != value)
                {
                    m_AddManufacturerName = value;
                    RaisePropertyChanged("AddManufacturerName");
                }
            }
        }


        private bool m_IsAddManufacturerPopupOpen;
        /// <summary>
        /// The edit command sets this to true and the add command sets it to false. Cancel does not
        /// change it, so a cancel path that should close the popup must set this as well.
        /// </summary>
        public bool IsAddManufacturerPopupOpen
        {
            get
            {
                return m_IsAddManufacturerPopupOpen;
            }
            set
            {
                if (m_IsAddManufacturerPopupOpen != value)
                {
                    m_IsAddManufacturerPopupOpen = value;
                    RaisePropertyChanged("IsAddManufacturerPopupOpen");
                }
            }
        }


        private string m_AddGradeName;
        /// <summary>
        /// The grade popup uses this the same way the manufacturer popup uses AddManufacturerName.
        /// </summary>
        public string AddGradeName
        {
            get
            {
                return m_AddGradeName;
            }
            set
            {
                if (m_AddGradeName != value)
                {
                    m_AddGradeName = value;
                    RaisePropertyChanged("AddGradeName");
                }
            }
        }

        private bool m_IsAddGradePopupOpen;
        public bool IsAddGradePopupOpen
        {
            get
            {
                return m_IsAddGradePopupOpen;
            }
            set
            {
                if (m_IsAddGradePopupOpen != value)
                {
                    m_IsAddGradePopupOpen = value;
                    RaisePropertyChanged("IsAddGradePopupOpen");
                }
            }
        }

        /// <summary>
        /// Example: Grooving with Custom gives true, while Grooving with Iso or GeneralTurning with
        /// Custom gives false. The override re-raises it when either option changes.
        /// </summary>
        public bool IsCutWidthDimensionVisible
        {
            get
            {
                return (TypeOption == Type.Grooving && DefinitionOption == Definition.Custom);
            }
        }

        #region Tooltip Image Keys

        /// <summary>
        /// Builds the key as type name plus a style part plus "_Thickness". Examples:
        /// GeneralTurning with Round gives "GeneralTurning_Round_Thickness", and Threading with
        /// TopnotchAcme gives "Threading_Acme_TopNotch_Thickness".
        /// </summary>
        public string ThicknessToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                string part2;
                switch (TypeOption)
                {
                    case Type.GeneralTurning:
                        var shapeOption = ShapeOption;
                        switch (shapeOption)
                        {
                            // Only Round gets its own image. Rectangle shares the parallelogram
                            // image, and Triangle, Square, Hexagon and every diamond or other
                            // shape fall to "_Diamond".
                            case Shape.Round:
                                part2 = "_Round";
                                break;
                            case Shape.Parallelogram85:
                            case Shape.Parallelogram82:
                            case Shape.Parallelogram55:
                            case Shape.Rectangle:
                                part2 = "_Parallelogram";
                                break;
                            default:
                                part2 = "_Diamond";
                                break;
                        }
                        break;
                    case Type.Threading:
                        part2 = ThreadingToolTipKey();
                        break;
                    case Type.Grooving:
                        part2 = GroovingToolTipKey();
                        break;
                    // This is reached only for a value outside the enum. The key then becomes the
                    // number text followed by "_Thickness".
                    default:
                        part2 = "";
                        break;
                }
                var part3 = "_Thickness";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }

        /// <summary>
        /// This has the same structure as the thickness key, but Round has no case of its own.
        /// Example: GeneralTurning with Round gives "GeneralTurning_Diamond_CornerRadius".
        /// </summary>
        public string CornerRadiusToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                string part2;
                switch (TypeOption)
                {
                    case Type.GeneralTurning:

                        var shapeOption = ShapeOption;
                        switch (shapeOption)
                        {
                            case Shape.Parallelogram85:
                            case Shape.Parallelogram82:
                            case Shape.Parallelogram55:
                            case Shape.Rectangle:
                                part2 = "_Parallelogram";
                                break;
                            default:
                                part2 = "_Diamond";
                                break;
                        }
                        break;
                    case Type.Threading:
                        part2 = ThreadingToolTipKey();
                        break;
                    case Type.Grooving:
                        part2 = GroovingToolTipKey();
                        break;
                    default:
                        part2 = "";
                        break;
                }
                var part3 = "_CornerRadius";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }

        /// <summary>
        /// Appends "_Right" to the shared cutting side key. Examples: GeneralTurning gives
        /// "GeneralTurning_Parallelogram_Right" for any shape, and Grooving with SingleEndRadius
        /// gives "Grooving_SingleEndRadius_Right".
        /// </summary>
        public string CuttingSideRightToolTipImageKey
        {
            get
            {
                var ret = CuttingSideToolTipKey();
                ret = ret + "_Right";
                return ret;
            }
        }

        /// <summary>
        /// Appends "_Left" to the same key. Example: Threading with LaydownUnified1 gives
        /// "Threading_60Degree_LayDown_Left".
        /// </summary>
        public string CuttingSideLeftToolTipImageKey
        {
            get
            {
                var ret = CuttingSideToolTipKey();
                ret = ret + "_Left";
                return ret;
            }
        }

        /// <summary>
        /// General turning gets no middle part, so its key is "GeneralTurning_Length". Threading
        /// and grooving insert their style part, for example "Grooving_DoubleEndRadius_Length".
        /// </summary>
        public string LengthToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                string part2;
                switch (TypeOption)
                {
                    case Type.Threading:
                        part2 = ThreadingToolTipKey();
                        break;
                    case Type.Grooving:
                        part2 = GroovingToolTipKey();
                        break;
                    default:
                        part2 = "";
                        break;
                }
                var part3 = "_Length";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }

        /// <summary>
        /// The middle part always comes from the threading style, whatever the type. Example:
        /// Grooving while the threading style is LaydownAcme gives "Grooving_Acme_Laydown_Width".
        /// </summary>
        public string WidthToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                var part2 = ThreadingToolTipKey();
                var part3 = "_Width";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }

        /// <summary>
        /// This has the same branching as the length key. Example: GeneralTurning gives
        /// "GeneralTurning_TipPosition", and Threading with TopnotchButtress gives
        /// "Threading_Buttress_TopNotch_TipPosition".
        /// </summary>
        public string TipPositionToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                string part2;
                switch (TypeOption)
                {
                    case Type.Threading:
                        part2 = ThreadingToolTipKey();
                        break;
                    case Type.Grooving:
                        part2 = GroovingToolTipKey();
                        break;
                    default:
                        part2 = "";
                        break;
                }
                var part3 = "_TipPosition";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }

        /// <summary>
        /// The middle part always comes from the threading style. Example: Threading with a legacy
        /// style gives "Threading_FlatWidth", because legacy styles map to the empty string.
        /// </summary>
        public string FlatWidthToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                var part2 = ThreadingToolTipKey();
                var part3 = "_FlatWidth";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }

        /// <summary>
        /// Also always takes the threading style part. Example: Threading with TopnotchUnified2
        /// gives "Threading_60Degree_TopNotch_InscribedCircleDiameter".
        /// </summary>
        public string InscribedCircleDiameterToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                var part2 = ThreadingToolTipKey();
                var part3 = "_InscribedCircleDiameter";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }

        /// <summary>
        /// Takes the threading style part the same way. Example: Threading with LaydownAcme gives
        /// "Threading_Acme_Laydown_ThreadHeight".
        /// </summary>
        public string ThreadHeightToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                var part2 = ThreadingToolTipKey();
                var part3 = "_ThreadHeight";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }

        /// <summary>
        /// The middle part always comes from the grooving style, whatever the type. Example:
        /// Grooving with DoubleEnd40 gives "Grooving_DoubleEnd40DegreeV_BodyWidth".
        /// </summary>
        public string BodyWidthToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                var part2 = GroovingToolTipKey();
                var part3 = "_BodyWidth";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }
        /// <summary>
        /// Only four grooving styles have explicit cases. DoubleEndRadius, DoubleEnd40,
        /// SingleEndRound and SingleEndRadius fall to "_DoubleEndSquare". Example: Grooving with
        /// SingleEndRadius gives "Grooving_DoubleEndSquare_CutWidth".
        /// </summary>
        public string CutWidthToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                string part2;
                switch (GroovingStyleOption)
                {
                    case GroovingStyle.DoubleEndSquare:
                        part2 = "_DoubleEndSquare";
                        break;
                    case GroovingStyle.DoubleEnd45:
                        part2 = "_DoubleEnd45DegreeChamfer";
                        break;
                    case GroovingStyle.SingleEndSquare:
                        part2 = "_SingleEndSquare";
                        break;
                    case GroovingStyle.SingleEndChamfer:
                        part2 = "_SingleEndChamfer";
                        break;
                    default:
                        part2 = "_DoubleEndSquare";
                        break;
                }
                var part3 = "_CutWidth";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }
        /// <summary>
        /// Uses the full grooving mapping, so each of the eight styles has its own key. Example:
        /// Grooving with SingleEndRound gives "Grooving_SingleEndRound_CutDepth".
        /// </summary>
        public string CutDepthToolTipImageKey
        {
            get
            {
                var part1 = TypeOption.ToString();
                var part2 = GroovingToolTipKey();
                var part3 = "_CutDepth";
                var ret = part1 + part2 + part3;
                return ret;
            }
        }

        #endregion

        /// <summary>
        /// The command parameter is an enum member name. Enum.Parse matches it case-sensitively,
        /// accepts a numeric string such as "1" for Threading, and throws for null or an unknown
        /// name. The write goes to the host, and the notification comes back through the model
        /// observer.
        /// </summary>
        void OnEnumTypeOptionCommand(string value)
        {
            TypeOption = (Type)Enum.Parse(Type.GeneralTurning.GetType(), value);        
        }

        /// <summary>
        /// Mirrors whether the definition is Parametric. It is written only by the constructor and
        /// by the RaisePropertyChanged override, and both derive it from DefinitionOption.
        /// </summary>
        private bool m_IsInsertParametersReadOnly;
        #region Public Properties
        /// <summary>
        /// The private setter raises only on a real change, so the override can reassign the flag
        /// on every option change without sending extra notifications.
        /// </summary>
        public bool IsInsertParametersReadOnly
        {
            get
            {
                return m_IsInsertParametersReadOnly;
            }
            private set
            {
                if (m_IsInsertParametersReadOnly != value)
                {
                    m_IsInsertParametersReadOnly = value;
                    RaisePropertyChanged("IsInsertParametersReadOnly");
                }
            }
        }


        /// <summary>
        /// Only the exact empty string is rejected. A name made only of spaces counts as present,
        /// and so does null, because null is not equal to string.Empty.
        /// </summary>
        bool CanAddManufacturerCommand()
        {
            return AddManufacturerName != string.Empty;
        }

        /// <summary>
        /// Clears the pending name and returns to add mode, but leaves the popup's open flag as it
        /// is. OnAddManufacturerCommand calls it after each confirm.
        /// </summary>
        void OnCancelAddManufacturerCommand()
        {
            AddManufacturerName = string.Empty;
            m_EditingManufacturerIndex = -1;
        }

        /// <summary>
        /// Grade counterpart of the manufacturer cancel. It clears the name and the edited index,
        /// and leaves IsAddGradePopupOpen unchanged.
        /// </summary>
        void OnCancelAddGradeCommand()
        {
            AddGradeName = string.Empty;
            m_EditingGradeIndex = -1;
        }

        /// <summary>
        /// Like the manufacturer check, this allows null and whitespace names and rejects only the
        /// empty string.
        /// </summary>
        bool CanAddGradeCommand()
        {
            return AddGradeName != string.Empty;
        }

        /// <summary>
        /// The popup's name goes to the host: a new manufacturer while no row is edited, else the
        /// name of the edited row. The popup then closes and editing ends.
        /// </summary>
        void OnAddManufacturerCommand(HostModel host)
        {
            // The edit branch sends a tuple of the row index and the new name. Example: editing
            // row 2 to "Foo" invokes "EditManufacturer" with (2, "Foo"), while index -1 invokes
            // "AddManufacturer" with "Foo".
            if (m_EditingManufacturerIndex == -1)
                host.Invoke("AddManufacturer", AddManufacturerName);
            else
                host.Invoke("EditManufacturer", (m_EditingManufacturerIndex, AddManufacturerName));
            // The popup is closed before the reset. The reset has to come after the host call,
            // because clearing the index first would turn the edit into an add.
            IsAddManufacturerPopupOpen = false;
            OnCancelAddManufacturerCommand();
        }

        /// <summary>
        /// Opens the popup for the row: the next add renames it.
        /// </summary>
        void OnEditManufacturerCommand(object item)
        {
            // The item has to be a CatalogItemReferenceViewModel, or the cast throws. The index
            // returned here is what the next confirm sends to the host as the row to rename.
            m_EditingManufacturerIndex = ManufacturerReferences.IndexOf((CatalogItemReferenceViewModel)item);
            // The popup opens with AddManufacturerName unchanged, so the text box shows whatever
            // was last typed, not the row's current name.
            IsAddManufacturerPopupOpen = true;
        }

        /// <summary>
        /// Same as for manufacturers: a new grade, or the name of the edited row.
        /// </summary>
        void OnAddGradeCommand(HostModel host)
        {
            // Example: with index -1 and the name "P20", this invokes "AddGrade" with "P20". With
            // index 1 it invokes "EditGrade" with (1, "P20"). The index is read before
            // OnCancelAddGradeCommand resets it.
            if (m_EditingGradeIndex == -1)
                host.Invoke("AddGrade", AddGradeName);
            else
                host.Invoke("EditGrade", (m_EditingGradeIndex, AddGradeName));
            IsAddGradePopupOpen = false;
            OnCancelAddGradeCommand();
        }

        /// <summary>
        /// Sets the grade row to rename and opens the grade popup. The cast requires a
        /// CatalogItemReferenceViewModel, and the name box is not prefilled.
        /// </summary>
        void OnEditGradeCommand(object item)
        {
            m_EditingGradeIndex = GradeReferences.IndexOf((CatalogItemReferenceViewModel)item);
            IsAddGradePopupOpen = true;
        }


        /// <summary>
        /// Parses a CuttingSide member name from the command parameter, with the same Enum.Parse
        /// rules as the type option command, and writes the result to the host.
        /// </summary>
        void OnEnumCuttingSideOptionCommand(string value)
        {
            CuttingSideOption = (CuttingSide)Enum.Parse(CuttingSide.RightHanded.GetType(), value);         
        }

        /// <summary>
        /// Parses a Definition name and writes it to the host. When the host raises the change, the
        /// override recomputes the read-only flag, so choosing "Parametric" locks the insert
        /// parameters.
        /// </summary>
        void OnEnumDefinitionOptionCommand(string value)
        {
            DefinitionOption = (Definition)Enum.Parse(Definition.Ansi.GetType(), value);
        }

        private PropertyChangedEventHandler m_DesignerParametersPropertyChangedHandler;

        private PropertyChangedEventHandler m_CommonThreadingParametersPropertyChangedHandler;

        /// <summary>
        /// Relays any change inside the designer parameters, whatever its property name, as a
        /// change of the whole DesignerParameters property. That name is not in the option list, so
        /// no keys are recomputed.
        /// </summary>
        void OnDesignerParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("DesignerParameters");
        }

        /// <summary>
        /// Relays changes inside the common threading parameters the same way, as a change of the
        /// CommonThreadingParameters property only.
        /// </summary>
        void OnCommonThreadingParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("CommonThreadingParameters");
        }

        /// <summary>
        /// Maps five of the eleven threading styles. The six legacy styles get the empty string,
        /// so, for example, LegacyTopnotchMetric1 under Threading gives "Threading_Thickness".
        /// </summary>
        string ThreadingToolTipKey()
        {
            var ret = "";
            switch (ThreadingStyleOption)
            {
                case ThreadingStyle.TopnotchUnified2:
                    ret = "_60Degree_TopNotch";
                    break;
                case ThreadingStyle.TopnotchAcme:
                    ret = "_Acme_TopNotch";
                    break;
                case ThreadingStyle.TopnotchButtress:
                    ret = "_Buttress_TopNotch";
                    break;
                case ThreadingStyle.LaydownUnified1:
                    ret = "_60Degree_LayDown";
                    break;
                case ThreadingStyle.LaydownAcme:
                    ret = "_Acme_Laydown";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Maps all eight grooving styles to their own parts, so the empty string comes only from a
        /// value outside the enum.
        /// </summary>
        string GroovingToolTipKey()
        {
            var ret = "";
            switch (GroovingStyleOption)
            {
                case GroovingStyle.DoubleEndSquare:
                    ret = "_DoubleEndSquare";
                    break;

                case GroovingStyle.DoubleEndRadius:
                    ret = "_DoubleEndRadius";
                    break;

                case GroovingStyle.DoubleEnd40:
                    ret = "_DoubleEnd40DegreeV";
                    break;

                case GroovingStyle.DoubleEnd45:
                    ret = "_DoubleEnd45DegreeChamfer";
                    break;

                case GroovingStyle.SingleEndSquare:
                    ret = "_SingleEndSquare";
                    break;

                case GroovingStyle.SingleEndChamfer:
                    ret = "_SingleEndChamfer";
                    break;

                case GroovingStyle.SingleEndRound:
                    ret = "_SingleEndRound";
                    break;

                case GroovingStyle.SingleEndRadius:
                    ret = "_SingleEndRadius";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Starts from the type name. General turning always gets "_Parallelogram" regardless of
        /// shape, while threading and grooving append their style part. An undefined type keeps
        /// only its number text.
        /// </summary>
        string CuttingSideToolTipKey()
        {
            var ret = TypeOption.ToString();
            switch (TypeOption)
            {
                case Type.GeneralTurning:
                    ret = ret + "_Parallelogram";
                    break;
                case Type.Threading:
                    ret = ret + ThreadingToolTipKey();
                    break;
                case Type.Grooving:
                    ret = ret + GroovingToolTipKey();
                    break;
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Event unhooking runs only for explicit disposal. The finally block makes sure
        /// base.Dispose still runs if unhooking throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
            Dispose_Events();
                }
            }
            finally
            {
                base.Dispose( disposing );
            }
        }
/// <summary>
///  This class is the view model for the insert designer manager view. The class contains all the interactions between 
///  the view and this view model 
/// </summary>


    }
}
