using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using sellaRex.FacturX.Core.D22B;

namespace sellaRex.FacturX.Core;

/// <summary>
/// Null arguments throw ArgumentNullException. XML that does not fit the model makes XmlSerializer
/// throw InvalidOperationException.
/// </summary>
public static class FacturXXmlSerializer
{
    /// <summary>
    /// Deserialize a UN/CIIv22b XML structure into a strongly type .NET object 
    /// </summary>
    public static CrossIndustryInvoiceType? Deserialize(Stream stream)
    {
        if (stream == null) throw new ArgumentNullException(nameof(stream));
        return Deserialize<CrossIndustryInvoiceType>(stream);
    }
    /// <summary>
    /// Deserialize a UN/CIIv22b XML structure into a strongly type .NET object
    /// </summary>
    public static CrossIndustryInvoiceType? Deserialize(BinaryData binaryData)
    {
        if (binaryData == null) throw new ArgumentNullException(nameof(binaryData));
        return Deserialize<CrossIndustryInvoiceType>(binaryData);
    }
    /// <summary>
    /// A new XmlSerializer is created on each call. Seekable streams are rewound; others are read
    /// from their current position.
    /// </summary>
    private static TModel? Deserialize<TModel>(Stream stream)
    {
        var serializer = new XmlSerializer(typeof(TModel));
        
        if (stream.CanSeek) stream.Position = 0;
        using var reader = XmlReader.Create(stream);
        return (TModel?)serializer.Deserialize(reader);
    }
    
    private static TModel? Deserialize<TModel>(BinaryData binaryData)
    {
        using var stream = binaryData.ToStream();
        return Deserialize<TModel>(stream);
    }
}
