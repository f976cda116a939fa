using ManagedUI.Data;
using PelroLin.Implementations;
using ManagedUI.Interop;
using System.Diagnostics;
using System.Xml.Serialization;
using ManagedUI.Data.Interop;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using PelroLin.Implementations.SaveAsGeometry;

namespace PelroLin.ViewModels
{
    /// <summary>
    /// Represents the ConnectionReferenceViewModel.
    /// </summary>
    public partial class ConnectionReferenceViewModel : ConnectionReferenceModelBase
    {
        #region Constructors/Destructã€Finalize

        #region ConnectionReferenceViewModel
        /// <summary>
        /// Raw pointer that is being held externally.
        /// </summary>
        public ConnectionReferenceViewModel() : this(new ConnectionReferenceModel())
        {
        }
        #endregion

        #region ConnectionReferenceViewModel
        /// <summary>
        /// Raw pointer that is being held externally.
        /// </summary>
        /// <param name="model">ConnectionReferenceモデル</param>
        public ConnectionReferenceViewModel(ConnectionReferenceModel model) : this(model, false)
        {
        }
        #endregion

        #region ConnectionReferenceViewModel
        /// <summary>
        /// Raw pointer that is being held externally.
        /// </summary>
        /// <param name="model">ConnectionReferenceモデル</param>
        /// <param name="isLightVersion">Indicates whether a "light" view model should be constructed.</param>
        public unsafe ConnectionReferenceViewModel(ConnectionReferenceModel model, bool isLightVersion) : base(model)
        {
            #region Initialize - <Do not remove this line/>

            #region InitializeAllPropertyValues
            // Values are loaded before this view model is linked to its native proxy.
            InitializeAllPropertyValues();
            #endregion
            #endregion
            #region Linking this view-model to its native counterpart

            #region Assert proxy is valid
            // Linking below needs the proxy that the base constructor creates.
            Debug.Assert(m_pModelProxy != null, "m_pModelProxy != null");
            #endregion

            #region Link the connectionreference proxy
            // After linking, native changes to the connection reference notify this view model.
            connectionreference_modelfactory._LinkModel(m_pModelProxy, this);
            #endregion
            #endregion
        }
        #endregion
        #endregion
    }
}
