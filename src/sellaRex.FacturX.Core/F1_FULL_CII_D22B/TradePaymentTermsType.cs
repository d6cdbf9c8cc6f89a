using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using sellaRex.FacturX.Core.D22B;

namespace sellaRex.FacturX.Core.F1_FULL_CII_D22B;

/// <remarks/>
[GeneratedCode("xsd", "4.8.9037.0")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
public class TradePaymentTermsType
{
    private DateTimeType dueDateDateTimeField;

    /// <remarks/>
    public DateTimeType DueDateDateTime
    {
        get => dueDateDateTimeField;
        set => dueDateDateTimeField = value;
    }
}
