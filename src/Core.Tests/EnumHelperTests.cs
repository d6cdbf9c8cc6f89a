/*
 * Checks that EnumHelper converts enum members to and from their XmlEnum names in both directions.
 */
using System.Xml.Serialization;
using Xunit;

namespace sellaRex.FacturX.Core.Tests;

public class EnumHelperTests
{
    public enum UnitCode
    {
        [XmlEnum("C62")] Unit,
        [XmlEnum("KGM")] Kilogram,
        Undeclared
    }

    [Fact]
    public void XmlEnumNamesMapBothWays()
    {
        Assert.Equal("KGM", EnumHelper.GetXmlEnumValue(UnitCode.Kilogram));
        Assert.Equal(UnitCode.Kilogram, EnumHelper.GetEnumFromXmlValue<UnitCode>("KGM"));
        Assert.Equal("Undeclared", EnumHelper.GetXmlEnumValue(UnitCode.Undeclared));
        Assert.Equal(UnitCode.Undeclared, EnumHelper.GetEnumFromXmlValue<UnitCode>("Undeclared"));
        // An unknown XML value falls back to Unit, which is both the first member and
        // default(UnitCode).
        Assert.Equal(UnitCode.Unit, EnumHelper.GetEnumFromXmlValue<UnitCode>("XXX"));
        Assert.Equal("B2B", EnumHelper.GetXmlEnumValue(sellaRex.FacturX.Core.CIIExtensions.CIIProcessingInstruction.B2B));
    }
}
