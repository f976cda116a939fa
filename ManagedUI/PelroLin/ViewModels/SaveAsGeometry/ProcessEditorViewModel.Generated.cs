using ManagedUI.Data;
using PelroLin.Implementations;
using ManagedUI.Interop;
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Xml.Serialization;
using ManagedUI.Data.Interop;
using ViewModelBase = ManagedUI.Data.ViewModelBase;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using PelroLin.Implementations.SaveAsGeometry;

namespace PelroLin.ViewModels.SaveAsGeometry
{
    /// <summary>
    /// Represents the ProcessEditorViewModel.
    /// </summary>
    public partial class ProcessEditorViewModel : InteropViewModelBase
    {
        #region Constructors/Destruct、Finalize

        #region ProcessEditorViewModel
        /// <summary>
        /// プロセスエディター.
        /// </summary>
        /// <remarks>
        /// プロセスエディター.
        /// </remarks>
        public ProcessEditorViewModel() : this(new ProcessEditorModel())
        {
        }
        #endregion

        #region ProcessEditorViewModel
        /// <summary>
        /// プロセスエディター.
        /// </summary>
        /// <param name="model">プロセスエディターモデル</param>
        /// <remarks>
        /// プロセスエディター.
        /// </remarks>
        public ProcessEditorViewModel(ProcessEditorModel model) : this(model, false)
        {
        }
        #endregion

        #region ProcessEditorViewModel
        /// <summary>
        /// プロセスエディター.
        /// </summary>
        /// <param name="model">プロセスエディターモデル</param>
        /// <param name="isLightVersion">Indicates whether a "light" view model should be constructed.</param>
        /// <remarks>
        /// プロセスエディター.
        /// </remarks>
        public unsafe ProcessEditorViewModel(ProcessEditorModel model, bool isLightVersion) : base(model, isLightVersion)
        {
            #region Initialize - <Do not remove this line/>

            #region InitializeAllPropertyValues
            // Property values must be loaded before the change notifications below so that
            // bindings read initialized values.
            InitializeAllPropertyValues(isList: true);
            #endregion

            #region RaisePropertyChangedEvents
            RaisePropertyChanged(ProcessEnablePropertyName);
            RaisePropertyChanged(ProcessToolNumberPropertyName);
            RaisePropertyChanged(ProcessDescriptionPropertyName);
            RaisePropertyChanged(GeometryOptionPropertyName);
            RaisePropertyChanged(ContainmentLabelPropertyName);
            RaisePropertyChanged(UseMachineNumberPropertyName);
            RaisePropertyChanged(MachineNumberPropertyName);
            // Child view-model properties are raised through the private path because their fields
            // are still null at this point. They are raised again after assignment further down.
            RaisePropertyChangedPrivate(LevelPropertyName);
            RaisePropertyChangedPrivate(DeletePreExistingGeometryPropertyName);
            RaisePropertyChangedPrivate(MakeLevelMainLevelPropertyName);
            RaisePropertyChangedPrivate(IncrementLevelsPropertyName);
            RaisePropertyChangedPrivate(LevelIncrementPropertyName);
            #endregion
            #endregion

            #region Register bound commands
            #region EnumGeometryOptionCommand
            // The can-execute delegate always returns true; a bad argument surfaces only as an
            // exception from Enum.Parse in the handler.
            m_EnumGeometryOptionCommand = new ManagedUI.Controls.Commands.DelegateCommand<System.String>(delegate ( System.String arg ){ OnEnumGeometryOptionCommand(arg); }, delegate { return true; });
            // RegisterPropertyDestroyer ignores a destroyer that is already registered, so
            // repeated registration does not cause a double dispose.
            RegisterPropertyDestroyer(DestroyEnumGeometryOptionCommandProperty);
            #endregion
            #region SelectLevelCommand
            // The can-execute result is read on each query from CanExecuteSelectLevelCommand, so
            // it follows the current state instead of a value captured here.
            m_SelectLevelCommand = new ManagedUI.Controls.Commands.DelegateCommand(delegate { OnSelectLevelCommand(); }, delegate { return CanExecuteSelectLevelCommand; });
            RegisterPropertyDestroyer(DestroySelectLevelCommandProperty);
            #endregion
            #region SelectFileBrowseCommand
            m_SelectFileBrowseCommand = new ManagedUI.Controls.Commands.DelegateCommand(delegate { OnSelectFileBrowseCommand(); }, delegate { return CanExecuteSelectFileBrowseCommand; });
            RegisterPropertyDestroyer(DestroySelectFileBrowseCommandProperty);
            #endregion
            #endregion
            #region Linking this view-model to its native counterpart

            #region Assert proxy is valid
            // The base constructor must have created the model proxy; linking below dereferences
            // it.
            Debug.Assert(m_pModelProxy != null, "m_pModelProxy != null");
            #endregion

            #region Link the processeditor proxy
            // Linking must happen after the commands exist, because native change callbacks may
            // reach this view model straight away.
            processeditor_modelfactory._LinkModel(m_pModelProxy, this);
            #endregion
            #endregion

            #region CreateViewModelForModel
            // The cast chain assumes the model's Level is an EditableIntModel whose Requestor is
            // an EditableIntViewModel. A model of any other type throws InvalidCastException
            // during construction.
            m_Level = (EditableIntViewModel)((ViewModelBase)unchecked((ViewModel)((EditableIntModel)model.Level).Requestor));
            // This is raised again now that the field is set, so bindings made during construction
            // pick up the child view model.
            RaisePropertyChangedPrivate(LevelPropertyName);
            RegisterPropertyDestroyer(DestroyLevelProperty);
            #endregion

            #region CreateViewModelForModel
            m_DeletePreExistingGeometry = (EditableBoolViewModel)((ViewModelBase)unchecked((ViewModel)((EditableBoolModel)model.DeletePreExistingGeometry).Requestor));
            RaisePropertyChangedPrivate(DeletePreExistingGeometryPropertyName);
            RegisterPropertyDestroyer(DestroyDeletePreExistingGeometryProperty);
            #endregion

            #region CreateViewModelForModel
            m_MakeLevelMainLevel = (EditableBoolViewModel)((ViewModelBase)unchecked((ViewModel)((EditableBoolModel)model.MakeLevelMainLevel).Requestor));
            RaisePropertyChangedPrivate(MakeLevelMainLevelPropertyName);
            RegisterPropertyDestroyer(DestroyMakeLevelMainLevelProperty);
            #endregion

            #region CreateViewModelForModel
            m_IncrementLevels = (EditableBoolViewModel)((ViewModelBase)unchecked((ViewModel)((EditableBoolModel)model.IncrementLevels).Requestor));
            RaisePropertyChangedPrivate(IncrementLevelsPropertyName);
            RegisterPropertyDestroyer(DestroyIncrementLevelsProperty);
            #endregion

            #region CreateViewModelForModel
            m_LevelIncrement = (EditableIntViewModel)((ViewModelBase)unchecked((ViewModel)((EditableIntModel)model.LevelIncrement).Requestor));
            RaisePropertyChangedPrivate(LevelIncrementPropertyName);
            RegisterPropertyDestroyer(DestroyLevelIncrementProperty);
            #endregion
        }
        #endregion

