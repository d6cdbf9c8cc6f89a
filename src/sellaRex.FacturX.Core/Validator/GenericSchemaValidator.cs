/*
 * Builds a compiled XmlSchemaSet from every .xsd file found, including subfolders, under the
 * Schemas folder named by the constructor argument in the assets directory.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Schema;

namespace sellaRex.FacturX.Core.Validator;

internal class GenericSchemaValidator
{
    public XmlSchemaSet Schema { get; } = new();

    public GenericSchemaValidator(string subDir)
    {
        foreach (var xsdFile in Directory.GetFiles(
                     Path.Combine(FacturXHelpers.GetFacturXAssetsDirectory(Assembly.GetExecutingAssembly()), "Schemas",
                         subDir), "*.xsd",
                     SearchOption.AllDirectories))
        {
            // A file whose root declares no namespace starting with urn:un:unece:uncefact: is
            // skipped rather than added.
            var namespaceUri = GetNamespaceUri(xsdFile);
            if (!string.IsNullOrEmpty(namespaceUri))
            {
                Schema.Add(namespaceUri, xsdFile);
            }
        }

        // Compiling once after every file is added lets references between the files resolve
        // together.
        Schema.Compile();
    }

    private static string? GetNamespaceUri(string filePath)
    {
        var xsdDoc = XDocument.Load(filePath);
        var schemaElement = xsdDoc.Root;

        if (schemaElement is not null && schemaElement.Name.LocalName == "schema")
        {
            foreach (var attribute in schemaElement.Attributes())
            {
                // Returns the first matching namespace declaration in attribute order, which is
                // not necessarily the targetNamespace attribute.
                if (attribute.IsNamespaceDeclaration &&
                    attribute.Value.StartsWith("urn:un:unece:uncefact:", StringComparison.InvariantCulture))
                {
                    return attribute.Value;
                }
            }
        }

        return null;
    }
}
