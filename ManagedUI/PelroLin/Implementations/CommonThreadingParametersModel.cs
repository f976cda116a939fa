/*
 * The value constructor chains through the parameterless one, so the child models exist before it
 * writes into them. The five plain values go straight into Native, and the pitches go into each
 * child's Value entry.
 */
using ManagedUI.Data;
using NativeHost;
using PelroLin.ViewModels;

namespace PelroLin.Implementations
{
    /// <summary>
    /// The data model of the common threading parameters: its values are host values of the view
    /// model's names, the pitches are editable values.
    /// </summary>
    public class CommonThreadingParametersModel : Model
    {
        /// <summary>
        /// Starts from a fresh, empty HostModel.
        /// </summary>
        public CommonThreadingParametersModel() : this(new HostModel()) { }

        public CommonThreadingParametersModel(HostModel native) : base(native)
        {
            // Each child is named after its property within the host model passed in.
            MinPitch = new EditableDoubleModel(native.Child("MinPitch"));
            MaxPitch = new EditableDoubleModel(native.Child("MaxPitch"));
        }

        public CommonThreadingParametersModel(double threadHeight, int numberOfRoughs, double rough, CommonThreadingParametersViewModel.ThreadingUnits threadingUnitsBy, double cutInAngleOfApproach, double minPitch, double maxPitch) : this()
        {
            Native["ThreadHeight"] = threadHeight;
            Native["NumberOfRoughs"] = numberOfRoughs;
            Native["Rough"] = rough;
            Native["ThreadingUnitsBy"] = threadingUnitsBy;
            Native["CutInAngleOfApproach"] = cutInAngleOfApproach;
            MinPitch.Native["Value"] = minPitch;
            MaxPitch.Native["Value"] = maxPitch;
        }

        public EditableDoubleModel MinPitch { get; }

        public EditableDoubleModel MaxPitch { get; }
    }
}
