/*
 * Checks what TypeDescriptor and the converters on symbol properties give a PropertyGrid. That
 * covers names, categories and descriptions, the text shown for a stored code, the code a chosen
 * text becomes, and the lists of standard values. Values, Shown and Choose each build an
 * EditorContext, so the converter gets the same symbol and property a grid would pass. Further
 * tests cover the enum converters, ExpandableSymbolConverter's reduced set, and hiding or removing
 * properties by category attribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GeographicModule.VectorGraphics;
using GeographicModule.VectorGraphics.GraphicsObjects.Military;
using GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols;
using Xunit;

namespace Tests
{
  // Jobs L3, L8, L9: what a PropertyGrid shows of a symbol and the value lists it offers.
  public class SymbolPropertyGridTests
  {
    /// <summary>
    /// xUnit runs this before each test, so every symbol is built with the configuration loaded.
    /// </summary>
    public SymbolPropertyGridTests()
    {
      Symbol.InitConfig(AppDomain.CurrentDomain.BaseDirectory);
    }

    private static string[] Values(Symbol symbol, string property)
    {
      EditorContext context = new EditorContext(symbol, property);
      // Standard values go through ToString, so they read as stored codes such as REAL, not as
      // shown names.
      return context.PropertyDescriptor.Converter.GetStandardValues(context).Cast<object>().Select(v => v.ToString()).ToArray();
    }

    private static string Shown(Symbol symbol, string property)
    {
      EditorContext context = new EditorContext(symbol, property);
      // Turns the stored code into the shown name, such as HO into Hostile.
      return context.PropertyDescriptor.Converter.ConvertToString(context, context.PropertyDescriptor.GetValue(symbol));
    }

    private static void Choose(Symbol symbol, string property, string text)
    {
      EditorContext context = new EditorContext(symbol, property);
      // ConvertFromString maps a shown name back to its code, which SetValue then stores.
      context.PropertyDescriptor.SetValue(symbol, context.PropertyDescriptor.Converter.ConvertFromString(context, text));
    }

    [Fact]
    public void L3_PropertiesAreShownAndEditedThroughTheirNamesAndLists()
    {
      Unit unit = (Unit)Symbol.FromApp6SymbolId("SHGPUCA----E---");
      PropertyDescriptor size = TypeDescriptor.GetProperties(unit)["UnitSize"];
      Assert.Equal("Echelon", size.DisplayName);
      Assert.Equal("Military", size.Category);
      Assert.Equal("Size of the unit (field B)", size.Description);
      Assert.Equal("Zoom factor", TypeDescriptor.GetProperties(unit)["SizeModificator"].DisplayName);

      Assert.Equal("Hostile", Shown(unit, "Affiliation"));
      // Company comes from the twelfth letter E; Code and ConfigureSymbol show only (symbol) and
      // (settings).
      Assert.Equal("Company", Shown(unit, "UnitSize"));
      Assert.Equal("Present", Shown(unit, "Status"));
      Assert.Equal("No", Shown(unit, "Emergency"));
      Assert.Equal("Unknown", Shown(unit, "OperationalStatus"));
      Assert.Equal("(symbol)", Shown(unit, "Code"));
      Assert.Equal("(settings)", Shown(unit, "ConfigureSymbol"));

      Choose(unit, "Affiliation", "Neutral");
      Choose(unit, "UnitSize", "Battalion group");
      Choose(unit, "Status", "Anticipated or planned");
      Choose(unit, "Dummy", "Yes");
      Choose(unit, "Hq", "Yes");
      Choose(unit, "Emergency", "Yes");
      Choose(unit, "Reinforcement", "Reinforced");
      Choose(unit, "OperationalStatus", "Substantially operational");
      Choose(unit, "OperationalStatusQualifier", "Lightly damaged");
      // Each name is stored as its code and Emergency as a bool; Reinforcement is read back as
      // field F.
      Assert.Equal(new object[] { "NEUTRL", "BNG", "ANTPLN", "YES", "YES", true, "REIN", "SOPS", "LGTDAM" },
        new object[] { unit.Affiliation, unit.UnitSize, unit.Status, unit.Dummy, unit.Hq, unit.Emergency, unit["F"], unit.OperationalStatus, unit.OperationalStatusQualifier });
    }

    [Theory]
    [InlineData("SFGPUCI--------", "Affiliation")]
    [InlineData("SFGPEVAT-------", "Affiliation")]
    [InlineData("SFGPIR---------", "Affiliation")]
    [InlineData("SFAPMF---------", "Affiliation")]
    [InlineData("GFOPV----------", "Affiliation")]
    public void EveryTypeOffersEveryAffiliationThatCodesGive(string id, string property)
    {
      // These nine codes, in this order, for every type: the ones that the affiliation letters in
      // SymbolFromCodeTests decode to.
      Assert.Equal(new[] { "PENDNG", "UNK", "AFR", "FR", "NEUTRL", "SUSPCT", "HO", "JOKER", "FAKER" }, Values(Symbol.FromApp6SymbolId(id), property));
    }

    [Fact]
    public void ValueListsHoldEveryCodeTheSymbolsUse()
    {
      Unit unit = new Unit();
      Assert.Equal(new[] { "REAL", "ANTPLN" }, Values(unit, "Status"));
      Assert.Equal(new[] { "YES", "NO" }, Values(unit, "Dummy"));
      Assert.Equal(new[] { "YES", "NO" }, Values(unit, "Hq"));
      Assert.Equal(new[] { "True", "False" }, Values(unit, "Emergency"));
      // Subset requires these codes to be offered but lets the list hold more.
      Assert.Subset(new HashSet<string>(Values(unit, "UnitSize")), new HashSet<string> { "NOS", "TEAM", "SQUAD", "SECT", "PLT", "COY", "BN", "RGT", "BDE", "DIV", "CORPS", "ARMY", "AG", "REGION", "COYG", "BNG", "BATGRP", "BDEGRP", "TSKEL" });
      Assert.Subset(new HashSet<string>(Values(new Equipment(), "Mobility")), new HashSet<string> { "NONE", "WHL", "WHLCC", "TRC", "SEMI", "TWD", "RAIL", "SNOW", "SNOWTW", "ANIM", "SEASUR", "AMPH" });
      Assert.Equal(new[] { "NORM", "REIN", "DETD", "RIDT" }, Values(unit, "Reinforcement"));
      Assert.Subset(new HashSet<string>(Values(unit, "EvalFuel")), new HashSet<string> { "NKN", "OPR", "SOPS", "MOPS", "NOP", "TNOPS" });
      foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(unit))
        if (property.Converter is XmlCodeConverter)
          Assert.NotEmpty(Values(unit, property.Name));
    }

    [Fact]
    public void L8_MilitaryEnumsInTheOrderRegistered()
    {
      StatusConverter status = new StatusConverter(typeof(Status));
      // Standard values follow the converter's registration order, anticipated before present.
      Assert.Equal(new object[] { Status.AnticipatedOrPlanned, Status.PresentOrConfirmed }, status.GetStandardValues().Cast<object>());
      Assert.Equal("Present or confirmed", status.ConvertToString(Status.PresentOrConfirmed));
      Assert.Equal(Status.AnticipatedOrPlanned, status.ConvertFromString("Anticipated or planned"));

      NbcEventTypeConverter nbc = new NbcEventTypeConverter(typeof(NbcEventType));
      Assert.Equal("Nuclear detonation ground zero", nbc.ConvertToString(NbcEventType.Nuc));
      Assert.Equal(NbcEventType.Chem, nbc.ConvertFromString("Chemical"));
      Assert.Equal(NbcEventType.Bio, nbc.ConvertFromString("Bio"));

      Assert.Equal(new object[] { Affiliation.Own, Affiliation.Enemy }, new AffiliationConverter(typeof(Affiliation)).GetStandardValues().Cast<object>());
      Assert.Equal(4, new MineFieldTypeConverter(typeof(MineFieldType)).GetStandardValues().Count);
    }

    [Fact]
    public void L9_ExpandedSymbolShowsOnlyMilitaryAndVisualProperties()
    {
      PropertyDescriptorCollection properties = new ExpandableSymbolConverter().GetProperties(null, new Unit(), null);
      string[] names = properties.Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
      Assert.Contains("UnitSize", names);
      Assert.Contains("SizeModificator", names);
      Assert.DoesNotContain("OperationalStatus", names);
      Assert.DoesNotContain("EvaluationRating", names);
      // Every property left is Military or Visual, so status and report fields such as
      // OperationalStatus drop out.
      Assert.All(properties.Cast<PropertyDescriptor>(), p => Assert.Contains(p.Category, new[] { "Military", "Visual" }));
    }

    [Fact]
    public void HiddenAndRemovedProperties()
    {
      Unit unit = new Unit();
      // Properties in ReportCategory, EvaluationRating among them, disappear from TypeDescriptor
      // while UnitSize stays.
      unit.HideAttributes = new List<Attribute[]> { new Attribute[] { new SRCategoryAttribute("ReportCategory") } };
      PropertyDescriptorCollection shown = TypeDescriptor.GetProperties(unit);
      Assert.Null(shown["EvaluationRating"]);
      Assert.NotNull(shown["UnitSize"]);

      // AttributesRemove drops StatusCategory properties as well; AttributesRestore then brings
      // back both removed and hidden ones.
      unit.AttributesRemove(new SRCategoryAttribute("StatusCategory"));
      Assert.Null(TypeDescriptor.GetProperties(unit)["OperationalStatus"]);
      Assert.NotNull(TypeDescriptor.GetProperties(unit)["UnitSize"]);

      unit.AttributesRestore();
      Assert.NotNull(TypeDescriptor.GetProperties(unit)["EvaluationRating"]);
      Assert.NotNull(TypeDescriptor.GetProperties(unit)["OperationalStatus"]);
    }
  }
}
