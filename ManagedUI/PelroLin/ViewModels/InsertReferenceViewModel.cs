/*
 * View model for one host insert reference, with an editable name, a collection of definition view
 * models and a managed-only expanded flag. The constructor builds both children from host children
 * and registers a destroyer for each. Base disposal invokes those destroyers, which clear,
 * announce and dispose each child.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using ManagedUI.Interop;

namespace PelroLin.ViewModels;

public class InsertReferenceViewModel : NativeModelViewModelBase
{
    private bool m_IsDisposed;

    private EditableStringViewModel m_Name;

    private InsertDefinitionReferenceCollection m_Definitions;

    private bool m_IsExpanded;

    /// <summary>
    /// Creates the name over the host's insert reference and the collection of its definitions;
    /// each is released by its destroyer.
    /// </summary>
    public unsafe InsertReferenceViewModel(IInsertReference* model)
        : base(model)
    {
        NativeHost.HostModel host = NativeHost.Native.Of(model);
        m_Name = new EditableStringViewModel(host.Child("Name"));
        // Registered right after the name exists so that the base can release it in OnDisposing;
        // the name destroyer runs before the definitions destroyer.
        RegisterPropertyDestroyer(DestroyNameProperty);
        InitializeCollection(ref m_Definitions, NativeHost.Native.Wrap<IInsertDefinitionReferenceCollection>(host.Child("Definitions")));
        RegisterPropertyDestroyer(DestroyDefinitionsProperty);
    }

    public EditableStringViewModel Name => m_Name;

    private void DestroyNameProperty()
    {
        m_InPropertyDestroyer = true;
        EditableStringViewModel name = m_Name;
        m_Name = null;
        // Raised after the field is nulled and before disposal, so bound views read null instead
        // of a disposed object.
        RaisePropertyChanged("Name");
        if (name != null)
        {
            ((IDisposable)(name)).Dispose();
        }
        GC.KeepAlive(this);
    }

    public InsertDefinitionReferenceCollection Definitions => m_Definitions;

    private void DestroyDefinitionsProperty()
    {
        m_InPropertyDestroyer = true;
        InsertDefinitionReferenceCollection definitions = m_Definitions;
        m_Definitions = null;
        // The same order as for Name holds here: clear the field, announce the change, then
        // dispose the old collection.
        RaisePropertyChanged("Definitions");
        if (definitions != null)
        {
            ((IDisposable)(definitions)).Dispose();
        }
        GC.KeepAlive(this);
    }

    public bool IsExpanded
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return m_IsExpanded;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            // Setting an equal value raises nothing; the flag is never written to the host.
            if (m_IsExpanded != value)
            {
                m_IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            try
            {
                // Only this class's flag is set here; the finally always calls base.Dispose(true),
                // which runs the destroyers and frees the native handles.
                if (!m_IsDisposed)
                {
                    m_IsDisposed = true;
                }
                return;
            }
            finally
            {
                base.Dispose(true);
            }
        }
        base.Dispose(false);
    }
}
