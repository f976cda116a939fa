using System;
using System.Reflection;
using System.Resources;
using PelroLin.UI.Applets;
using PelroLin.UI.Applets.MillHolderDesigner;
using PelroLin.UI.Applets.MillToolDesigner;
using PelroLin.UI.Lathe3DTooling;
using Xunit;

public class StringsTests
{
    [Fact]
    public void EveryStringsClassFindsATextForEachOfItsKeys()
    {
        var classes = new[]
        {
            typeof(SegmentsGridViewStrings), typeof(DesignerViewStrings), typeof(GeometryViewToolTips),
            typeof(ToolViewStrings), typeof(ToolViewToolTips), typeof(TypeEnum), typeof(DetailsPaneParametersEnum),
            typeof(HolderViewToolTips), typeof(MillDetailsPaneParametersEnum), typeof(ToolClearanceViewToolTips),
            typeof(ToolCoolantReferenceEnum), typeof(ToolSetupViewToolTips), typeof(WorkPieceSideConnectionModalViewToolTips),
        };

        foreach (Type strings in classes)
        {
            // Each class loads "<its full name>.resources" and reads the key of a property's name. The
            // set is read directly: a ResourceManager scans the assembly's attributes, and its
            // ThemeInfo is a WPF type, which is not here.
            using var set = new ResourceSet(strings.Assembly.GetManifestResourceStream(strings.FullName + ".resources"));
            foreach (PropertyInfo property in strings.GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (property.PropertyType == typeof(string))
                {
                    Assert.False(string.IsNullOrEmpty(set.GetString(property.Name)), strings.Name + "." + property.Name);
                }
            }
        }
    }
}
