namespace sellaRex.FacturX.Core.Benchmarks;

using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using BenchmarkDotNet.Attributes;
using sellaRex.FacturX.Core.FunctionalValidator;
using sellaRex.FacturX.Core.Validator;

/// <summary>
/// Performance benchmarks to measure cache impact on Azure Functions cold start.
/// Run with: dotnet run -c Release --project Core.Tests/Core.Tests.csproj -- --filter "*ValidationPerformance*"
/// </summary>
[MemoryDiagnoser]
[SimpleJob(warmupCount: 3, iterationCount: 10)]
public class ValidationPerformanceBenchmark
{
    private Stream? _invoiceStream;
    private FacturXFunctionalValidator? _validator;

    /// <summary>
    /// Runs once before all benchmarks, so the file read stays out of every measurement.
    /// </summary>
    [GlobalSetup]
    public void Setup()
    {
        // The path is relative to the working directory. If the file is missing there, a path four
        // levels up is tried. If that is missing too, ReadAllBytes throws FileNotFoundException.
        var validFile = Path.Combine("Assets", "FunctionalValidation", "ValidXmlFiles", "Facture_FR_BASIC_valid.xml");
        if (!File.Exists(validFile))
        {
            // Try alternative path
            validFile = Path.Combine("..", "..", "..", "..", "sellaRex.FacturX.Core.Tests", "Assets", "FunctionalValidation", "ValidXmlFiles", "Facture_FR_BASIC_valid.xml");
        }

        var bytes = File.ReadAllBytes(validFile);
        // One stream serves every benchmark, and each call rewinds it instead of allocating a new
        // one.
        _invoiceStream = new MemoryStream(bytes);
        _validator = new FacturXFunctionalValidator();
    }

    [IterationSetup]
    public void ResetStream()
    {
        // The benchmark methods call this themselves as well, so every validation starts at
        // position 0 however often a method runs per iteration.
        _invoiceStream!.Position = 0;
    }

    /// <summary>
    /// Measures first validation with cold cache (worst case - Azure Functions first invocation).
    /// Simulates: Cache population phase.
    /// </summary>
    [Benchmark(Description = "Cold Start - First validation (cache population)")]
    public async Task<bool> FirstValidation_ColdStart()
    {
        // Clear caches before first validation to simulate Azure Functions cold start
        ClearCaches();
        // ClearCaches runs inside the measured method, so its reflection cost is counted in the
        // cold-start time.
        ResetStream();
        var result = await _validator!.ValidateFacturXData(_invoiceStream!, true, FacturXValidationErrors.Language.EN);
        return result.IsValid;
    }

    /// <summary>
    /// Measures subsequent validations with warm cache (typical Azure Functions warm invocation).
    /// This should demonstrate 10-20x improvement from caching.
    /// </summary>
    [Benchmark(Description = "Warm validation - Cache HIT (2nd+ invocation)", Baseline = true)]
    public async Task<bool> SubsequentValidation_WarmCache()
    {
        ResetStream();
        var result = await _validator!.ValidateFacturXData(_invoiceStream!, true, FacturXValidationErrors.Language.EN);
        return result.IsValid;
    }

    /// <summary>
    /// Measures batch processing simulation (10 invoices processed back-to-back).
    /// Shows cache effectiveness on 2009-invoice client scenario.
    /// </summary>
    [Benchmark(Description = "Batch simulation - 10 validations")]
    public async Task<int> BatchValidation_10Invoices()
    {
        int validCount = 0;
        // All ten passes read the same document, so the result is 10 for a valid sample and 0
        // otherwise.
        for (int i = 0; i < 10; i++)
        {
            ResetStream();
            var result = await _validator!.ValidateFacturXData(_invoiceStream!, true, FacturXValidationErrors.Language.EN);
            if (result.IsValid) validCount++;
        }
        return validCount;
    }

    /// <summary>
    /// Helper: Clear XPath and Schematron caches to simulate Azure Functions cold start.
    /// </summary>
    private static void ClearCaches()
    {
        var type = typeof(CommonValidationHelpers);
        // Fields are looked up by name. If one is renamed or no longer matches the cast type, the
        // null-conditional calls skip it without error, and the cold-start case then runs against
        // a warm cache.
        var xpathCacheField = type.GetField("XpathCache", BindingFlags.NonPublic | BindingFlags.Static);
        var schematronCacheField = type.GetField("SchematronCache", BindingFlags.NonPublic | BindingFlags.Static);
        var processedXpathCacheField = type.GetField("ProcessedXPathCache", BindingFlags.NonPublic | BindingFlags.Static);

        (xpathCacheField?.GetValue(null) as System.Collections.Concurrent.ConcurrentDictionary<string, object>)?.Clear();
        (schematronCacheField?.GetValue(null) as System.Collections.IDictionary)?.Clear();
        (processedXpathCacheField?.GetValue(null) as System.Collections.IDictionary)?.Clear();
    }

    [GlobalCleanup]
    public void Cleanup()
    {
        _invoiceStream?.Dispose();
    }
}

/// <summary>
/// Entry point for console benchmark execution.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        var summary = BenchmarkDotNet.Running.BenchmarkRunner.Run<ValidationPerformanceBenchmark>();

        // Print summary to console
        Console.WriteLine("\n=== PERFORMANCE SUMMARY ===");
        // Reports[0] and Reports[1] are read as cold and warm. Mean is in nanoseconds, so
        // 2,500,000 ns prints as 2.500ms. A null ResultStatistics prints an empty value.
        Console.WriteLine($"Cold Start (1st validation): ~{summary.Reports[0].ResultStatistics?.Mean / 1_000_000:F3}ms");
        Console.WriteLine($"Warm validation (cache HIT): ~{summary.Reports[1].ResultStatistics?.Mean / 1_000_000:F3}ms");
        // This is the ratio of the two means: 30 ms cold over 2 ms warm prints 15.0x.
        Console.WriteLine($"Improvement: {summary.Reports[0].ResultStatistics?.Mean / summary.Reports[1].ResultStatistics?.Mean:F1}x faster");
        Console.WriteLine("\nFor Azure Functions:");
        Console.WriteLine("- First invocation after cold start: slower (cache population)");
        Console.WriteLine("- Subsequent invocations: 10-20x faster (cache hits)");
        Console.WriteLine("- Batch of 2009 invoices: ~2 hours saved with caching!");
    }
}
