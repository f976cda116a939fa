/*
 * Exposes a host-side standard-size tool list to WPF bindings. The constructor wraps each host
 * child in a view model and registers a destroyer for each one: a reset command, a
 * measurement-system filter, a search string, five pairs of column-name and display-index lists,
 * and a reference list. Every destroyer follows one order: mark the base as destroying, clear the
 * field, raise PropertyChanged while the field reads null, then dispose the old object when it has
 * one. The reference list also feeds a collection view that is built on first read and sorted by
 * diameter. DrillColumnNameCollection mirrors a host list into a read-only observable collection
 * through a wrapping handle and an observer handle, each holding a native block pointer that is
 * passed to Module1.Free.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using ManagedUI.Controls.Commands;
using ManagedUI.Interop;
using NativeHost;

namespace PelroLin.ViewModels.MillToolDesigner
{
  /// <summary>
  /// Owns each child view model it creates: every field is filled in the constructor and later
  /// cleared by its own registered destroyer, apart from the view fields, which are filled on first
  /// read.
  /// </summary>
  public class StandardSizeToolListViewModel : ToolListModelBase
  {
    /// <summary>
    /// Set by the first Dispose(true); later calls skip the flag flip but still reach
    /// base.Dispose(true).
    /// </summary>
    private bool m_IsDisposed;
    private ICommand m_ResetStandardSizeDataGridCommand;
    private StandardSizeToolListViewModel.EditableMeasurementSystemFilterViewModel m_MeasurementSystemFilterSetTo;
    private EditableStringViewModel m_ToolSearchText;
    private DrillColumnNameCollection m_DrillColumnNames;
    /// <summary>
    /// Display-index lists, one per column-name list, all built by InitFilterCollection from host
    /// children of the same wrapped type.
    /// </summary>
    private IntegerValueList m_DrillColumnDisplayIndexes;
    private SpotDrillColumnNameValueList m_SpotDrillColumnNames;
    private IntegerValueList m_SpotDrillColumnDisplayIndexes;
    private CenterDrillColumnNameValueList m_CenterDrillColumnNames;
    private IntegerValueList m_CenterDrillColumnDisplayIndexes;
    private BradPointDrillColumnNameValueList m_BradPointDrillColumnNames;
    private IntegerValueList m_BradPointDrillColumnDisplayIndexes;
    private TapDrillColumnNameValueList m_TapDrillColumnNames;
    private IntegerValueList m_TapDrillColumnDisplayIndexes;
    private StandardSizeToolReferenceList m_StandardSizeToolReferences;
    /// <summary>
    /// Arrays of every member of each column enum, filled once in the constructor from
    /// Enum.GetValues.
    /// </summary>
    private IEnumerable<StandardSizeToolListViewModel.DrillColumnName> m_DrillSearchColumns;
    private IEnumerable<StandardSizeToolListViewModel.SpotDrillColumnName> m_SpotDrillSearchColumns;
    private IEnumerable<StandardSizeToolListViewModel.CenterDrillColumnName> m_CenterDrillSearchColumns;
    private IEnumerable<StandardSizeToolListViewModel.BradPointDrillColumnName> m_BradPointDrillSearchColumns;
    private IEnumerable<StandardSizeToolListViewModel.TapDrillColumnName> m_TapDrillSearchColumns;
    /// <summary>
    /// The view handed out by FilteredStandardSizeTools; null until the first get, or whatever a
    /// caller last assigned through the public setter.
    /// </summary>
    private ICollectionView m_FilteredStandardSizeTools;
    /// <summary>
    /// Built on the first get of FilteredStandardSizeTools; once it is non-null the view counts as
    /// made and is never rebuilt.
    /// </summary>
    private CollectionViewSource m_FilteringViewSource;

    /// <summary>
    /// Creates the reset command, which the host carries out, the filter and search text over the
    /// host's values, and the column and reference lists over the host's lists. The host filters
    /// the references by its search text and measurement system.
    /// </summary>
    public unsafe StandardSizeToolListViewModel(Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList* model)
      : base(model)
    {
      // One host handle for the model; each child below is looked up on it by a string name.
      HostModel host = Native.Of(model);
      // The lambda captures host, so each execution of the command calls Invoke on the host with
      // the operation name and runs no local logic.
      this.m_ResetStandardSizeDataGridCommand = new DelegateCommand(() => host.Invoke("ResetStandardSizeDataGrid"));
      // Each field is registered for destruction right after it is assigned, pairing every child
      // with the destroyer that clears and disposes it.
      this.RegisterPropertyDestroyer(this.DestroyResetStandardSizeDataGridCommandProperty);
      // The raw filter model comes from Native.Wrap on the host child and is passed to the nested
      // view model's pointer constructor.
      this.m_MeasurementSystemFilterSetTo = new StandardSizeToolListViewModel.EditableMeasurementSystemFilterViewModel(Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter>(host.Child("MeasurementSystemFilterSetTo")));
      this.RegisterPropertyDestroyer(this.DestroyMeasurementSystemFilterSetToProperty);
      // The search text uses the general EditableStringViewModel, built directly from the host
      // child without Native.Wrap.
      this.m_ToolSearchText = new EditableStringViewModel(host.Child("ToolSearchText"));
      this.RegisterPropertyDestroyer(this.DestroyToolSearchTextProperty);
      // The Init helpers receive the field by ref, which lets them assign it directly.
      this.InitSizeToolCollection(ref this.m_DrillColumnNames, Native.Wrap<NativeWord42>(host.Child("DrillColumnNames")));
      this.RegisterPropertyDestroyer(this.DestroyDrillColumnNamesProperty);
      // All five display-index lists share one wrapped type and InitFilterCollection, while the
      // five name lists each use their own type and Init helper.
      this.InitFilterCollection(ref this.m_DrillColumnDisplayIndexes, Native.Wrap<NativeWord47>(host.Child("DrillColumnDisplayIndexes")));
      this.RegisterPropertyDestroyer(this.DestroyDrillColumnDisplayIndexesProperty);
      this.InitMeasurementCollection(ref this.m_SpotDrillColumnNames, Native.Wrap<NativeWord44>(host.Child("SpotDrillColumnNames")));
      this.RegisterPropertyDestroyer(this.DestroySpotDrillColumnNamesProperty);
      this.InitFilterCollection(ref this.m_SpotDrillColumnDisplayIndexes, Native.Wrap<NativeWord47>(host.Child("SpotDrillColumnDisplayIndexes")));
      this.RegisterPropertyDestroyer(this.DestroySpotDrillColumnDisplayIndexesProperty);
      this.InitRecentCollection(ref this.m_CenterDrillColumnNames, Native.Wrap<NativeWord41>(host.Child("CenterDrillColumnNames")));
      this.RegisterPropertyDestroyer(this.DestroyCenterDrillColumnNamesProperty);
      this.InitFilterCollection(ref this.m_CenterDrillColumnDisplayIndexes, Native.Wrap<NativeWord47>(host.Child("CenterDrillColumnDisplayIndexes")));
      this.RegisterPropertyDestroyer(this.DestroyCenterDrillColumnDisplayIndexesProperty);
      this.InitStandardCollection(ref this.m_BradPointDrillColumnNames, Native.Wrap<NativeWord40>(host.Child("BradPointDrillColumnNames")));
      this.RegisterPropertyDestroyer(this.DestroyBradPointDrillColumnNamesProperty);
      this.InitFilterCollection(ref this.m_BradPointDrillColumnDisplayIndexes, Native.Wrap<NativeWord47>(host.Child("BradPointDrillColumnDisplayIndexes")));
      this.RegisterPropertyDestroyer(this.DestroyBradPointDrillColumnDisplayIndexesProperty);
      this.InitValueCollection(ref this.m_TapDrillColumnNames, Native.Wrap<NativeWord45>(host.Child("TapDrillColumnNames")));
      this.RegisterPropertyDestroyer(this.DestroyTapDrillColumnNamesProperty);
      this.InitFilterCollection(ref this.m_TapDrillColumnDisplayIndexes, Native.Wrap<NativeWord47>(host.Child("TapDrillColumnDisplayIndexes")));
      this.RegisterPropertyDestroyer(this.DestroyTapDrillColumnDisplayIndexesProperty);
      // The view built by FilteredStandardSizeTools takes whatever this field holds at its first
      // read, so this list is set up here, before any binding can read that view.
      this.InitReferenceCollection(ref this.m_StandardSizeToolReferences, Native.Wrap<Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolReferenceCollection>(host.Child("StandardSizeToolReferences")));
      this.RegisterPropertyDestroyer(this.DestroyStandardSizeToolReferencesProperty);
      // Enum.GetValues returns the members in ascending value order, so each cast array runs from
      // All (0) to the eighth member (7); each assignment goes through the private setter and
      // raises one PropertyChanged.
      this.DrillSearchColumns = (StandardSizeToolListViewModel.DrillColumnName[]) Enum.GetValues(typeof(StandardSizeToolListViewModel.DrillColumnName));
      this.SpotDrillSearchColumns = (StandardSizeToolListViewModel.SpotDrillColumnName[]) Enum.GetValues(typeof(StandardSizeToolListViewModel.SpotDrillColumnName));
      this.CenterDrillSearchColumns = (StandardSizeToolListViewModel.CenterDrillColumnName[]) Enum.GetValues(typeof(StandardSizeToolListViewModel.CenterDrillColumnName));
      this.BradPointDrillSearchColumns = (StandardSizeToolListViewModel.BradPointDrillColumnName[]) Enum.GetValues(typeof(StandardSizeToolListViewModel.BradPointDrillColumnName));
      this.TapDrillSearchColumns = (StandardSizeToolListViewModel.TapDrillColumnName[]) Enum.GetValues(typeof(StandardSizeToolListViewModel.TapDrillColumnName));
    }

    /// <summary>
    /// DisplayName carries the same text as the property name, for consumers that read names
    /// through component descriptors.
    /// </summary>
    [DisplayName("ResetStandardSizeDataGridCommand")]
    public ICommand ResetStandardSizeDataGridCommand
    {
      get
      {
        return this.m_ResetStandardSizeDataGridCommand;
      }
    }
    /// <summary>
    /// Disposes the old command only if it implements IDisposable; a command that does not is
    /// simply dropped.
    /// </summary>
    private void DestroyResetStandardSizeDataGridCommandProperty()
    {
      // Tells the base class, through its flag, that a destroyer is running; this method leaves
      // the flag set.
      this.m_InPropertyDestroyer = true;
      ICommand memberCommand = this.m_ResetStandardSizeDataGridCommand;
      this.m_ResetStandardSizeDataGridCommand = (ICommand) null;
      // Raised when the field already reads null but before Dispose, so listeners re-read a null
      // value and let go of the old command while it is still intact.
      this.RaisePropertyChanged("ResetStandardSizeDataGridCommand");
      IDisposable disposable = memberCommand as IDisposable;
      if (disposable != null)
        disposable.Dispose();
      // Keeps this instance reachable until the end of the method, so the garbage collector cannot
      // finalize it while the steps above run.
      GC.KeepAlive(this);
    }
    public StandardSizeToolListViewModel.EditableMeasurementSystemFilterViewModel MeasurementSystemFilterSetTo
    {
      get
      {
        return this.m_MeasurementSystemFilterSetTo;
      }
    }
    private void DestroyMeasurementSystemFilterSetToProperty()
    {
      this.m_InPropertyDestroyer = true;
      StandardSizeToolListViewModel.EditableMeasurementSystemFilterViewModel memberEnum = this.m_MeasurementSystemFilterSetTo;
      this.m_MeasurementSystemFilterSetTo = (StandardSizeToolListViewModel.EditableMeasurementSystemFilterViewModel) null;
      this.RaisePropertyChanged("MeasurementSystemFilterSetTo");
      if (memberEnum != null)
        ((IDisposable) memberEnum).Dispose();
      GC.KeepAlive(this);
    }
    public EditableStringViewModel ToolSearchText
    {
      get
      {
        return this.m_ToolSearchText;
      }
    }
    private void DestroyToolSearchTextProperty()
    {
      this.m_InPropertyDestroyer = true;
      EditableStringViewModel memberString = this.m_ToolSearchText;
      this.m_ToolSearchText = (EditableStringViewModel) null;
      this.RaisePropertyChanged("ToolSearchText");
      // Casting to object makes this a reference comparison, which bypasses any == operator that
      // EditableStringViewModel might define.
      if ((object) memberString != null)
        ((IDisposable) memberString).Dispose();
      GC.KeepAlive(this);
    }
    public DrillColumnNameCollection DrillColumnNames
    {
      get
      {
        return this.m_DrillColumnNames;
      }
    }
    /// <summary>
    /// Same order as the other destroyers; DrillColumnNameCollection has a public Dispose, so no
    /// cast is needed here.
    /// </summary>
    private void DestroyDrillColumnNamesProperty()
    {
      this.m_InPropertyDestroyer = true;
      DrillColumnNameCollection collection = this.m_DrillColumnNames;
      this.m_DrillColumnNames = (DrillColumnNameCollection) null;
      this.RaisePropertyChanged("DrillColumnNames");
      if (collection != null)
        collection.Dispose();
      GC.KeepAlive(this);
    }
    public IntegerValueList DrillColumnDisplayIndexes
    {
      get
      {
        return this.m_DrillColumnDisplayIndexes;
      }
    }
    /// <summary>
    /// The other four display-index destroyers repeat this one for their own fields and property
    /// names.
    /// </summary>
    private void DestroyDrillColumnDisplayIndexesProperty()
    {
      this.m_InPropertyDestroyer = true;
      IntegerValueList memberChain = this.m_DrillColumnDisplayIndexes;
      this.m_DrillColumnDisplayIndexes = (IntegerValueList) null;
      this.RaisePropertyChanged("DrillColumnDisplayIndexes");
      if (memberChain != null)
        ((IDisposable) memberChain).Dispose();
      GC.KeepAlive(this);
    }
    public SpotDrillColumnNameValueList SpotDrillColumnNames
    {
      get
      {
        return this.m_SpotDrillColumnNames;
      }
    }
    private void DestroySpotDrillColumnNamesProperty()
    {
      this.m_InPropertyDestroyer = true;
      SpotDrillColumnNameValueList collection = this.m_SpotDrillColumnNames;
      this.m_SpotDrillColumnNames = (SpotDrillColumnNameValueList) null;
      this.RaisePropertyChanged("SpotDrillColumnNames");
      if (collection != null)
        ((IDisposable) collection).Dispose();
      GC.KeepAlive(this);
    }
    public IntegerValueList SpotDrillColumnDisplayIndexes
    {
      get
      {
        return this.m_SpotDrillColumnDisplayIndexes;
      }
    }
    private void DestroySpotDrillColumnDisplayIndexesProperty()
    {
      this.m_InPropertyDestroyer = true;
      IntegerValueList memberChain = this.m_SpotDrillColumnDisplayIndexes;
      this.m_SpotDrillColumnDisplayIndexes = (IntegerValueList) null;
      this.RaisePropertyChanged("SpotDrillColumnDisplayIndexes");
      if (memberChain != null)
        ((IDisposable) memberChain).Dispose();
      GC.KeepAlive(this);
    }
    public CenterDrillColumnNameValueList CenterDrillColumnNames
    {
      get
      {
        return this.m_CenterDrillColumnNames;
      }
    }
    private void DestroyCenterDrillColumnNamesProperty()
    {
      this.m_InPropertyDestroyer = true;
      CenterDrillColumnNameValueList collection = this.m_CenterDrillColumnNames;
      this.m_CenterDrillColumnNames = (CenterDrillColumnNameValueList) null;
      this.RaisePropertyChanged("CenterDrillColumnNames");
      if (collection != null)
        ((IDisposable) collection).Dispose();
      GC.KeepAlive(this);
    }
    public IntegerValueList CenterDrillColumnDisplayIndexes
    {
      get
      {
        return this.m_CenterDrillColumnDisplayIndexes;
      }
    }
    private void DestroyCenterDrillColumnDisplayIndexesProperty()
    {
      this.m_InPropertyDestroyer = true;
      IntegerValueList memberChain = this.m_CenterDrillColumnDisplayIndexes;
      this.m_CenterDrillColumnDisplayIndexes = (IntegerValueList) null;
      this.RaisePropertyChanged("CenterDrillColumnDisplayIndexes");
      if (memberChain != null)
        ((IDisposable) memberChain).Dispose();
      GC.KeepAlive(this);
    }
    public BradPointDrillColumnNameValueList BradPointDrillColumnNames
    {
      get
      {
        return this.m_BradPointDrillColumnNames;
      }
    }
    private void DestroyBradPointDrillColumnNamesProperty()
    {
      this.m_InPropertyDestroyer = true;
      BradPointDrillColumnNameValueList collection = this.m_BradPointDrillColumnNames;
      this.m_BradPointDrillColumnNames = (BradPointDrillColumnNameValueList) null;
      this.RaisePropertyChanged("BradPointDrillColumnNames");
      if (collection != null)
        ((IDisposable) collection).Dispose();
      GC.KeepAlive(this);
    }
    public IntegerValueList BradPointDrillColumnDisplayIndexes
    {
      get
      {
        return this.m_BradPointDrillColumnDisplayIndexes;
      }
    }
    private void DestroyBradPointDrillColumnDisplayIndexesProperty()
    {
      this.m_InPropertyDestroyer = true;
      IntegerValueList memberChain = this.m_BradPointDrillColumnDisplayIndexes;
      this.m_BradPointDrillColumnDisplayIndexes = (IntegerValueList) null;
      this.RaisePropertyChanged("BradPointDrillColumnDisplayIndexes");
      if (memberChain != null)
        ((IDisposable) memberChain).Dispose();
      GC.KeepAlive(this);
    }
    public TapDrillColumnNameValueList TapDrillColumnNames
    {
      get
      {
        return this.m_TapDrillColumnNames;
      }
    }
    private void DestroyTapDrillColumnNamesProperty()
    {
      this.m_InPropertyDestroyer = true;
      TapDrillColumnNameValueList collection = this.m_TapDrillColumnNames;
      this.m_TapDrillColumnNames = (TapDrillColumnNameValueList) null;
      this.RaisePropertyChanged("TapDrillColumnNames");
      if (collection != null)
        ((IDisposable) collection).Dispose();
      GC.KeepAlive(this);
    }
    public IntegerValueList TapDrillColumnDisplayIndexes
    {
      get
      {
        return this.m_TapDrillColumnDisplayIndexes;
      }
    }
    private void DestroyTapDrillColumnDisplayIndexesProperty()
    {
      this.m_InPropertyDestroyer = true;
      IntegerValueList memberChain = this.m_TapDrillColumnDisplayIndexes;
      this.m_TapDrillColumnDisplayIndexes = (IntegerValueList) null;
      this.RaisePropertyChanged("TapDrillColumnDisplayIndexes");
      if (memberChain != null)
        ((IDisposable) memberChain).Dispose();
      GC.KeepAlive(this);
    }
    public StandardSizeToolReferenceList StandardSizeToolReferences
    {
      get
      {
        return this.m_StandardSizeToolReferences;
      }
    }
    /// <summary>
    /// Destroys the list the filtered view was built over; m_FilteringViewSource is not touched
    /// here.
    /// </summary>
    private void DestroyStandardSizeToolReferencesProperty()
    {
      this.m_InPropertyDestroyer = true;
      StandardSizeToolReferenceList memberChain = this.m_StandardSizeToolReferences;
      this.m_StandardSizeToolReferences = (StandardSizeToolReferenceList) null;
      this.RaisePropertyChanged("StandardSizeToolReferences");
      if (memberChain != null)
        ((IDisposable) memberChain).Dispose();
      GC.KeepAlive(this);
    }
    /// <summary>
    /// Read-only from outside. The private setter compares references, so assigning the same array
    /// instance raises nothing, while a new array with equal contents still raises PropertyChanged.
    /// </summary>
    public IEnumerable<StandardSizeToolListViewModel.DrillColumnName> DrillSearchColumns
    {
      get
      {
        return this.m_DrillSearchColumns;
      }
      private set
      {
        if (this.m_DrillSearchColumns == value)
          return;
        this.m_DrillSearchColumns = value;
        this.RaisePropertyChanged("DrillSearchColumns");
      }
    }
    public IEnumerable<StandardSizeToolListViewModel.SpotDrillColumnName> SpotDrillSearchColumns
    {
      get
      {
        return this.m_SpotDrillSearchColumns;
      }
      private set
      {
        if (this.m_SpotDrillSearchColumns == value)
          return;
        this.m_SpotDrillSearchColumns = value;
        this.RaisePropertyChanged("SpotDrillSearchColumns");
      }
    }
    public IEnumerable<StandardSizeToolListViewModel.CenterDrillColumnName> CenterDrillSearchColumns
    {
      get
      {
        return this.m_CenterDrillSearchColumns;
      }
      private set
      {
        if (this.m_CenterDrillSearchColumns == value)
          return;
        this.m_CenterDrillSearchColumns = value;
        this.RaisePropertyChanged("CenterDrillSearchColumns");
      }
    }
    public IEnumerable<StandardSizeToolListViewModel.BradPointDrillColumnName> BradPointDrillSearchColumns
    {
      get
      {
        return this.m_BradPointDrillSearchColumns;
      }
      private set
      {
        if (this.m_BradPointDrillSearchColumns == value)
          return;
        this.m_BradPointDrillSearchColumns = value;
        this.RaisePropertyChanged("BradPointDrillSearchColumns");
      }
    }
    public IEnumerable<StandardSizeToolListViewModel.TapDrillColumnName> TapDrillSearchColumns
    {
      get
      {
        return this.m_TapDrillSearchColumns;
      }
      private set
      {
        if (this.m_TapDrillSearchColumns == value)
          return;
        this.m_TapDrillSearchColumns = value;
        this.RaisePropertyChanged("TapDrillSearchColumns");
      }
    }
    /// <summary>
    /// The view of the references sorted by diameter, made when it is first asked for (by the grid's
    /// binding). It is WPF: where its runtime is missing, reading it throws.
    /// </summary>
    public ICollectionView FilteredStandardSizeTools
    {
      // On the first get, builds the source over the reference list, stores its View through the
      // public setter (which raises PropertyChanged from inside this getter), then applies the
      // sort. Later gets return the stored view.
      get
      {
        if (this.m_FilteringViewSource == null)
        {
          this.m_FilteringViewSource = new CollectionViewSource();
          this.m_FilteringViewSource.Source = this.m_StandardSizeToolReferences;
          // Going through the setter rather than the field is what raises the change notification.
          this.FilteredStandardSizeTools = this.m_FilteringViewSource.View;
          // The sort is applied to the source's View, the same object just stored, so the returned
          // view is already sorted.
          this.SetSortToDiameter();
        }
        return this.m_FilteredStandardSizeTools;
      }
      // Always raises, even for the same value, and does not touch m_FilteringViewSource. A value
      // set before the first get is replaced when that get builds the source; a value set
      // afterwards is returned as is.
      set
      {
        this.m_FilteredStandardSizeTools = value;
        this.RaisePropertyChanged("FilteredStandardSizeTools");
      }
    }
    /// <summary>
    /// Sorts by Diameter ascending and breaks ties by DrillDiameter ascending; for Diameters 3, 1,
    /// 3 the order becomes 1, then the two 3 entries in DrillDiameter order.
    /// </summary>
    private void SetSortToDiameter()
    {
      // Clearing first means repeated calls leave exactly these two keys instead of appending
      // duplicates.
      this.m_FilteringViewSource.View.SortDescriptions.Clear();
      SortDescriptionCollection descriptions1 = this.m_FilteringViewSource.View.SortDescriptions;
      SortDescription sortDescription1 = new SortDescription("Diameter", ListSortDirection.Ascending);
      SortDescription item1 = sortDescription1;
      descriptions1.Add(item1);
      SortDescriptionCollection descriptions2 = this.m_FilteringViewSource.View.SortDescriptions;
      SortDescription sortDescription2 = new SortDescription("DrillDiameter", ListSortDirection.Ascending);
      SortDescription item2 = sortDescription2;
      descriptions2.Add(item2);
      GC.KeepAlive(this);
    }
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // The return inside try still runs the finally, so base.Dispose(true) is called on every
      // disposing call, including repeats; only the flag flip happens once. A finalizer-path call
      // goes straight to base.Dispose(false) without touching the flag.
      if (disposing)
      {
        try
        {
          if (this.m_IsDisposed)
            return;
          this.m_IsDisposed = true;
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }
    /// <summary>
    /// Nested view model over the host filter child; it adds only the same once-flag Dispose
    /// pattern as the outer class, and everything else comes from MeasurementSystemFilterBase.
    /// </summary>
    public class EditableMeasurementSystemFilterViewModel : MeasurementSystemFilterBase
    {
      private bool m_IsDisposed;

      public unsafe EditableMeasurementSystemFilterViewModel(Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter* model)
        : base(model)
      {
      }

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          try
          {
            if (this.m_IsDisposed)
              return;
            this.m_IsDisposed = true;
          }
          finally
          {
            base.Dispose(true);
          }
        }
        else
        {
          base.Dispose(false);
        }
      }
    }
    /// <summary>
    /// Item type of DrillColumnNameCollection, built from each host proxy by that collection's
    /// wrapping delegate.
    /// </summary>
    public class DrillColumnNameValueViewModel : DrillColumnValueBase
    {
      private bool m_IsDisposed;

      public unsafe DrillColumnNameValueViewModel(IObservableModelProxy* proxy)
        : base(proxy)
      {
      }

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          try
          {
            if (this.m_IsDisposed)
              return;
            this.m_IsDisposed = true;
          }
          finally
          {
            base.Dispose(true);
          }
        }
        else
        {
          base.Dispose(false);
        }
      }
      public override string ToString()
      {
        // Value is boxed and unboxed as DrillColumnName, so the text is the member name: a Value
        // of 2 gives Diameter, and a number with no member, such as 9, gives 9.
        string str = ((StandardSizeToolListViewModel.DrillColumnName) (object) this.Value).ToString();
        GC.KeepAlive(this);
        return str;
      }

    }
    public class SpotDrillColumnNameValueViewModel : SpotDrillColumnValueBase
    {
      private bool m_IsDisposed;

      public unsafe SpotDrillColumnNameValueViewModel(IObservableModelProxy* proxy)
        : base(proxy)
      {
      }

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          try
          {
            if (this.m_IsDisposed)
              return;
            this.m_IsDisposed = true;
          }
          finally
          {
            base.Dispose(true);
          }
        }
        else
        {
          base.Dispose(false);
        }
      }
      public override string ToString()
      {
        // Reads Value through SpotDrillColumnName, where 2 gives DrillDiameter rather than
        // Diameter.
        string str = ((StandardSizeToolListViewModel.SpotDrillColumnName) (object) this.Value).ToString();
        GC.KeepAlive(this);
        return str;
      }

    }
    public class CenterDrillColumnNameValueViewModel : CenterDrillColumnValueBase
    {
      private bool m_IsDisposed;

      public unsafe CenterDrillColumnNameValueViewModel(IObservableModelProxy* proxy)
        : base(proxy)
      {
      }

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          try
          {
            if (this.m_IsDisposed)
              return;
            this.m_IsDisposed = true;
          }
          finally
          {
            base.Dispose(true);
          }
        }
        else
        {
          base.Dispose(false);
        }
      }
      public override string ToString()
      {
        // In CenterDrillColumnName, 2 gives ShankDiameter and 3 gives DrillDiameter.
        string str = ((StandardSizeToolListViewModel.CenterDrillColumnName) (object) this.Value).ToString();
        GC.KeepAlive(this);
        return str;
      }

    }
    public class BradPointDrillColumnNameValueViewModel : BradPointDrillColumnValueBase
    {
      private bool m_IsDisposed;

      public unsafe BradPointDrillColumnNameValueViewModel(IObservableModelProxy* proxy)
        : base(proxy)
      {
      }

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          try
          {
            if (this.m_IsDisposed)
              return;
            this.m_IsDisposed = true;
          }
          finally
          {
            base.Dispose(true);
          }
        }
        else
        {
          base.Dispose(false);
        }
      }
      public override string ToString()
      {
        // BradPointDrillColumnName has the same members in the same order as DrillColumnName, so
        // both give the same text for the same number.
        string str = ((StandardSizeToolListViewModel.BradPointDrillColumnName) (object) this.Value).ToString();
        GC.KeepAlive(this);
        return str;
      }

    }
    public class TapDrillColumnNameValueViewModel : TapDrillColumnValueBase
    {
      private bool m_IsDisposed;

      public unsafe TapDrillColumnNameValueViewModel(IObservableModelProxy* proxy)
        : base(proxy)
      {
      }

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          try
          {
            if (this.m_IsDisposed)
              return;
            this.m_IsDisposed = true;
          }
          finally
          {
            base.Dispose(true);
          }
        }
        else
        {
          base.Dispose(false);
        }
      }
      public override string ToString()
      {
        // In TapDrillColumnName, 5 gives Threads and 7 gives TipAngle, so each number has to be
        // read with the enum of its own list.
        string str = ((StandardSizeToolListViewModel.TapDrillColumnName) (object) this.Value).ToString();
        GC.KeepAlive(this);
        return str;
      }

    }
    /// <summary>
    /// Holds one integer from the host; unlike the column-name items, it has no ToString override.
    /// </summary>
    public class IntegerValueViewModel : IntegerValueBase
    {
      private bool m_IsDisposed;

      public unsafe IntegerValueViewModel(IObservableModelProxy* proxy)
        : base(proxy)
      {
      }

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          try
          {
            if (this.m_IsDisposed)
              return;
            this.m_IsDisposed = true;
          }
          finally
          {
            base.Dispose(true);
          }
        }
        else
        {
          base.Dispose(false);
        }
      }

    }
    /// <summary>
    /// Values are implicit and start at 0 with All; reordering or inserting members changes the
    /// name that every stored number maps to.
    /// </summary>
    public enum DrillColumnName : int
    {
      All,
      Name,
      Diameter,
      FluteLength,
      OverallLength,
      TipAngle,
      ShoulderLength,
      ShankDiameter,
    }
    /// <summary>
    /// Eight members, 0 to 7; Size and DrillDiameter take the places that Name and Diameter hold in
    /// DrillColumnName.
    /// </summary>
    public enum SpotDrillColumnName : int
    {
      All,
      Size,
      DrillDiameter,
      CuttingLength,
      OverallLength,
      TipAngle,
      ShoulderLength,
      ShankDiameter,
    }
    /// <summary>
    /// Here ShankDiameter is 2 and DrillDiameter is 3. Of the five column enums, only
    /// DrillColumnName and BradPointDrillColumnName share one layout.
    /// </summary>
    public enum CenterDrillColumnName : int
    {
      All,
      Size,
      ShankDiameter,
      DrillDiameter,
      DrillLength,
      OverallLength,
      DrillAngle,
      ShoulderAngle,
    }
    public enum BradPointDrillColumnName : int
    {
      All,
      Name,
      Diameter,
      FluteLength,
      OverallLength,
      TipAngle,
      ShoulderLength,
      ShankDiameter,
    }
    /// <summary>
    /// Threads takes value 5, ShankDiameter takes 6, and TipAngle moves to 7; there is no
    /// ShoulderLength.
    /// </summary>
    public enum TapDrillColumnName : int
    {
      All,
      Name,
      Diameter,
      FluteLength,
      OverallLength,
      Threads,
      ShankDiameter,
      TipAngle,
    }
    /// <summary>
    /// Three values: US = 0, Metric = 1, Both = 2.
    /// </summary>
    public enum MeasurementSystemFilter : int
    {
      US,
      Metric,
      Both,
    }
  }
}

public sealed partial class NativeHandle : IDisposable
{
  /// <summary>
  /// Points to a native block; GetPointer returns the pointer stored in the first pointer-sized
  /// slot of that block.
  /// </summary>
  private unsafe NativeLayouts.Block16Int100* pPtr;

  public unsafe NativeLayouts.MillDesignerRefG* GetPointer()
  {
    // Reads through pPtr, so it needs a non-null pPtr; a handle built when allocation returned
    // null has none.
    NativeLayouts.MillDesignerRefG* pointer = *(NativeLayouts.MillDesignerRefG**) this.pPtr;
    GC.KeepAlive(this);
    return pointer;
  }

  public unsafe void reset()
  {
    // pPtr is passed by value, so this call cannot change the field, and Dispose still passes the
    // same pointer to Module1.Free.
    Module1.ResetBuffer(this.pPtr);
    GC.KeepAlive(this);
  }

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    // Both branches end in the same Module1.Free(ref pPtr) call, so disposing and finalizing do
    // the same work here.
    if (disposing)
      this.DestroyHandle();
    else
      this.FinalizeHandle();
  }

  public void Dispose()
  {
    this.Dispose(true);
    // Follows Dispose(true), so the runtime runs no finalization for this object afterwards.
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  public unsafe NativeHandle(NativeLayouts.MillDesignerRefG* t)
  {
    // Allocates 16 bytes and, if that worked, has Module1.CreateBuffer set them up around t,
    // storing whatever pointer it returns.
    NativeLayouts.Block16Int100* numPtr1 = (NativeLayouts.Block16Int100*) Module1.AllocateMemory(16UL);
    // flag becomes true only after CreateBuffer returns, so if it throws, the finally passes the
    // 16 bytes to Module1.delete; the null branch has nothing to hand back.
    bool flag = false;
    NativeLayouts.Block16Int100* numPtr2;
    try
    {
      if (numPtr1 != null)
      {
        numPtr2 = Module1.CreateBuffer(numPtr1, t);
        flag = true;
      }
      else
      {
        numPtr2 = null;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        Module1.delete((void*) numPtr1, 16UL);
    }
    // A failed allocation leaves pPtr null without throwing.
    this.pPtr = numPtr2;
  }

  /// <summary>
  /// Free takes the field by ref, so it can write pPtr itself.
  /// </summary>
  private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}

public sealed partial class NativeObserverHandle3 : IDisposable
{
  /// <summary>
  /// Filled by Module1.Block instead of the separate allocate-and-create steps that NativeHandle
  /// uses.
  /// </summary>
  private unsafe NativeLayouts.Block16Int010* pPtr;

  public unsafe ManagedHandleI* GetPointer()
  {
    ManagedHandleI* pointer = *(ManagedHandleI**) this.pPtr;
    GC.KeepAlive(this);
    return pointer;
  }

  /// <summary>
  /// Reads the same slot as GetPointer, so the two return the same pointer.
  /// </summary>
  public unsafe ManagedHandleI* Dereference()
  {
    ManagedHandleI* pointer = *(ManagedHandleI**) this.pPtr;
    GC.KeepAlive(this);
    return pointer;
  }

  public unsafe void reset()
  {
    // pPtr is passed by value here, so the field keeps the same pointer afterwards.
    Module1.ResetObserver(this.pPtr);
    GC.KeepAlive(this);
  }

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
      this.DestroyHandle();
    else
      this.FinalizeHandle();
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  public unsafe NativeObserverHandle3(ManagedHandleI* p) => pPtr = Module1.Block<NativeLayouts.Block16Int010>(p);
  private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}

namespace ManagedUI.Interop
{
  [System.Reflection.DefaultMember("Item")]
  public partial class DrillColumnNameCollection : ReadOnlyObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.DrillColumnNameValueViewModel>, IDisposable
  {
    /// <summary>
    /// Signature of the function that turns one host proxy pointer into an item view model.
    /// </summary>
    public unsafe delegate PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.DrillColumnNameValueViewModel ProxyWrapping(global::IObservableModelProxy* proxy);
    private bool m_IsDisposed;
    /// <summary>
    /// Holds the wrapping delegate for the collection's lifetime, so the instance passed to
    /// Module1.Wrap stays referenced until DestroyCollection clears it.
    /// </summary>
    private DrillColumnNameCollection.ProxyWrapping m_ProxyWrapping;
    /// <summary>
    /// Both handles are readonly: they are set once in the constructor and disposed, never
    /// replaced.
    /// </summary>
    private readonly global::NativeHandle m_spWrapping;
    private readonly global::NativeObserverHandle3 m_spCollectionObserver;

    /// <summary>
    /// Wraps the host's list: one item per host object, made by the wrapping delegate and kept in
    /// step with the host's inserts and removals.
    /// </summary>
    public unsafe DrillColumnNameCollection(global::NativeStub71* collection)
      : base(new ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.DrillColumnNameValueViewModel>())
    {
      this.m_ProxyWrapping = proxy => new PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.DrillColumnNameValueViewModel(proxy);
      // The wrapping handle is made from the delegate, so m_ProxyWrapping has to be set first.
      this.m_spWrapping = new global::NativeHandle(global::Module1.Wrap<NativeLayouts.MillDesignerRefG>(this.m_ProxyWrapping));
      // Created last because it needs the wrapping handle's pointer; the inner list from
      // ObservableItems is passed in with it.
      this.m_spCollectionObserver = new global::NativeObserverHandle3(global::Module1.ObserveItems<ManagedHandleI, PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.DrillColumnNameValueViewModel>(collection, this.m_spWrapping.GetPointer(), this.ObservableItems));
    }

    /// <summary>
    /// Tears down in order: reset the wrapping handle and drop the delegate, detach and reset the
    /// observer, then dispose every non-null item. The flag is set only at the end, so an exception
    /// midway leaves it false and a later call starts over.
    /// </summary>
    private unsafe void DestroyCollection()
    {
      // A completed teardown makes later calls return here, though Dispose(true) still calls
      // Dispose on both handles each time.
      if (this.m_IsDisposed)
        return;
      this.m_spWrapping.reset();
      this.m_ProxyWrapping = (DrillColumnNameCollection.ProxyWrapping) null;
      global::Module1.DetachObserver(this.m_spCollectionObserver.Dereference());
      this.m_spCollectionObserver.reset();
      // Items are disposed in place and are not removed from the inner list.
      using (IEnumerator<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.DrillColumnNameValueViewModel> enumerator = this.ObservableItems.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.DrillColumnNameValueViewModel current = enumerator.Current;
          if (current != null)
            ((IDisposable) current).Dispose();
        }
      }
      // FinalizeCollection has an empty body, so this call does nothing.
      this.FinalizeCollection();
      this.m_IsDisposed = true;
    }
    private void FinalizeCollection()
    {
    }

    /// <summary>
    /// Drops change notifications before the observer exists (while the host's objects are first
    /// wrapped) and once it has been reset, so listeners never see events during or after teardown.
    /// </summary>
    protected override unsafe void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
    {
      if (this.m_spCollectionObserver == null || this.m_spCollectionObserver.GetPointer() == null)
        return;
      base.OnCollectionChanged(args);
    }

    /// <summary>
    /// Items of a ReadOnlyObservableCollection is the list passed to the base constructor, so this
    /// cast always succeeds and gives the write access that the public view lacks.
    /// </summary>
    protected ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.DrillColumnNameValueViewModel> ObservableItems
    {
      get
      {
        return (ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.DrillColumnNameValueViewModel>) this.Items;
      }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          // The nested finally blocks make sure the observer handle, and then the wrapping handle,
          // are disposed even if DestroyCollection or the observer's disposal throws.
          this.DestroyCollection();
        }
        finally
        {
          try
          {
            this.m_spCollectionObserver.Dispose();
          }
          finally
          {
            this.m_spWrapping.Dispose();
          }
        }
      }
      else
      {
        // The finalizer path only calls FinalizeCollection, whose body is empty, so nothing is
        // released on this path.
        this.FinalizeCollection();
      }
    }

    /// <summary>
    /// Same public pattern as the handles: Dispose(true), then SuppressFinalize.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }
}

public sealed partial class StandardSizeToolReferenceWrappingHandle : IDisposable
{
  /// <summary>
  /// Same layout as NativeHandle, but over Block16Int101 and MillDesignerRefF, with
  /// ResetValueBuffer and CreateValueBuffer in place of ResetBuffer and CreateBuffer.
  /// </summary>
  private unsafe NativeLayouts.Block16Int101* pPtr;

  public unsafe NativeLayouts.MillDesignerRefF* GetPointer()
  {
    NativeLayouts.MillDesignerRefF* pointer = *(NativeLayouts.MillDesignerRefF**) this.pPtr;
    GC.KeepAlive(this);
    return pointer;
  }

  public unsafe void reset()
  {
    Module1.ResetValueBuffer(this.pPtr);
    GC.KeepAlive(this);
  }

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
      this.DestroyHandle();
    else
      this.FinalizeHandle();
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  public unsafe StandardSizeToolReferenceWrappingHandle(NativeLayouts.MillDesignerRefF* t)
  {
    // Same allocate, create and hand-back-on-throw steps as the NativeHandle constructor; a null
    // allocation again leaves pPtr null.
    NativeLayouts.Block16Int101* numPtr1 = (NativeLayouts.Block16Int101*) Module1.AllocateMemory(16UL);
    bool flag = false;
    NativeLayouts.Block16Int101* numPtr2;
    try
    {
      if (numPtr1 != null)
      {
        numPtr2 = Module1.CreateValueBuffer(numPtr1, t);
        flag = true;
      }
      else
      {
        numPtr2 = null;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        Module1.delete((void*) numPtr1, 16UL);
    }
    this.pPtr = numPtr2;
  }

  /// <summary>
  /// Both dispose paths call the same Module1.Free(ref pPtr), so disposing and finalizing do the
  /// same work.
  /// </summary>
  private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}

public sealed partial class StandardSizeToolReferenceObserverHandle : IDisposable
{
  /// <summary>
  /// Same shape as NativeObserverHandle3, over Block16Int013 and ManagedHandleJ, with ResetNotifier
  /// for reset.
  /// </summary>
  private unsafe NativeLayouts.Block16Int013* pPtr;

  public unsafe ManagedHandleJ* GetPointer()
  {
    ManagedHandleJ* pointer = *(ManagedHandleJ**) this.pPtr;
    GC.KeepAlive(this);
    return pointer;
  }

  /// <summary>
  /// Identical to GetPointer.
  /// </summary>
  public unsafe ManagedHandleJ* Dereference()
  {
    ManagedHandleJ* pointer = *(ManagedHandleJ**) this.pPtr;
    GC.KeepAlive(this);
    return pointer;
  }

  public unsafe void reset()
  {
    Module1.ResetNotifier(this.pPtr);
    GC.KeepAlive(this);
  }

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
      this.DestroyHandle();
    else
      this.FinalizeHandle();
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// pPtr comes straight from Module1.Block, and Dispose passes whatever it holds to Module1.Free.
  /// </summary>
  public unsafe StandardSizeToolReferenceObserverHandle(ManagedHandleJ* p) => pPtr = Module1.Block<NativeLayouts.Block16Int013>(p);
  private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
