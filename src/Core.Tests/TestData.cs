using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FeatureManagement;
using sellaRex.FacturX.Core.Configuration;

namespace sellaRex.FacturX.Core.Tests;

/// <summary>The container as a caller builds it, and the test documents.</summary>
internal static class TestData
{
    /// <summary>
    /// Builds the container the way a caller would, with the feature flags read from configuration.
    /// By default the additional validators are on, and the processing-instruction and
    /// addressing-line checks are off.
    /// </summary>
    public static IServiceProvider Services(bool additionalValidators = true, bool validateProcessingInstruction = false,
        bool validateAddressingline = false)
    {
        // The flags arrive as the strings "True" or "False" from bool.ToString.
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["FeatureManagement:AdditionalFacturXValidator"] = additionalValidators.ToString(),
            ["FeatureManagement:ValidateProcessingInstruction"] = validateProcessingInstruction.ToString(),
            ["FeatureManagement:ValidateAddressingline"] = validateAddressingline.ToString()
        }).Build();

        var services = new ServiceCollection();
        services.AddSingleton<IConfiguration>(configuration);
        services.AddFeatureManagement();
        services.AddLogging();
        services.AddFacturXValidation();
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// A new container is built on each call, so flag settings never carry over from one test to
    /// another.
    /// </summary>
    public static T Get<T>(bool additionalValidators = true, bool validateProcessingInstruction = false,
        bool validateAddressingline = false) where T : notnull
        => Services(additionalValidators, validateProcessingInstruction, validateAddressingline).GetRequiredService<T>();

    /// <summary>A test document, changed by the given edits: each one replaces text the document holds.</summary>
    public static MemoryStream Document(string path, params (string From, string To)[] edits)
    {
        // Edits apply in order, each to the text left by the ones before. Every occurrence is
        // replaced, not only the first.
        var text = File.ReadAllText(path);
        foreach (var (from, to) in edits)
        {
            // Fails the test when an edit's text is absent, so a stale edit cannot pass silently.
            if (!text.Contains(from, StringComparison.Ordinal))
            {
                throw new ArgumentException($"'{from}' is not in {path}");
            }

            text = text.Replace(from, to, StringComparison.Ordinal);
        }

        return new MemoryStream(Encoding.UTF8.GetBytes(text));
    }

    /// <summary>A test document as a request body gives it: read once, from the start, with no seeking.</summary>
    public static Stream Unseekable(string path)
    {
        var compressed = new MemoryStream();
        // leaveOpen keeps the compressed buffer usable after disposing the writer, which flushes
        // the last compressed block.
        using (var gzip = new GZipStream(compressed, CompressionLevel.Fastest, leaveOpen: true))
        {
            gzip.Write(File.ReadAllBytes(path));
        }

        // Rewinds so that decompression reads from the first byte. A decompressing GZipStream
        // cannot seek, just like a request body.
        compressed.Position = 0;
        return new GZipStream(compressed, CompressionMode.Decompress);
    }

    /// <summary>Edits given in a theory's data as from, to, from, to...</summary>
    public static (string From, string To)[] Pairs(string[] edits) => edits.Chunk(2).Select(p => (p[0], p[1])).ToArray();
}
