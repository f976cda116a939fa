namespace PelroLin.UI.Lathe3DTooling {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DetailsPaneParametersEnum {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DetailsPaneParametersEnum() {
        }

        /// <summary>
        ///   このクラスによって使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelroLin.UI.Lathe3DTooling.DetailsPaneParametersEnum", typeof(DetailsPaneParametersEnum).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   &lt;i&gt;Center&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string CompensationLocation_Center_Description {
            get {
                return ResourceManager.GetString("CompensationLocation_Center_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Corner&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string CompensationLocation_Corner_Description {
            get {
                return ResourceManager.GetString("CompensationLocation_Corner_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Edge&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string CompensationLocation_Edge_Description {
            get {
                return ResourceManager.GetString("CompensationLocation_Edge_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Tip&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string CompensationLocation_Tip_Description {
            get {
                return ResourceManager.GetString("CompensationLocation_Tip_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Four&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string CompensationQuadrant_Four_Description {
            get {
                return ResourceManager.GetString("CompensationQuadrant_Four_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;One&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string CompensationQuadrant_One_Description {
            get {
                return ResourceManager.GetString("CompensationQuadrant_One_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Three&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string CompensationQuadrant_Three_Description {
            get {
                return ResourceManager.GetString("CompensationQuadrant_Three_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Two&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string CompensationQuadrant_Two_Description {
            get {
                return ResourceManager.GetString("CompensationQuadrant_Two_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Adapter&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string ComponentType_Adapter_Description {
            get {
                return ResourceManager.GetString("ComponentType_Adapter_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Extension&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string ComponentType_Extension_Description {
            get {
                return ResourceManager.GetString("ComponentType_Extension_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Holder&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string ComponentType_Holder_Description {
            get {
                return ResourceManager.GetString("ComponentType_Holder_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Left&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string DefaultActiveSpindle_Left_Description {
            get {
                return ResourceManager.GetString("DefaultActiveSpindle_Left_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Right&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string DefaultActiveSpindle_Right_Description {
            get {
                return ResourceManager.GetString("DefaultActiveSpindle_Right_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Boring&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string HolderType_Boring_Description {
            get {
                return ResourceManager.GetString("HolderType_Boring_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;ExternalGrooving&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string HolderType_ExternalGrooving_Description {
            get {
                return ResourceManager.GetString("HolderType_ExternalGrooving_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;ExternalThreading&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string HolderType_ExternalThreading_Description {
            get {
                return ResourceManager.GetString("HolderType_ExternalThreading_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;FaceGrooving&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string HolderType_FaceGrooving_Description {
            get {
                return ResourceManager.GetString("HolderType_FaceGrooving_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;GeneralTurning&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string HolderType_GeneralTurning_Description {
            get {
                return ResourceManager.GetString("HolderType_GeneralTurning_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;InternalGrooving&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string HolderType_InternalGrooving_Description {
            get {
                return ResourceManager.GetString("HolderType_InternalGrooving_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;InternalThreading&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string HolderType_InternalThreading_Description {
            get {
                return ResourceManager.GetString("HolderType_InternalThreading_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;MultiFunction&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string HolderType_MultiFunction_Description {
            get {
                return ResourceManager.GetString("HolderType_MultiFunction_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Parting&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string HolderType_Parting_Description {
            get {
                return ResourceManager.GetString("HolderType_Parting_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;GeneralTurning&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string InsertType_GeneralTurning_Description {
            get {
                return ResourceManager.GetString("InsertType_GeneralTurning_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Grooving&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string InsertType_Grooving_Description {
            get {
                return ResourceManager.GetString("InsertType_Grooving_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Threading&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string InsertType_Threading_Description {
            get {
                return ResourceManager.GetString("InsertType_Threading_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Horizontal&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string MountingPositionOrientation_Horizontal_Description {
            get {
                return ResourceManager.GetString("MountingPositionOrientation_Horizontal_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Vertical&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string MountingPositionOrientation_Vertical_Description {
            get {
                return ResourceManager.GetString("MountingPositionOrientation_Vertical_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Clockwise&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string SpindleRotation_Clockwise_Description {
            get {
                return ResourceManager.GetString("SpindleRotation_Clockwise_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Counterclockwise&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string SpindleRotation_Counterclockwise_Description {
            get {
                return ResourceManager.GetString("SpindleRotation_Counterclockwise_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Bottom&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string TurretPosition_Bottom_Description {
            get {
                return ResourceManager.GetString("TurretPosition_Bottom_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   &lt;i&gt;Top&lt;/i&gt; の表示名を検索します。
        /// </summary>
        public static string TurretPosition_Top_Description {
            get {
                return ResourceManager.GetString("TurretPosition_Top_Description", resourceCulture);
            }
        }
    }
}
