/*
 * Serves localized tooltip strings for the mill tool designer's geometry view, read by key from an
 * embedded resource set. One ResourceManager is built on the first read of ResourceManager and
 * kept in a static field that every property shares. Each string property passes its own key and
 * the shared resourceCulture to GetString, so setting Culture once changes the language of every
 * later lookup. No call order is needed: any property can be read first, because each one goes
 * through the lazy getter.
 */
namespace PelroLin.UI.Applets.MillToolDesigner {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class GeometryViewToolTips {
        
        /// <summary>
        /// Null until the ResourceManager getter first runs; after that it holds the single manager
        /// that every lookup reuses.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null unless Culture is set; while it is null, GetString resolves each lookup against the
        /// calling thread's current UI culture at the moment of the call.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal and empty: every member is static, so no instance is needed, and the
        /// suppression covers the constructor never being called.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GeometryViewToolTips() {
        }
        
        /// <summary>
        /// Public so other code can hand this manager to components that resolve resources
        /// themselves.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // With no lock, two threads arriving together may each build a manager. Whichever
                // assignment lands last is kept, and both managers read the same resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's namespace-qualified name in
                    // this class's assembly. If it differs, this constructor still succeeds, but
                    // the first GetString throws MissingManifestResourceException because no
                    // resource set can be found.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelroLin.UI.Applets.MillToolDesigner.GeometryViewToolTips", typeof(GeometryViewToolTips).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Sets the lookup culture for every property at once; setting it back to null returns to
        /// following the current UI culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Takes effect on the next property read; strings that callers have already
                // fetched are not refreshed.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property fetches its string from the manager again on every access, using a key
        /// written as a literal. The key matches the property name only as text, so renaming the
        /// property leaves the key unchanged. A key that is absent from the resolved culture and
        /// all its fallbacks yields null rather than an exception.
        /// </summary>
        public static string AntiCollisionModelShadedRadioButton_ToolTip {
            get {
                return ResourceManager.GetString("AntiCollisionModelShadedRadioButton_ToolTip", resourceCulture);
            }
        }
        
        public static string AntiCollisionModelWireframeRadioButton_ToolTip {
            get {
                return ResourceManager.GetString("AntiCollisionModelWireframeRadioButton_ToolTip", resourceCulture);
            }
        }
        
