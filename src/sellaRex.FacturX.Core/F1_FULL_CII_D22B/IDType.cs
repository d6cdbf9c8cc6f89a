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
public class IDType
{
    private string schemeIDField;

    private string schemeNameField;

    private string schemeAgencyIDField;

    private string schemeAgencyNameField;

    private string schemeVersionIDField;

    private string schemeDataURIField;

    private string schemeURIField;

    private string valueField;

    /// <remarks/>
    [XmlAttribute(DataType = "token")]
    public string schemeID
    {
        get => schemeIDField;
        set => schemeIDField = value;
    }

    /// <remarks/>
    [XmlAttribute]
    public string schemeName
    {
        get => schemeNameField;
        set => schemeNameField = value;
    }

    /// <remarks/>
    [XmlAttribute(DataType = "token")]
    public string schemeAgencyID
    {
        get => schemeAgencyIDField;
        set => schemeAgencyIDField = value;
    }

    /// <remarks/>
    [XmlAttribute]
    public string schemeAgencyName
    {
        get => schemeAgencyNameField;
        set => schemeAgencyNameField = value;
    }

    /// <remarks/>
    [XmlAttribute(DataType = "token")]
    public string schemeVersionID
    {
        get => schemeVersionIDField;
        set => schemeVersionIDField = value;
    }

    /// <remarks/>
    [XmlAttribute(DataType = "anyURI")]
    public string schemeDataURI
    {
        get => schemeDataURIField;
        set => schemeDataURIField = value;
    }

    /// <remarks/>
    [XmlAttribute(DataType = "anyURI")]
    public string schemeURI
    {
        get => schemeURIField;
        set => schemeURIField = value;
    }

    /// <remarks/>
    [XmlText(DataType = "token")]
    public string Value
    {
        get => valueField;
        set => valueField = value;
    }
}
