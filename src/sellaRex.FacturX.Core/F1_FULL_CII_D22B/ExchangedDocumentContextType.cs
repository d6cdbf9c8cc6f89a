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
[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
public class ExchangedDocumentContextType
{
    private DocumentContextParameterType businessProcessSpecifiedDocumentContextParameterField;

    private DocumentContextParameterType guidelineSpecifiedDocumentContextParameterField;

    /// <remarks/>
    public DocumentContextParameterType BusinessProcessSpecifiedDocumentContextParameter
    {
        get => businessProcessSpecifiedDocumentContextParameterField;
        set => businessProcessSpecifiedDocumentContextParameterField = value;
    }

    /// <remarks/>
    public DocumentContextParameterType GuidelineSpecifiedDocumentContextParameter
    {
        get => guidelineSpecifiedDocumentContextParameterField;
        set => guidelineSpecifiedDocumentContextParameterField = value;
    }
}
