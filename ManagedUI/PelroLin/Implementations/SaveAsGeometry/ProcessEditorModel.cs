/*
 * The value constructor chains to the parameterless one, which builds a fresh HostModel and its
 * five child models, and then fills it. Nine values go under names of the host model itself, and
 * the five editable ones go into each child's Value entry. The enum options are stored as they
 * are, with no conversion.
 */
using ManagedUI.Data;
using NativeHost;
using PelroLin.ViewModels.SaveAsGeometry;

namespace PelroLin.Implementations.SaveAsGeometry
{
    /// <summary>
    /// The data model of one process of the save as geometry dialog: its values are host values of
    /// the view model's names, the level values are editable values.
    /// </summary>
    public class ProcessEditorModel : Model
    {
        public ProcessEditorModel() : this(new HostModel()) { }

        public ProcessEditorModel(HostModel native) : base(native)
        {
            // Each editable value is a child host model named after its property, so its value
            // lives one level down.
            Level = new EditableIntModel(native.Child("Level"));
            DeletePreExistingGeometry = new EditableBoolModel(native.Child("DeletePreExistingGeometry"));
            MakeLevelMainLevel = new EditableBoolModel(native.Child("MakeLevelMainLevel"));
            IncrementLevels = new EditableBoolModel(native.Child("IncrementLevels"));
            LevelIncrement = new EditableIntModel(native.Child("LevelIncrement"));
        }

        public ProcessEditorModel(int nodeId, int denominator, bool processEnable, int processToolNumber, string processDescription, ProcessEditorViewModel.Geometry geometryOption, ProcessEditorViewModel.ContainmentLabel containmentLabel, bool useMachineNumber, int machineNumber, int level, bool deletePreExistingGeometry, bool makeLevelMainLevel, bool incrementLevels, int levelIncrement) : this()
        {
            Native["NodeId"] = nodeId;
            Native["Denominator"] = denominator;
            Native["ProcessEnable"] = processEnable;
            Native["ProcessToolNumber"] = processToolNumber;
            Native["ProcessDescription"] = processDescription;
            Native["GeometryOption"] = geometryOption;
            // Stored under ContainmentLabelOption, not the parameter's name, so readers must use
            // that key.
            Native["ContainmentLabelOption"] = containmentLabel;
            Native["UseMachineNumber"] = useMachineNumber;
            Native["MachineNumber"] = machineNumber;
            // From here the writes go to the children, which the chained constructor has already
            // made.
            Level.Native["Value"] = level;
            DeletePreExistingGeometry.Native["Value"] = deletePreExistingGeometry;
            MakeLevelMainLevel.Native["Value"] = makeLevelMainLevel;
            IncrementLevels.Native["Value"] = incrementLevels;
            LevelIncrement.Native["Value"] = levelIncrement;
        }

        public EditableIntModel Level { get; }

        public EditableBoolModel DeletePreExistingGeometry { get; }

        public EditableBoolModel MakeLevelMainLevel { get; }

        public EditableBoolModel IncrementLevels { get; }

        public EditableIntModel LevelIncrement { get; }
    }
}