        #region ProcessEditorViewModel

        /// <summary>
        /// プロセスエディター.
        /// </summary>
        /// <param name="nodeId">ID of the node.</param>
        /// <param name="denominator">Denominator.</param>
        /// <param name="processEnable">True if process will be processed.</param>
        /// <param name="processToolNumber">Tool number for the process.</param>
        /// <param name="processDescription">Description text for the process.</param>
        /// <param name="geometryOption">Indicates which geometry to save as: Solids, Boundaries or Both.</param>
        /// <param name="containmentLabel">Containment label of the geometry. Either Profile or Boundaries.</param>
        /// <param name="useMachineNumber">Indicates whether to apply machine number to the geometry.</param>
        /// <param name="machineNumber">The machine number to apply to the geometry. (NOTE: This geometry attribute cannot be written to OSO part files. Newer ESF parts files can support this geometry attribute.)</param>
        /// <param name="level">Level number of the profile.</param>
        /// <param name="deletePreExistingGeometry">Indicates whether to delete pre-existing saved geometry.</param>
        /// <param name="makeLevelMainLevel">Indicates whether to make the main level set to the specified level.</param>
        /// <param name="incrementLevels">Indicates whether to increment level numbers with each boundary or solid.</param>
        /// <param name="levelIncrement">The number to increment the level number.</param>
        /// <remarks>
        /// プロセスエディター.
        /// </remarks>
        public ProcessEditorViewModel(System.Int32 nodeId, System.Int32 denominator, System.Boolean processEnable, System.Int32 processToolNumber, System.String processDescription, Geometry geometryOption, ContainmentLabel containmentLabel, System.Boolean useMachineNumber, System.Int32 machineNumber, System.Int32 level, System.Boolean deletePreExistingGeometry, System.Boolean makeLevelMainLevel, System.Boolean incrementLevels, System.Int32 levelIncrement) : this(new ProcessEditorModel(nodeId, denominator, processEnable, processToolNumber, processDescription, geometryOption, containmentLabel, useMachineNumber, machineNumber, level, deletePreExistingGeometry, makeLevelMainLevel, incrementLevels, levelIncrement))
        {
        }
        #endregion
        #endregion
    }
}
