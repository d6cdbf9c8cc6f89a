/*
 * Holds the guideline identifier strings that tell Factur-X profiles apart, a format-to-identifier
 * map, helpers that locate the FacturXAssets folder beside an assembly, a reader that detects the
 * profile from raw invoice XML, and digit checks (a Luhn checksum, and exactly nine or exactly
 * fourteen digits). The identifier constants also feed FacturXExtensions.ParseFormat, so a new
 * profile needs an entry in the map and in both switches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace sellaRex.FacturX.Core;

internal static class FacturXHelpers
{
    public const string BasicIdentifier = "urn:cen.eu:en16931:2017#compliant#urn:factur-x.eu:1p0:basic";
    public const string BasicWLIdentifier = "urn:factur-x.eu:1p0:basicwl";
    public const string EN16931Identifier = "urn:cen.eu:en16931:2017";
    public const string ExtendedIdentifier = "urn:cen.eu:en16931:2017#conformant#urn:factur-x.eu:1p0:extended";
    public const string F1FullCiiD22bIdentifier = "urn.cpro.gouv.fr:1p0:einvoicingextract#Full";
    public const string ExtendedCtcFrIdentifier = "urn:cen.eu:en16931:2017#conformant#urn.cpro.gouv.fr:1p0:extended-ctc-fr";
    
    /// <summary>
    /// Reverse lookup from format to identifier. None and CDAR have no entry, so indexing with them
    /// throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<FacturXFormat, string> Identifiers =
        new()
        {
            { FacturXFormat.Basic, BasicIdentifier },
            { FacturXFormat.BasicWL, BasicWLIdentifier },
            { FacturXFormat.EN16931, EN16931Identifier },
            { FacturXFormat.Extended, ExtendedIdentifier },
            { FacturXFormat.F1_FULL_CII_D22B, F1FullCiiD22bIdentifier },
            { FacturXFormat.ExtendedCtcFr, ExtendedCtcFrIdentifier }
        };
    
    public static string GetAssemblyDirectory(Assembly assembly)
    {
        // CodeBase is a URI, so its path is percent-decoded before Path.GetDirectoryName is
        // applied; a space in a folder name, for example, arrives as %20.
        var uri = new UriBuilder(assembly.CodeBase);
        return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
    }

    public static string GetFacturXAssetsDirectory(Assembly assembly)
    {
        return Path.Combine(GetAssemblyDirectory(assembly), "FacturXAssets");
    }

    /// <summary>
    /// EnsureValidFacturXFormat is used to parse the content of the stream to determine the format of the FacturX content held by the stream.
    /// </summary>
    /// <param name="xmlStream">
    /// Stream containing the XML content.
    /// The stream position is reset to the start after reading.
    /// </param>
    public static FacturXFormat EnsureValidFacturXFormat(Stream xmlStream)
    {
        // Setting Position needs a seekable stream; a non-seekable one throws
        // NotSupportedException here.
        xmlStream.Position = 0;

        XNamespace ram = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100";

        string? identifier;

        using (var reader = XmlReader.Create(xmlStream))
        {
            // Disposing the reader leaves the stream open, because XmlReaderSettings.CloseInput
            // defaults to false; this is what allows Position to be reset below.
            var invoice = XElement.Load(reader);

            // Single throws InvalidOperationException when there is no
            // GuidelineSpecifiedDocumentContextParameter or more than one, or when its ID element
            // is missing or repeated. Only elements in the ram namespace are matched.
            var context = invoice
                .Descendants(ram + "GuidelineSpecifiedDocumentContextParameter")
                .Single();
            
            identifier = context
                .Elements(ram + "ID")
                .Single()
                .Value;
        }
        
        xmlStream.Position = 0;

        // An unknown identifier throws only after the stream has already been rewound.
        return identifier switch
        {
            BasicIdentifier => FacturXFormat.Basic,
            BasicWLIdentifier => FacturXFormat.BasicWL,
            EN16931Identifier => FacturXFormat.EN16931,
            ExtendedIdentifier => FacturXFormat.Extended,
            F1FullCiiD22bIdentifier => FacturXFormat.F1_FULL_CII_D22B,
            ExtendedCtcFrIdentifier => FacturXFormat.ExtendedCtcFr,
            _ => throw new InvalidOperationException(
                $"Cannot handle a FacturX format having type Id '{identifier}'")
        };
    }

    /// <summary>
    /// The $ anchor also matches before a final newline, and .NET's \d accepts any Unicode decimal
    /// digit. IgnoreCase has no effect on digits, and the one-second timeout bounds the time spent
    /// matching.
    /// </summary>
    private static readonly Regex NineDigitsRegEx = new("^\\d{9}$", RegexOptions.Compiled | RegexOptions.IgnoreCase, TimeSpan.FromSeconds(1));
    private static readonly Regex FourteenDigitsRegEx = new("^\\d{14}$", RegexOptions.Compiled | RegexOptions.IgnoreCase, TimeSpan.FromSeconds(1));

    /// <summary>
    /// Returns true for a string of digits passing the Luhn checksum
    /// </summary>
    [SuppressMessage("CodeQuality", "IDE0051:Supprimer les membres privés inutilisés", Justification = "False positive due to isNumber implict use")]
    public static bool IsLuhn(string digits)
    {
        static int DoubleDigit(int num)
        {
            // Doubles a digit and folds a two-digit result by subtracting 9, the same as adding
            // its two digits: 7 becomes 14, then 5.
            return (num *= 2) > 9 ? num - 9 : num;
        }

        // Null, blank, or any non-digit character returns false before the checksum is computed.
        if (string.IsNullOrWhiteSpace(digits) || !digits.All(char.IsDigit))
        {
            return false;
        }

        // Reversing makes index 0 the rightmost check digit, so every second digit counted from
        // the right is doubled. For example, "18" reversed is 8,1, giving 8 + 2 = 10, which is
        // divisible by 10, so the result is true.
        return digits.Reverse().Select((thisNum, i) => i % 2 == 0 ? thisNum - '0' : DoubleDigit(thisNum - '0')).Sum() % 10 == 0;
    }

    /// <summary>
    /// Returns true for a string having exactly 9 digits
    /// </summary>
    [SuppressMessage("CodeQuality", "IDE0051:Supprimer les membres privés inutilisés", Justification = "False positive due to IsFourteenDigits implict use")]
    public static bool IsNineDigits(string value)
    {
        // The blank check guards against null, since Regex.IsMatch throws ArgumentNullException on
        // null input.
        return !string.IsNullOrWhiteSpace(value) && NineDigitsRegEx.IsMatch(value);
    }

    /// <summary>
    /// Returns true for a string having exactly 14 digits
    /// </summary>
    [SuppressMessage("CodeQuality", "IDE0051:Supprimer les membres privés inutilisés", Justification = "False positive")]
    public static bool IsFourteenDigits(string value)
    {
        return !string.IsNullOrWhiteSpace(value) && FourteenDigitsRegEx.IsMatch(value);
    }
}
