using ManagedUI.Data;
using PelroLin.Implementations;
using ManagedUI.Interop;
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using ManagedUI.Data.Interop;
using ViewModelBase = ManagedUI.Data.ViewModelBase;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using PelroLin.Implementations.SaveAsGeometry;

namespace PelroLin.ViewModels
{
    /// <summary>
    /// Represents the CommonThreadingParametersViewModel.
    /// </summary>
    public partial class CommonThreadingParametersViewModel : CommonThreadingParametersModelBase
    {
        #region Constructors/Destructã€Finalize

        #region CommonThreadingParametersViewModel
        /// <summary>
        /// Parameters common to all threading functions. These parameters define thread height, rough, rough number, and pitch increment.
        /// </summary>
        public CommonThreadingParametersViewModel() : this(new CommonThreadingParametersModel())
        {
        }
        #endregion

        #region CommonThreadingParametersViewModel
        /// <summary>
        /// Parameters common to all threading functions. These parameters define thread height, rough, rough number, and pitch increment.
        /// </summary>
        /// <param name="model">CommonThreadingParametersモデル</param>
        public CommonThreadingParametersViewModel(CommonThreadingParametersModel model) : this(model, false)
        {
        }
        #endregion

        #region CommonThreadingParametersViewModel
        /// <summary>
        /// Parameters common to all threading functions. These parameters define thread height, rough, rough number, and pitch increment.
        /// </summary>
        /// <param name="model">CommonThreadingParametersモデル</param>
        /// <param name="isLightVersion">Indicates whether a "light" view model should be constructed.</param>
        public unsafe CommonThreadingParametersViewModel(CommonThreadingParametersModel model, bool isLightVersion) : base(model)
        {
            #region Initialize - <Do not remove this line/>

            #region InitializeAllPropertyValues
            // Values are loaded before the notifications below.
            InitializeAllPropertyValues();
            #endregion

            #region RaisePropertyChangedEvents
            RaisePropertyChanged(ThreadHeightPropertyName);
            RaisePropertyChanged(NumberOfRoughsPropertyName);
            RaisePropertyChanged(RoughPropertyName);
            RaisePropertyChanged(ThreadingUnitsByPropertyName);
            RaisePropertyChanged(CutInAngleOfApproachPropertyName);
            // The pitch fields are still null here; they are raised again once assigned further
            // down.
            RaisePropertyChangedPrivate(MinPitchPropertyName);
            RaisePropertyChangedPrivate(MaxPitchPropertyName);
            #endregion
            #endregion

            #region Register bound commands
            #region EnumThreadingUnitsByCommand
            // Always executable; invalid unit names fail inside Enum.Parse.
            m_EnumThreadingUnitsByCommand = new ManagedUI.Controls.Commands.DelegateCommand<System.String>(delegate ( System.String arg ){ OnEnumThreadingUnitsByCommand(arg); }, delegate { return true; });
            RegisterPropertyDestroyer(DestroyEnumThreadingUnitsByCommandProperty);
            #endregion
            #endregion
            #region Linking this view-model to its native counterpart

            #region Assert proxy is valid
            // The base constructor must have produced the proxy before linking dereferences it.
            Debug.Assert(m_pModelProxy != null, "m_pModelProxy != null");
            #endregion

            #region Link the commonthreadingparameters proxy
            // Linking follows command creation, so native callbacks find the command in place.
            commonthreadingparameters_modelfactory._LinkModel(m_pModelProxy, this);
            #endregion
            #endregion

            #region CreateViewModelForModel
            // Requires model.MinPitch to be an EditableDoubleModel whose Requestor is an
            // EditableDoubleViewModel; otherwise construction throws InvalidCastException.
            m_MinPitch = (EditableDoubleViewModel)((ViewModelBase)unchecked((ViewModel)((EditableDoubleModel)model.MinPitch).Requestor));
            RaisePropertyChangedPrivate(MinPitchPropertyName);
            RegisterPropertyDestroyer(DestroyMinPitchProperty);
            #endregion

            #region CreateViewModelForModel
            m_MaxPitch = (EditableDoubleViewModel)((ViewModelBase)unchecked((ViewModel)((EditableDoubleModel)model.MaxPitch).Requestor));
            RaisePropertyChangedPrivate(MaxPitchPropertyName);
            RegisterPropertyDestroyer(DestroyMaxPitchProperty);
            #endregion
        }
        #endregion

        #region CommonThreadingParametersViewModel

        /// <summary>
        /// Parameters common to all threading functions. These parameters define thread height, rough, rough number, and pitch increment.
        /// </summary>
        /// <param name="threadHeight">Thread height.</param>
        /// <param name="numberOfRoughs">Rough number.</param>
        /// <param name="rough">Rough.</param>
        /// <param name="threadingUnitsBy">Threading units by which threading will occur.</param>
        /// <param name="cutInAngleOfApproach">Cut in angle of approach of the tool.</param>
        /// <param name="minPitch">Minimum pitch.</param>
        /// <param name="maxPitch">Maximum pitch.</param>
        public CommonThreadingParametersViewModel(System.Double threadHeight, System.Int32 numberOfRoughs, System.Double rough, ThreadingUnits threadingUnitsBy, System.Double cutInAngleOfApproach, System.Double minPitch, System.Double maxPitch) : this(new CommonThreadingParametersModel(threadHeight, numberOfRoughs, rough, threadingUnitsBy, cutInAngleOfApproach, minPitch, maxPitch))
        {
        }
        #endregion
        #endregion
    }
}
