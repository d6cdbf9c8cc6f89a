/*
 * Validates XML against Factur-X schema sets chosen by a SchemaValidationFormat, building each set
 * on first use and keeping it in a static cache shared by all callers. FromXmlFormat maps a
 * detected Factur-X profile onto a format, and CreateSchemaSet loads the matching folder through
 * GenericSchemaValidator. The two Validate methods apply the set to an XDocument or to a stream.
 * The None format has no schema, so validation then does nothing for a document and only checks
 * well-formedness for a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace sellaRex.FacturX.Core.Validator;

internal static class SchemaValidator
{
    /// <summary>
    /// Guarded by CacheLock because the dictionary is static; a null entry for None is cached like
    /// any other and is not rebuilt.
    /// </summary>
    private static readonly Dictionary<SchemaValidationFormat, XmlSchemaSet> Cache = new();
    private static readonly Object CacheLock = new();

    /// <summary>
    /// Runs synchronously and returns a completed task; failures reach the handler instead of being
    /// thrown.
    /// </summary>
    internal static Task Validate(this XDocument document, ValidationEventHandler validationHandler,
        SchemaValidationFormat schemaId = SchemaValidationFormat.D22B)
    {
        var schemaSet = GetSchemaSet(schemaId);
        if (schemaSet != null)
        {
            document.Validate(schemaSet, validationHandler);
        }

        return Task.CompletedTask;
    }

    internal static void Validate(Stream stream, ValidationEventHandler validationHandler,
        SchemaValidationFormat schemaId)
    {
        var schemaSet = GetSchemaSet(schemaId);
        var settings = new XmlReaderSettings
        {
            DtdProcessing = DtdProcessing.Prohibit,
            XmlResolver = null, // XXE Prevention
            CloseInput = false
        };

        if (schemaSet != null)
        {
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas = schemaSet;
            settings.ValidationEventHandler += validationHandler;
        }

        using var reader = XmlReader.Create(stream, settings);
        // Reading to the end drives the validating reader, and every schema event fires during
        // these reads.
        while (reader.Read())
        {
        }
    }

    private static XmlSchemaSet? GetSchemaSet(SchemaValidationFormat schemaId)
    {
        lock (CacheLock)
        {
            // Building a set reads and compiles schema files, so it happens under the lock at most
            // once per format.
            if (!Cache.TryGetValue(schemaId, out var value))
            {
                value = CreateSchemaSet(schemaId);
                Cache.Add(schemaId, value);
            }

            return value;
        }
    }

    /// <summary>
    /// Extended and ExtendedCtcFr share the Extended schema; an unlisted profile throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static SchemaValidationFormat FromXmlFormat(FacturXFormat profile)
    {
        return profile switch
        {
            FacturXFormat.None => SchemaValidationFormat.None,
            FacturXFormat.Basic => SchemaValidationFormat.Basic,
            FacturXFormat.BasicWL => SchemaValidationFormat.BasicWL,
            FacturXFormat.EN16931 => SchemaValidationFormat.En16931,
            FacturXFormat.Extended or FacturXFormat.ExtendedCtcFr => SchemaValidationFormat.Extended,
            FacturXFormat.F1_FULL_CII_D22B => SchemaValidationFormat.F1_FULL_CII_D22B,
            FacturXFormat.CDAR => SchemaValidationFormat.CDAR,
            _ => throw new ArgumentOutOfRangeException($"Unknown profile value '{profile}'")
        };
    }

    private static XmlSchemaSet? CreateSchemaSet(SchemaValidationFormat schemaId)
    {
        return schemaId switch
        {
            SchemaValidationFormat.None => null,
            SchemaValidationFormat.Basic => new GenericSchemaValidator("BASIC").Schema,
            SchemaValidationFormat.BasicWL => new GenericSchemaValidator("BASICWL").Schema,
            SchemaValidationFormat.En16931 => new GenericSchemaValidator("EN16931").Schema,
            SchemaValidationFormat.Extended => new GenericSchemaValidator("EXTENDED").Schema,
            SchemaValidationFormat.D22B => new GenericSchemaValidator("D22B").Schema,
            SchemaValidationFormat.F1_FULL_CII_D22B => new GenericSchemaValidator("F1_FULL_CII_D22B").Schema,
            SchemaValidationFormat.CDAR => new GenericSchemaValidator("CDAR").Schema,
            SchemaValidationFormat.Flux10 => CreateFlux10SchemaSet(),
            _ => throw new ArgumentOutOfRangeException($"Unknown schema id '{schemaId}'")
        };
    }

    private static XmlSchemaSet CreateFlux10SchemaSet()
    {
        var assetsPath = FacturXHelpers.GetFacturXAssetsDirectory(typeof(SchemaValidator).Assembly);
        var flux10SchemaDirectory = Path.Combine(assetsPath, "Schemas", "FLUX10");

        // The URL resolver lets ereporting.xsd load the schemas it references, and passing null
        // takes the target namespace from the file itself.
        var schemaSet = new XmlSchemaSet { XmlResolver = new XmlUrlResolver() };
        schemaSet.Add(null, Path.Combine(flux10SchemaDirectory, "ereporting.xsd"));

        schemaSet.Compile();

        return schemaSet;
    }
}
