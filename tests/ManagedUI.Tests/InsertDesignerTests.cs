/*
 * Drives the insert designer manager over a wrapped host. Option enums are set either as
 * properties or through commands that take a member name, and values, including the nested
 * designer parameters, write through to the host. View keys and tooltip image keys are derived
 * from the type, shape, definition and styles. The manufacturer and grade popups forward adds,
 * edits and deletes to the host. Child changes are raised again on the manager, and disposal nulls
 * its parts and stops notifications.
 */
using System.Collections.Generic;
using System.Linq;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;
using static PelroLin.ViewModels.InsertDesignerManagerViewModel;

public unsafe class InsertDesignerTests
{
    private readonly HostModel m_Host = new HostModel();
    private readonly List<string> m_Changed = new List<string>();

    private InsertDesignerManagerViewModel Open()
    {
        var designer = new InsertDesignerManagerViewModel(Native.Wrap<IInsertDesignerManager>(m_Host));
        designer.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        return designer;
    }

    [Fact]
    public void TheUserDefinesAnInsertAndTheViewFollowsItsOptions()
    {
        var designer = Open();

        // With definition Iso and shape Diamond80, the dimensions view key joins the two names
        // into IsoDiamond80, and the thickness key names GeneralTurning and the shape family
        // Diamond.
        designer.EnumDefinitionOptionCommand.Execute("Iso");
        designer.ShapeOption = Shape.Diamond80;
        designer.Thickness.Value = 4.76;
        // FeedRate belongs to the nested parameters view model and writes to the host's
        // DesignerParameters child.
        designer.DesignerParameters.FeedRate.Value = 0.2;
        designer.SelectCornerRadiusCommand.Execute(null);
        m_Host.Child("ManufacturerReferences").Items.Add(new HostModel());
        // A host change to the threading parameters shows in the nested view model and is raised
        // on the manager as CommonThreadingParameters.
        m_Host.Child("CommonThreadingParameters")["ThreadHeight"] = 0.8;

        Assert.Equal("IsoDiamond80", designer.GeneralTurningInsertDimensionsViewSelectorKey);
        Assert.Equal("GeneralTurning_Diamond_Thickness", designer.ThicknessToolTipImageKey);
        Assert.Equal(4.76, m_Host.Child("Thickness")["Value"]);
        Assert.Equal(0.2, m_Host.Child("DesignerParameters").Child("FeedRate")["Value"]);
        Assert.Equal("SelectCornerRadius", Assert.Single(m_Host.Invoked).Name);
        Assert.Contains("GeneralTurningInsertDimensionsViewSelectorKey", m_Changed);
        Assert.Single(designer.ManufacturerReferences);
        Assert.Equal(0.8, designer.CommonThreadingParameters.ThreadHeight);
        Assert.Contains("CommonThreadingParameters", m_Changed);
        // The shape list offers sixteen shapes.
        Assert.Equal(16, designer.Shapes.Count());
    }

    /// <summary>
    /// In these rows, GeneralTurning with Round takes the Round thickness image but fixed Diamond
    /// and Parallelogram images for corner radius and cutting side. Threading with
    /// LegacyTopnotchMetric1 gets the plain Threading keys, and with LaydownAcme the Acme_Laydown
    /// keys. Grooving with DoubleEnd40 gets the DoubleEnd40DegreeV keys.
    /// </summary>
    [Theory]
    [InlineData(Type.GeneralTurning, Shape.Round, ThreadingStyle.TopnotchAcme, GroovingStyle.SingleEndRound, "GeneralTurning_Round_Thickness", "GeneralTurning_Diamond_CornerRadius", "GeneralTurning_Parallelogram_Right")]
    [InlineData(Type.Threading, Shape.Round, ThreadingStyle.LegacyTopnotchMetric1, GroovingStyle.SingleEndRound, "Threading_Thickness", "Threading_CornerRadius", "Threading_Right")]
    [InlineData(Type.Threading, Shape.Square, ThreadingStyle.LaydownAcme, GroovingStyle.DoubleEnd40, "Threading_Acme_Laydown_Thickness", "Threading_Acme_Laydown_CornerRadius", "Threading_Acme_Laydown_Right")]
    [InlineData(Type.Grooving, Shape.Rectangle, ThreadingStyle.TopnotchAcme, GroovingStyle.DoubleEnd40, "Grooving_DoubleEnd40DegreeV_Thickness", "Grooving_DoubleEnd40DegreeV_CornerRadius", "Grooving_DoubleEnd40DegreeV_Right")]
    public void TheTooltipImagesFollowTypeShapeAndStyle(Type type, Shape shape, ThreadingStyle threading, GroovingStyle grooving, string thickness, string cornerRadius, string cuttingSideRight)
    {
        var designer = Open();
        designer.TypeOption = type;
        designer.ShapeOption = shape;
        designer.ThreadingStyleOption = threading;
        designer.GroovingStyleOption = grooving;

        Assert.Equal(thickness, designer.ThicknessToolTipImageKey);
        Assert.Equal(cornerRadius, designer.CornerRadiusToolTipImageKey);
        Assert.Equal(cuttingSideRight, designer.CuttingSideRightToolTipImageKey);
    }

