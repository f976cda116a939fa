// Stand-in for the CAM engine's native types (the host program, which is not rebuilt): each is one
// field, a handle to the HostModel it stands for (see Native).
using System;

public struct ICatalogItemReference { private IntPtr m_Model; }
public struct ICatalogItemReferenceCollection { private IntPtr m_Model; }
public struct ICommonThreadingParameters { private IntPtr m_Model; }
public struct IConnectionReference { private IntPtr m_Model; }
public struct IDesignerParameters { private IntPtr m_Model; }
public struct IHolderDesignerManager { private IntPtr m_Model; }
public struct IInsertDefinitionReference { private IntPtr m_Model; }
public struct IInsertDefinitionReferenceCollection { private IntPtr m_Model; }
public struct IInsertDesignerManager { private IntPtr m_Model; }
public struct IInsertReference { private IntPtr m_Model; }
public struct IMillDetailsPaneParameters { private IntPtr m_Model; }
public struct IMillToolAssemblyDesignerManager { private IntPtr m_Model; }
public struct IMillToolAssemblyTreeItemReference { private IntPtr m_Model; }
public struct IMillToolAssemblyTreeItemReferenceCollection { private IntPtr m_Model; }
public struct IObservableModelProxy { private IntPtr m_Model; }
public struct IResultMessage { private IntPtr m_Model; }
public struct IResultMessageCollection { private IntPtr m_Model; }
public struct ISaveAsGeometryManager { private IntPtr m_Model; }
public struct ISaveToLibraryManager { private IntPtr m_Model; }
public struct ISelectInsertDefinitionManager { private IntPtr m_Model; }
public struct IToolAssemblyConnection { private IntPtr m_Model; }
public struct IToolAssemblyMating { private IntPtr m_Model; }
public struct IToolAssemblyRecord { private IntPtr m_Model; }
public struct IToolAssemblyTreeItemReferenceCollection { private IntPtr m_Model; }
public struct IToolCoolantReference { private IntPtr m_Model; }
public struct IToolCoolantReferenceCollection { private IntPtr m_Model; }
public struct IToolDesignerManager { private IntPtr m_Model; }
public struct IToolImporter { private IntPtr m_Model; }
public struct IToolItemRecord { private IntPtr m_Model; }
public struct IToolItemRecordCollection { private IntPtr m_Model; }
public struct IToolSetup { private IntPtr m_Model; }
public struct NativeWord27 { private IntPtr m_Model; }
public struct NativeWord40 { private IntPtr m_Model; }
public struct NativeWord41 { private IntPtr m_Model; }
public struct NativeWord42 { private IntPtr m_Model; }
public struct NativeWord44 { private IntPtr m_Model; }
public struct NativeWord45 { private IntPtr m_Model; }
public struct NativeWord47 { private IntPtr m_Model; }
public struct NativeWord48 { private IntPtr m_Model; }
public struct NativeStub49 { private IntPtr m_Model; }
public struct NativeStub50 { private IntPtr m_Model; }
public struct NativeStub51 { private IntPtr m_Model; }
public struct NativeStub54 { private IntPtr m_Model; }
public struct NativeStub56 { private IntPtr m_Model; }
public struct NativeStub69 { private IntPtr m_Model; }
public struct NativeStub70 { private IntPtr m_Model; }
public struct NativeStub71 { private IntPtr m_Model; }
public struct NativeStub73 { private IntPtr m_Model; }
public struct NativeStub74 { private IntPtr m_Model; }
public struct NativeStub76 { private IntPtr m_Model; }
public struct NativeStub77 { private IntPtr m_Model; }
public struct NativeStub78 { private IntPtr m_Model; }
public struct NativeStub79 { private IntPtr m_Model; }
public struct NativeStub80 { private IntPtr m_Model; }
public struct NativeHandleG { private IntPtr m_Model; }
public struct NativeHandleI { private IntPtr m_Model; }
public struct NativeHandleJ { private IntPtr m_Model; }
public struct NativeHandleK { private IntPtr m_Model; }
public struct NativeHandleM { private IntPtr m_Model; }
public struct NativeHandleN { private IntPtr m_Model; }
public struct IInsertAndDefinitionModal
{
    private IntPtr m_Model;
    public struct IEditableUpDirection { private IntPtr m_Model; }
}

namespace Cnc.Tool.Applets.Observable
{
    public struct IConnection { private IntPtr m_Model; }
    public struct IDesignerDimension { private IntPtr m_Model; }
    public struct ISegment { private IntPtr m_Model; }
    public struct ISegmentCollection { private IntPtr m_Model; }
    public struct IToolItemConnection { private IntPtr m_Model; }
    public struct ICatalogItemList { private IntPtr m_Model; }
    public struct ICatalogManufacturerList { private IntPtr m_Model; }
    public struct IEditableCatalogItemList { private IntPtr m_Model; }
}

namespace Cnc.Tool.Applets.MillToolDesigner.Observable
{
    public struct IStandardSizeToolReference { private IntPtr m_Model; }
    public struct IStandardSizeToolReferenceCollection { private IntPtr m_Model; }
    public struct IDesigner
    {
        private IntPtr m_Model;
        public struct IEditableCustomGeometrySource { private IntPtr m_Model; }
        public struct IEditableHelixType { private IntPtr m_Model; }
        public struct IEditableShankStyle { private IntPtr m_Model; }
        public struct IEditableTapTipTreatment { private IntPtr m_Model; }
        public struct IEditableCornerTreatment { private IntPtr m_Model; }
        public struct IEditableModelRendering { private IntPtr m_Model; }
        public struct IEditableThreadForm { private IntPtr m_Model; }
    }
    public struct IStandardSizeToolList
    {
        private IntPtr m_Model;
        public struct IEditableMeasurementSystemFilter { private IntPtr m_Model; }
    }
}

namespace Cnc.Tool.Applets.MillHolderDesigner.Observable
{
    public struct IDesigner
    {
        private IntPtr m_Model;
        public struct IEditableUnitSystem { private IntPtr m_Model; }
        public struct IEditableGeometrySource { private IntPtr m_Model; }
    }
}

namespace Cnc.Tool.Applets.LatheCenterDesigner.Observable
{
    public struct IDesigner
    {
        private IntPtr m_Model;
    }
    public struct IGeometryTab
    {
        private IntPtr m_Model;
        public struct IEditablePointStyle { private IntPtr m_Model; }
        public struct IEditableTaperStyle { private IntPtr m_Model; }
    }
    public struct IComponentTab
    {
        private IntPtr m_Model;
        public struct IEditableUnitSystem { private IntPtr m_Model; }
    }
}
