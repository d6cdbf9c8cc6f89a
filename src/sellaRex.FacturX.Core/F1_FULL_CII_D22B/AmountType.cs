using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.F1_FULL_CII_D22B;

/// <remarks/>
[GeneratedCode("xsd", "4.8.9037.0")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
public class AmountType
{
    private string currencyIDField;

    private string currencyCodeListVersionIDField;

    private decimal valueField;

    /// <remarks/>
    [XmlAttribute(DataType = "token")]
    public string currencyID
    {
        get => currencyIDField;
        set => currencyIDField = value;
    }

    /// <remarks/>
    [XmlAttribute(DataType = "token")]
    public string currencyCodeListVersionID
    {
        get => currencyCodeListVersionIDField;
        set => currencyCodeListVersionIDField = value;
    }

    /// <remarks/>
    [XmlText]
    public decimal Value
    {
        get => valueField;
        set => valueField = value;
    }
}