    [Fact]
    public void TheCutWidthIsShownOnlyForACustomGroovingInsertAndAParametricOneIsReadOnly()
    {
        var designer = Open();
        designer.TypeOption = Type.Grooving;
        Assert.False(designer.IsCutWidthDimensionVisible);
        m_Changed.Clear();

        // The cut width shows only when the type is Grooving and the definition is Custom; the
        // host-side definition change raises both IsCutWidthDimensionVisible and
        // CutWidthToolTipImageKey.
        m_Host["DefinitionOption"] = Definition.Custom;
        Assert.True(designer.IsCutWidthDimensionVisible);
        Assert.Contains("IsCutWidthDimensionVisible", m_Changed);
        Assert.Contains("CutWidthToolTipImageKey", m_Changed);
        // With no grooving style chosen, the cut-width key is Grooving_DoubleEndSquare_CutWidth.
        Assert.Equal("Grooving_DoubleEndSquare_CutWidth", designer.CutWidthToolTipImageKey);

        Assert.False(designer.IsInsertParametersReadOnly);
        // Parametric makes the insert parameters read-only and hides the cut width again.
        designer.EnumDefinitionOptionCommand.Execute("Parametric");
        Assert.True(designer.IsInsertParametersReadOnly);
        Assert.False(designer.IsCutWidthDimensionVisible);
    }

    [Fact]
    public void AManufacturerOrGradeIsAddedOnlyOnceItHasANameAndCancellingClearsIt()
    {
        var designer = Open();
        Assert.False(designer.AddManufacturerCommand.CanExecute(null));
        Assert.False(designer.AddGradeCommand.CanExecute(null));

        designer.AddManufacturerName = "Acme";
        designer.AddManufacturerCommand.Execute(null);
        designer.AddGradeName = "K10";
        // Cancel clears the typed grade name without a host call, and DeleteManufacturer forwards
        // its parameter, here the number 2, as given.
        designer.CancelAddGradeCommand.Execute(null);
        designer.DeleteManufacturerCommand.Execute(2);

        Assert.Equal(new (string, object)[] { ("AddManufacturer", "Acme"), ("DeleteManufacturer", 2) }, m_Host.Invoked);
        Assert.Equal(string.Empty, designer.AddGradeName);
        Assert.False(designer.AddGradeCommand.CanExecute(null));
    }

    [Fact]
    public void TheAddPopupRenamesTheEditedRowThenClosesAndForgetsIt()
    {
        var designer = Open();
        m_Host.Child("GradeReferences").Items.Add(new HostModel());
        m_Host.Child("GradeReferences").Items.Add(new HostModel());

        // Editing row 1 and then adding gives EditGrade with (1, "K10"); the next add is a plain
        // add, and afterwards the popup is closed and the name cleared.
        designer.EditGradeCommand.Execute(designer.GradeReferences[1]);
        Assert.True(designer.IsAddGradePopupOpen);
        designer.AddGradeName = "K10";
        designer.AddGradeCommand.Execute(null);
        designer.AddGradeName = "P25";
        designer.AddGradeCommand.Execute(null);

        Assert.Equal(new (string, object)[] { ("EditGrade", (1, "K10")), ("AddGrade", "P25") }, m_Host.Invoked);
        Assert.False(designer.IsAddGradePopupOpen);
        Assert.Equal(string.Empty, designer.AddGradeName);
    }

    [Fact]
    public void AnUnknownOptionNameIsRefused()
    {
        var designer = Open();
        designer.EnumTypeOptionCommand.Execute("Threading");
        // The cutting-side member is RightHanded, so "Right" fails to parse with
        // ArgumentException, leaving the cutting side at RightHanded and the type as set.
        Assert.Throws<System.ArgumentException>(() => designer.EnumCuttingSideOptionCommand.Execute("Right"));
        Assert.Equal(Type.Threading, designer.TypeOption);
        Assert.Equal(CuttingSide.RightHanded, designer.CuttingSideOption);
    }

    [Fact]
    public void DisposalReleasesItsPartsAndStopsFollowingTheParameters()
    {
        var designer = Open();
        DesignerParametersViewModel parameters = designer.DesignerParameters;
        var command = designer.OptimizeInsertCommand;

        // Disposal also disposes the nested parameters, so their FeedRate is null; it nulls values
        // such as EndAngle, disables the command taken earlier, and leaves later host changes
        // unraised.
        designer.Dispose();
        m_Changed.Clear();
        m_Host.Child("DesignerParameters").Child("FeedRate")["Value"] = 1.0;
        m_Host["TypeOption"] = Type.Grooving;

        Assert.Null(designer.DesignerParameters);
        Assert.Null(parameters.FeedRate);
        Assert.Null(designer.EndAngle);
        Assert.False(command.CanExecute(null));
        Assert.Empty(m_Changed);
    }
}
