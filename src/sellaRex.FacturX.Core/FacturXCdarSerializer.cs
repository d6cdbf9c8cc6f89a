/*
 * Reads and writes cross-domain acknowledgement and response documents with one shared
 * XmlSerializer. On output it declares the UN/CEFACT namespaces under the prefixes rsm, ram, udt
 * and qdt. The prefix table is built once, when the type is initialized, by walking the model's
 * public properties and collecting namespaces from XmlType and XmlRoot attributes. The BinaryData
 * overloads delegate to the stream-based ones. The async variants buffer through a MemoryStream
 * and run the serializer synchronously on that buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using sellaRex.FacturX.Core.CDAR;

namespace sellaRex.FacturX.Core;

public static class FacturXCdarSerializer
{
    /// <summary>
    /// Created once and reused, because building an XmlSerializer for a type generates
    /// serialization code, which is costly to repeat on each call.
    /// </summary>
    private static readonly XmlSerializer CdarSerializer = new XmlSerializer(typeof(CrossDomainAcknowledgementAndResponseType));
    private static readonly XmlSerializerNamespaces CdarNamespaces = BuildNamespaces();

    private static XmlSerializerNamespaces BuildNamespaces()
    {
        // Any namespace found in the model but missing from this table gets a numbered prefix. The
        // numbers follow the enumeration order of the collected HashSet, which is not a defined
        // order.
        var preferred = new Dictionary<string, string>
        {
            ["urn:un:unece:uncefact:data:standard:CrossDomainAcknowledgementAndResponse:100"] = "rsm",
            ["urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100"] = "ram",
            ["urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100"] = "udt",
            ["urn:un:unece:uncefact:data:standard:QualifiedDataType:100"] = "qdt"
        };

        var ns = new XmlSerializerNamespaces();
        var counter = 0;
        foreach (var uri in CollectXmlNamespaces(typeof(CrossDomainAcknowledgementAndResponseType)))
        {
            var prefix = preferred.TryGetValue(uri, out var preferredPrefix)
                ? preferredPrefix
                : $"ns{++counter}";
            ns.Add(prefix, uri);
        }

        return ns;
    }

    private static HashSet<string> CollectXmlNamespaces(Type rootType)
    {
        var visited = new HashSet<Type>();
        var namespaces = new HashSet<string>();

        void Collect(Type type)
        {
            // visited.Add returns false for a type already seen, which stops endless recursion on
            // self-referencing or cyclic model types. Primitives, string and object are not
            // walked.
            if (!visited.Add(type) || type.IsPrimitive || type == typeof(string) || type == typeof(object))
            {
                return;
            }

            var xmlTypeAttribute = type.GetCustomAttribute<XmlTypeAttribute>();
            if (xmlTypeAttribute?.Namespace is { Length: > 0 } typeNamespace)
            {
                namespaces.Add(typeNamespace);
            }

            var xmlRootAttribute = type.GetCustomAttribute<XmlRootAttribute>();
            if (xmlRootAttribute?.Namespace is { Length: > 0 } rootNamespace)
            {
                namespaces.Add(rootNamespace);
            }

            // Array properties contribute their element type. Non-class property types, such as
            // enums and structs, are skipped by the IsClass filter.
            foreach (var propertyType in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Select(prop => prop.PropertyType.IsArray  ? prop.PropertyType.GetElementType() : prop.PropertyType)
                         .Where(propType => propType?.IsClass ?? false))
            {
                Collect(propertyType!);
            }
        }

        Collect(rootType);
        return namespaces;
    }

    public static CrossDomainAcknowledgementAndResponseType? Deserialize(Stream stream)
    {
        if (stream == null) throw new ArgumentNullException(nameof(stream));
        // Rewinds a seekable stream so that one just written or partly read is parsed from the
        // start. A non-seekable stream is read from its current position.
        if (stream.CanSeek) stream.Position = 0;
        using var reader = XmlReader.Create(stream);
        return (CrossDomainAcknowledgementAndResponseType?)CdarSerializer.Deserialize(reader);
    }

    public static CrossDomainAcknowledgementAndResponseType? Deserialize(BinaryData binaryData)
    {
        if (binaryData == null) throw new ArgumentNullException(nameof(binaryData));
        using var stream = binaryData.ToStream();
        return Deserialize(stream);
    }

    public static async Task<CrossDomainAcknowledgementAndResponseType?> DeserializeAsync(Stream stream, CancellationToken cancellationToken = default)
    {
        if (stream == null) throw new ArgumentNullException(nameof(stream));
        if (stream.CanSeek) stream.Position = 0;
        using var ms = new MemoryStream();
        // Copies the whole input asynchronously with an 81920-byte buffer, so the I/O honours
        // cancellation. The XML parse then runs synchronously on the in-memory copy.
        await stream.CopyToAsync(ms, 81920, cancellationToken);
        ms.Position = 0;
        using var reader = XmlReader.Create(ms);
        return (CrossDomainAcknowledgementAndResponseType?)CdarSerializer.Deserialize(reader);
    }

    public static void Serialize(CrossDomainAcknowledgementAndResponseType cdar, Stream outputStream)
    {
        if (cdar == null) throw new ArgumentNullException(nameof(cdar));
        if (outputStream == null) throw new ArgumentNullException(nameof(outputStream));
        // UTF8Encoding(false) leaves out the byte order mark, and Indent produces line-broken
        // output.
        var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
        // Disposing the writer flushes it. outputStream stays open because
        // XmlWriterSettings.CloseOutput keeps its default of false.
        using var writer = XmlWriter.Create(outputStream, settings);
        CdarSerializer.Serialize(writer, cdar, CdarNamespaces);
    }

    public static BinaryData Serialize(CrossDomainAcknowledgementAndResponseType cdar)
    {
        if (cdar == null) throw new ArgumentNullException(nameof(cdar));
        using var ms = new MemoryStream();
        Serialize(cdar, ms);
        // ToArray runs after Serialize has returned and its writer has been disposed and flushed,
        // so the bytes hold the complete document.
        return BinaryData.FromBytes(ms.ToArray());
    }

    public static async Task SerializeAsync(CrossDomainAcknowledgementAndResponseType cdar, Stream outputStream, CancellationToken cancellationToken = default)
    {
        if (cdar == null) throw new ArgumentNullException(nameof(cdar));
        if (outputStream == null) throw new ArgumentNullException(nameof(outputStream));
        using (var ms = new MemoryStream())
        {
            Serialize(cdar, ms);
            // Rewinds the buffer after writing; without this, CopyToAsync would start at the end
            // and copy nothing.
            ms.Position = 0;
            await ms.CopyToAsync(outputStream, 81920, cancellationToken);
        }
    }
}