        public static string BreakTheLinkToTheCustomToolProfileSourceButton_ToolTip {
            get {
                return ResourceManager.GetString("BreakTheLinkToTheCustomToolProfileSourceButton_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys come in name-related sets, for example ChamferAngleEvaluatorBox_ToolTip here and
        /// SelectChamferAngleButton_ToolTip further down. Adding a tooltip needs a resource entry
        /// with exactly this key text and a property that reads it.
        /// </summary>
        public static string ChamferAngleEvaluatorBox_ToolTip {
            get {
                return ResourceManager.GetString("ChamferAngleEvaluatorBox_ToolTip", resourceCulture);
            }
        }
        
        public static string ChamferRadioButton_ToolTip {
            get {
                return ResourceManager.GetString("ChamferRadioButton_ToolTip", resourceCulture);
            }
        }
        
        public static string CornerRadiusEvaluatorBox_ToolTip {
            get {
                return ResourceManager.GetString("CornerRadiusEvaluatorBox_ToolTip", resourceCulture);
            }
        }
        
        public static string CornerRadiusRadioButton_ToolTip {
            get {
                return ResourceManager.GetString("CornerRadiusRadioButton_ToolTip", resourceCulture);
            }
        }
        
        public static string EdgeBreakEvaluatorBox_ToolTip {
            get {
                return ResourceManager.GetString("EdgeBreakEvaluatorBox_ToolTip", resourceCulture);
            }
        }
        
        public static string EdgeBreakRadioButton_ToolTip {
            get {
                return ResourceManager.GetString("EdgeBreakRadioButton_ToolTip", resourceCulture);
            }
        }
        
        public static string FullRadiusRadioButton_ToolTip {
            get {
                return ResourceManager.GetString("FullRadiusRadioButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ImportCustomGeometryFromLevelButton_ToolTip {
            get {
                return ResourceManager.GetString("ImportCustomGeometryFromLevelButton_ToolTip", resourceCulture);
            }
        }
        
        public static string LowerRadiusEvaluatorBox_ToolTip {
            get {
                return ResourceManager.GetString("LowerRadiusEvaluatorBox_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The string is returned as stored, with no formatting applied, so any placeholders in the
        /// resource text reach the caller unchanged.
        /// </summary>
        public static string MaximumCuttingDeviationEvaluatorBox_ToolTip {
            get {
                return ResourceManager.GetString("MaximumCuttingDeviationEvaluatorBox_ToolTip", resourceCulture);
            }
        }
        
        public static string ModelOpacitySlider_ToolTip {
            get {
                return ResourceManager.GetString("ModelOpacitySlider_ToolTip", resourceCulture);
            }
        }
        
        public static string NoCornerRadioButton_ToolTip {
            get {
                return ResourceManager.GetString("NoCornerRadioButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ParametricModelShadedRadioButton_ToolTip {
            get {
                return ResourceManager.GetString("ParametricModelShadedRadioButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ParametricModelWireframeRadioButton_ToolTip {
            get {
                return ResourceManager.GetString("ParametricModelWireframeRadioButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ProfileRadiusEvaluatorBox_ToolTip {
            get {
                return ResourceManager.GetString("ProfileRadiusEvaluatorBox_ToolTip", resourceCulture);
            }
        }
        
        public static string RadiusEvaluatorBox_ToolTip {
            get {
                return ResourceManager.GetString("RadiusEvaluatorBox_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Failures show up per property: if no resource set can be found for the culture or the
        /// neutral fallback, reading this or any other property throws instead of returning null.
        /// </summary>
        public static string ResetProfileGeometryButton_ToolTip {
            get {
                return ResourceManager.GetString("ResetProfileGeometryButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SaveProfileGeometryToALevelButton_ToolTip {
            get {
                return ResourceManager.GetString("SaveProfileGeometryToALevelButton_ToolTip", resourceCulture);
            }
        }
        
        public static string ScalableCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("ScalableCheckBox_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lookup depends only on the key string, so the alphabetical order of these properties has
        /// no effect on the result.
        /// </summary>
        public static string SelectChamferAngleButton_ToolTip {
            get {
                return ResourceManager.GetString("SelectChamferAngleButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SelectCornerRadiusButton_ToolTip {
            get {
                return ResourceManager.GetString("SelectCornerRadiusButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SelectEdgeBreakButton_ToolTip {
            get {
                return ResourceManager.GetString("SelectEdgeBreakButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SelectLowerRadiusButton_ToolTip {
            get {
                return ResourceManager.GetString("SelectLowerRadiusButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SelectModelButton_ToolTip {
            get {
                return ResourceManager.GetString("SelectModelButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SelectProfileRadiusButton_ToolTip {
            get {
                return ResourceManager.GetString("SelectProfileRadiusButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SelectRadiusButton_ToolTip {
            get {
                return ResourceManager.GetString("SelectRadiusButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SelectTipAngleButton_ToolTip {
            get {
                return ResourceManager.GetString("SelectTipAngleButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SelectTipDiameterButton_ToolTip {
            get {
                return ResourceManager.GetString("SelectTipDiameterButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SelectUpperRadiusButton_ToolTip {
            get {
                return ResourceManager.GetString("SelectUpperRadiusButton_ToolTip", resourceCulture);
            }
        }
        
        public static string SourceTextBox_ToolTip {
            get {
                return ResourceManager.GetString("SourceTextBox_ToolTip", resourceCulture);
            }
        }
        
        public static string TipAngleEvaluatorBox_ToolTip {
            get {
                return ResourceManager.GetString("TipAngleEvaluatorBox_ToolTip", resourceCulture);
            }
        }
        
        public static string TipDiameterEvaluatorBox_ToolTip {
            get {
                return ResourceManager.GetString("TipDiameterEvaluatorBox_ToolTip", resourceCulture);
            }
        }
        
        public static string ToggleViewButton_ToolTip {
            get {
                return ResourceManager.GetString("ToggleViewButton_ToolTip", resourceCulture);
            }
        }
        
        public static string UpperRadiusEvaluatorBox_ToolTip {
            get {
                return ResourceManager.GetString("UpperRadiusEvaluatorBox_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last key in the set. Nothing here enumerates the resource set, so a resource entry
        /// without a matching property is never exposed through this class.
        /// </summary>
        public static string UseAntiCollisionModelHeaderCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("UseAntiCollisionModelHeaderCheckBox_ToolTip", resourceCulture);
            }
        }
    }
}
