/*
 * Tests saving a military unit symbol three ways: as an XML fragment from WriteXml, as a text
 * stream from GetTextStream read back by Unit.FromTextStream, and by copying parameters with
 * SetParams and Symbol.CopyParams. The XML checks wrap the fragment in a root element so XPath can
 * query it. The text-stream checks cover how keyed lines are split and what an empty stream gives.
 */
using System.IO;
using System.Reflection;
using System.Xml;
using GeographicModule.VectorGraphics.GraphicsObjects.Military.Symbols;
using Xunit;

namespace Tests
{
  // Job L7: a symbol's XML, a unit's text stream and back, copying parameters.
  public class SymbolSavingTests
  {
    [Fact]
    public void L7_WriteXmlAndTextStreamAndCopyParams()
    {
      // The asserts below check what FromApp6SymbolId derives from this id: affiliation HO, status
      // REAL, code GUCA and unit size PLT.
      Unit unit = (Unit)Symbol.FromApp6SymbolId("SHGPUCA----D---");
      unit.Designation = "2/41";
      unit.StaffComments = "on the move";

      StringWriter text = new StringWriter();
      // Fragment conformance lets WriteXml emit several sibling top-level elements, which the
      // default document level would reject after the first.
      using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
        unit.WriteXml(writer);
      XmlDocument xml = new XmlDocument();
      // Wrapping the output in an s element gives it one root, so LoadXml accepts it and each
      // XPath path can start at s.
      xml.LoadXml("<s>" + text + "</s>");
      Assert.Equal("HO", xml.SelectSingleNode("s/military/@aff").Value);
      Assert.Equal("REAL", xml.SelectSingleNode("s/military/@status").Value);
      Assert.Equal("GUCA", xml.SelectSingleNode("s/symbol/@code").Value);
      Assert.Equal("2/41", xml.SelectSingleNode("s/field[@id='T']/@value").Value);
      Assert.Equal("PLT", xml.SelectSingleNode("s/field[@id='B']/@value").Value);
      // This unit never had a UnitId set, and no unit element is written for it.
      Assert.Null(xml.SelectSingleNode("s/unit"));

      Unit restored = Unit.FromTextStream(unit.GetTextStream());
      Assert.Equal("GUCA", restored.Code);
      Assert.Equal("HO", restored.Affiliation);
      Assert.Equal("PLT", restored.UnitSize);
      Assert.Equal("2/41", restored.Designation);
      Assert.Equal("on the move", restored.StaffComments);

      Unit copy = new Unit();
      copy.HigherFormation = "41 BDE";
      copy.SetParams(unit);
      Assert.Equal("GUCA", copy.Code);
      Assert.Equal("HO", copy.Affiliation);
      Assert.Equal("2/41", copy.Designation);
      // A field that the source does not hold is not kept on the copy.
      Assert.Equal("", copy.HigherFormation);
    }

    [Fact]
    public void XmlRestoresTheFieldsAndTheUnitIdThatTheTextStreamKeeps()
    {
      XmlDocument xml = new XmlDocument();
      xml.LoadXml("<s><military aff='FR' status='REAL' /><symbol code='GUCI' /><field id='B' value='COY' /><field id='T' value='1/11' /><unit id='U7' /></s>");
      Unit unit = new Unit();
      // ApplyXml is non-public on Symbol, so it is reached by reflection and given the root
      // element holding the same element shapes WriteXml produces.
      typeof(Symbol).GetMethod("ApplyXml", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(unit, new object[] { xml.DocumentElement });
      Assert.Equal(new[] { "COY", "1/11", "U7" }, new[] { unit.UnitSize, unit.Designation, unit.UnitId });

      Unit restored = Unit.FromTextStream(unit.GetTextStream());
      Assert.Equal("U7", restored.UnitId);
      restored.Designation = "2/11";
      // Editing Designation clears UnitId, so the restored id does not outlive a change to that
      // field.
      Assert.Equal("", restored.UnitId);
    }

    [Fact]
    public void TextStreamKeepsColonsInValuesAndSkipsLinesWithoutKey()
    {
      // Keyed lines split at the first colon only, so W:12:30Z keeps 12:30Z as DateTime, and a
      // line with no colon stores nothing the indexer returns.
      Unit unit = Unit.FromTextStream("GUCI\n\nFR\nANTPLN\nW:12:30Z\nnocolon\n:x\n");
      Assert.Equal("12:30Z", unit.DateTime);
      Assert.Equal("ANTPLN", unit.Status);
      Assert.Equal("GUCI", unit.Code);
      Assert.Equal("", unit["nocolon"]);
    }

    [Fact]
    public void EmptyTextStreamGivesDefaultUnit()
    {
      // An empty stream still yields a unit whose Code is GU.
      Assert.Equal("GU", Unit.FromTextStream("").Code);
    }

    [Fact]
    public void CopyParamsCarriesZoomStatusAndAffiliation()
    {
      Air from = new Air();
      from.Affiliation = "NEUTRL";
      from.Status = "ANTPLN";
      from.SizeModificator = 1.5f;
      Air to = new Air();
      Symbol.CopyParams(from, to);
      Assert.Equal("NEUTRL", to.Affiliation);
      Assert.Equal("ANTPLN", to.Status);
      // Size is derived from the copied SizeModificator, and 1.5 gives 105 here.
      Assert.Equal(105, to.Size);
    }
  }
}
