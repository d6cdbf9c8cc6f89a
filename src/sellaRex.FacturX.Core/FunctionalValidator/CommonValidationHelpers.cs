using System.Collections.Concurrent;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.XPath;
using Wmhelp.XPath2;

namespace sellaRex.FacturX.Core.FunctionalValidator;

using System.Collections.Generic;
using System.IO;
using System;
using System.Threading;
using System.Xml.Serialization;

using sellaRex.FacturX.Core.FunctionalValidator.Types;
using sellaRex.FacturX.Core.Validator;

/// <summary>
/// Shared Schematron validation helpers.
/// </summary>
internal static class CommonValidationHelpers
{
    /// <summary>
    /// Code given to a failing Schematron report that has no id and no code prefix in its message.
    /// </summary>
    internal const string ReportDefaultCode = "FX-REPORT";

    /// <summary>
    /// Validates a Factur-X XML content using a Schematron
    /// </summary>
    /// <param name="invoice">XmlDocument containing the Factur-X file</param>
    /// <param name="validationSchema">Schematron validation schema to use</param>
    /// <param name="conformanceLevel">Factur-X XML conformance level</param>
    /// <param name="includeErrorDetails">Include error details in the result or not</param>
    /// <returns>Facturx Validation Result with a flag and the errors list</returns>
    public static FacturXValidationResult ValidateXmlWithSchematron(
        XmlDocument invoice,
        SchematronSchema validationSchema,
        string conformanceLevel,
        FacturXValidationErrors.Name facturXValidationErrorsName,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language)
        => ValidateXmlWithSchematron(
            invoice,
            validationSchema,
            conformanceLevel,
            facturXValidationErrorsName,
            includeErrorDetails,
            language,
            true);

    /// <summary>
    /// A null document becomes a null navigator, which EvaluateRule answers with a valid result. A
    /// null document therefore validates as valid.
    /// </summary>
    public static FacturXValidationResult ValidateXmlWithSchematron(
        XmlDocument invoice,
        SchematronSchema validationSchema,
        string conformanceLevel,
        FacturXValidationErrors.Name facturXValidationErrorsName,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language,
        bool treatReportsAsErrors)
        => ValidateXmlWithSchematron(
            invoice?.CreateNavigator(),
            validationSchema,
            conformanceLevel,
            facturXValidationErrorsName,
            includeErrorDetails,
            language,
            treatReportsAsErrors);

    /// <summary>
    /// Validates a Factur-X XML content using a Schematron (XPathNavigator overload)
    /// </summary>
    /// <param name="invoice">XPathNavigator containing the Factur-X file</param>
    /// <param name="validationSchema">Schematron validation schema to use</param>
    /// <param name="conformanceLevel">Factur-X XML conformance level</param>
    /// <param name="includeErrorDetails">Include error details in the result or not</param>
    /// <returns>Facturx Validation Result with a flag and the errors list</returns>
    public static FacturXValidationResult ValidateXmlWithSchematron(
        XPathNavigator invoice,
        SchematronSchema validationSchema,
        string conformanceLevel,
        FacturXValidationErrors.Name facturXValidationErrorsName,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language,
        bool treatReportsAsErrors)
    {
        // Starts valid and folds each rule result in with Merge. A schema without patterns
        // validates any document.
        var result = FacturXValidationResult.Valid();
        if (validationSchema?.Patterns == null)
        {
            return result;
        }

        // Build namespace manager from schematron namespaces
        var namespaces = new NameTable();
        // Prefixes in contexts, tests and variables resolve only through the Schematron's own
        // namespace declarations. Declarations in the invoice are not consulted. Entries missing a
        // prefix or URI are skipped.
        var nsManager = new XmlNamespaceManager(namespaces);
        
        if (validationSchema.Namespaces != null)
        {
            foreach (var ns in validationSchema.Namespaces)
            {
                if (ns.Prefix != null && ns.Uri != null)
                {
                    nsManager.AddNamespace(ns.Prefix, ns.Uri);
                }
            }
        }

        // Evaluate all patterns and rules
        foreach (var pattern in validationSchema.Patterns)
        {
            if (pattern?.Rules == null)
                continue;

            foreach (var rule in pattern.Rules)
            {
                // Every rule of every pattern is evaluated. A node matched by several rules in the
                // same pattern is checked by each of them.
                var patternResult = EvaluateRule(conformanceLevel, invoice, rule, pattern, nsManager, facturXValidationErrorsName, includeErrorDetails, language, treatReportsAsErrors);
                // Merge all errors from all patterns without filtering
                result = FacturXValidationResult.Merge(result, patternResult);
            }
        }

        return result;
    }

    /// <summary>
    /// Parse XML content from a stream into XmlDocument
    /// </summary>
    /// <param name="payload">Stream containing XML content</param>
    /// <param name="cancellationToken">Cancellation token (currently unused, kept for API stability)</param>
    /// <returns>Tuple containing the parsed XmlDocument and validation result</returns>
    public static async Task<(XmlDocument invoice, FacturXValidationResult result)> ParseXmlFromStreamAsync(
        Stream payload,
        System.Threading.CancellationToken cancellationToken = default)
    {
        // Stream.Null is detected by reference.
        if (payload == null || payload == Stream.Null)
        {
            return (null, FacturXValidationResult.FromFailure(
                "InvalidStream",
                "The stream is null",
                null,
                null,
                null));
        }

        var invoice = new XmlDocument();
        // Needs a seekable stream.
        payload.Position = 0;

        // Wrap the stream in a StreamReader and load the XML from the resulting string.
        using var readerInvoice = new System.IO.StreamReader(payload, System.Text.Encoding.UTF8, true, bufferSize: 1024, leaveOpen: true);
        // Reads the whole payload as text. UTF-8 is assumed unless a byte order mark says
        // otherwise, and leaveOpen keeps the caller's stream usable.
        var invoiceXml = await readerInvoice.ReadToEndAsync();
        // Whitespace-only content is reported as an empty stream rather than as a parse error.
        if (string.IsNullOrWhiteSpace(invoiceXml))
        {
            return (null, FacturXValidationResult.FromFailure(
                "InvalidStream",
                "The stream is empty",
                null,
                null,
                null));
        }

        try
        {
            using (StringReader sreader = new StringReader(invoiceXml))
            using (XmlReader xmlreader = XmlReader.Create(sreader))
            {
                // Default reader settings prohibit DTDs, so a DOCTYPE raises XmlException and is
                // reported as InvalidFormat.
                invoice.Load(xmlreader);
            }

            // Reset stream position for subsequent operations
            payload.Position = 0;

            // The stream is rewound only on success. After a parse error it is left where the
            // reader stopped.
            return (invoice, FacturXValidationResult.Valid());
        }
        catch (XmlException ex)
        {
            var (errorMessage, link, xmlFragment, suggestion) = FacturXValidationErrors.GetErrorMessage(
                FacturXValidationErrors.Name.InvalidFormat);
            // The parser's message is reported in place of the catalogue text, and the link is
            // dropped.
            return (null, FacturXValidationResult.FromFailure(errorMessage, ex.Message, xmlFragment, suggestion, null));
        }
    }

    /// <summary>
    /// Parse XML content from a stream and return XPathNavigator from XPathDocument.
    /// </summary>
    public static (XPathNavigator navigator, FacturXValidationResult result) ParseXPathDocumentFromStream(Stream payload)
    {
        if (payload == null || payload == Stream.Null)
        {
            return (null, FacturXValidationResult.FromFailure(
                "InvalidStream",
                "The stream is null",
                null,
                null,
                null));
        }

        // Needs a seekable stream, because both Position and Length throw otherwise. Only the byte
        // count is checked, so whitespace-only content reaches the parser and fails as
        // InvalidFormat, unlike the async text variant.
        payload.Position = 0;

        // Avoid ReadToEnd() to prevent large-memory allocations; still validate emptiness without buffering all content.
        if (payload.Length == 0)
        {
            return (null, FacturXValidationResult.FromFailure(
                "InvalidStream",
                "The stream is empty",
                null,
                null,
                null));
        }

        // DTDs are rejected and nothing external is resolved. Whitespace-only text nodes are
        // dropped from the tree, and CloseInput false leaves payload open for the caller.
        var readerSettings = new XmlReaderSettings
        {
            DtdProcessing = DtdProcessing.Prohibit,
            XmlResolver = null,
            IgnoreWhitespace = true,
            CloseInput = false
        };

        try
        {
            using (var xmlReader = XmlReader.Create(payload, readerSettings))
            {
                var doc = new XPathDocument(xmlReader);

                // Reset stream position for subsequent operations
                payload.Position = 0;

                // XPathDocument has already consumed the input, so rewinding here does not affect
                // the returned navigator.
                return (doc.CreateNavigator(), FacturXValidationResult.Valid());
            }
        }
        catch (XmlException ex)
        {
            var (errorMessage, _, xmlFragment, suggestion) = FacturXValidationErrors.GetErrorMessage(
                FacturXValidationErrors.Name.InvalidFormat);
            return (null, FacturXValidationResult.FromFailure(errorMessage, ex.Message, xmlFragment, suggestion, null));
        }
    }

    /// <summary>
    /// Loads the Schematron file matching the specified format.
    /// </summary>
    /// <param name="schematronFormat">The Schematron format to use.</param>
    /// <returns>The loaded Schematron schema.</returns>
    public static SchematronSchema LoadValidationSchema(SchematronFormat schematronFormat) =>
        SchematronCache.GetOrAdd(
            schematronFormat,
            static format =>
            {
                // Each format is loaded once and cached for the life of the process, so later
                // edits to the .sch file on disk are not seen. Under contention, GetOrAdd may run
                // this factory more than once, but only one result is kept.
                using var reader = new XmlNodeReader(LoadSchematronDocumentWithInclusions(format));

                return SchematronSerializer.Value.Deserialize(reader) as SchematronSchema
                    ?? throw new InvalidOperationException($"Failed to deserialize schematron for format {format}");
            });

    /// <summary>
    /// Recursively adds namespace declarations found in the XML node tree to the provided namespace manager.
    /// </summary>
    /// <param name="node">The XML node to inspect for namespace declarations.</param>
    /// <param name="namespaceManager">The namespace manager in which to register the discovered namespaces.</param>
    public static void AddNamespaces(XmlNode node, XmlNamespaceManager namespaceManager)
    {
        // Depth-first over the whole subtree, so declarations on descendants are registered too. A
        // prefix declared again deeper replaces the earlier URI, since all additions share one
        // scope.
        if (node.Attributes != null)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                if (attr.Prefix == "xmlns")
                {
                    namespaceManager.AddNamespace(attr.LocalName, attr.Value);
                }
                else if (attr.Name == "xmlns")
                {
                    // A default namespace declaration is stored under the empty prefix.
                    namespaceManager.AddNamespace(string.Empty, attr.Value);
                }
            }
        }

        foreach (XmlNode child in node.ChildNodes)
        {
            AddNamespaces(child, namespaceManager);
        }
    }

    /// <summary>
    /// Constructs an XmlNamespaceManager by scanning the provided XML document for namespace declarations.
    /// </summary>
    /// <param name="invoice">The XML document whose namespace declarations will be scanned and added to the namespace manager.</param>
    /// <returns>An XmlNamespaceManager containing the namespaces discovered in the specified document.</returns>
    public static XmlNamespaceManager LoadNamespaces(XmlDocument invoice)
    {
        var nsManager = new XmlNamespaceManager(invoice.NameTable);
        if (invoice.DocumentElement != null)
        {
            AddNamespaces(invoice.DocumentElement, nsManager);
        }

        return nsManager;
    }

    /// <summary>
    /// Evaluates a Schematron rule in the context of the provided Factur-X XML and returns any validation errors found.
    /// </summary>
    /// <param name="conformanceLevel">Factur-X profile name (e.g. "BASIC-WL", "EXTENDED") to include in validation error details.</param>
    /// <param name="invoice">The Factur-X XML document to validate.</param>
    /// <param name="rule">The Schematron rule containing the context XPath expression and one or more assertions to evaluate.</param>
    /// <param name="pattern">The Schematron pattern containing the rule.</param>
    /// <param name="schematronContext">XmlNamespaceManager matching the Schematron namespaces for XPath evaluation.</param>
    /// <param name="facturXValidationErrorsName">The error code or category identifier to associate with any produced validation error.</param>
    /// <param name="includeErrorDetails">When true, include detailed error information (test text, invalid XML fragment, and any exception message) in the result.</param>
    /// <param name="language">Language to use for localized error messages. Defaults to English.</param>
    /// <returns>A set of validation errors produced for matching nodes where an assertion fails; empty if no errors were found.</returns>
    public static FacturXValidationResult EvaluateRule(
        string conformanceLevel,
        XmlDocument invoice,
        Rule rule,
        Pattern pattern,
        XmlNamespaceManager schematronContext,
        FacturXValidationErrors.Name facturXValidationErrorsName,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN)
        => EvaluateRule(
            conformanceLevel,
            invoice,
            rule,
            pattern,
            schematronContext,
            facturXValidationErrorsName,
            includeErrorDetails,
            language,
            true);

    public static FacturXValidationResult EvaluateRule(
        string conformanceLevel,
        XmlDocument invoice,
        Rule rule,
        Pattern pattern,
        XmlNamespaceManager schematronContext,
        FacturXValidationErrors.Name facturXValidationErrorsName,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language,
        bool treatReportsAsErrors)
        => EvaluateRule(
            conformanceLevel,
            invoice?.CreateNavigator(),
            rule,
            pattern,
            schematronContext,
            facturXValidationErrorsName,
            includeErrorDetails,
            language,
            treatReportsAsErrors);

    /// <summary>
    /// Evaluates a Schematron rule in the context of the provided Factur-X XML and returns any validation errors found.
    /// </summary>
    /// <param name="schematronContext">XmlNamespaceManager matching the Schematron namespaces for XPath evaluation.</param>
    /// <param name="facturXValidationErrorsName">The error code or category identifier to associate with any produced validation error.</param>
    /// <param name="includeErrorDetails">When true, include detailed error information (test text, invalid XML fragment, and any exception message) in the result.</param>
    /// <param name="language">Language to use for localized error messages. Defaults to English.</param>
    /// <param name="treatReportsAsErrors">When true, treat Schematron report elements as validation errors.</param>
    /// <returns>A set of validation errors produced for matching nodes where an assertion fails; empty if no errors were found.</returns>
    public static FacturXValidationResult EvaluateRule(
        string conformanceLevel,
        XPathNavigator invoice,
        Rule rule,
        Pattern pattern,
        XmlNamespaceManager schematronContext,
        FacturXValidationErrors.Name facturXValidationErrorsName,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language,
        bool treatReportsAsErrors)
    {
        var result = FacturXValidationResult.Valid();
        // A null rule, or one with no assertions, passes without its reports being evaluated.
        if (rule?.Assertions == null)
        {
            return result;
        }

        try
        {
            // Clone the navigator to avoid modifying the original
            var navigator = invoice?.Clone();
            // Works on a clone, so the caller's navigator keeps its position.
            if (navigator == null)
            {
                return result;
            }

            // Pattern variables are collected here as expressions; they are evaluated
            // per node together with the rule-specific variables.
            
            var patternVariableExpressions = new Dictionary<XmlQualifiedName, string>();
            // Parse and resolve namespace prefixes in variable names
            if (pattern.Variables != null && pattern.Variables.Count > 0)
            {
                // Pattern variables are kept as expression text and evaluated again for each
                // context node, because a let value may depend on that node. A later let with the
                // same resolved name replaces an earlier one.
                foreach (var letVariable in pattern.Variables)
                {
                    if (letVariable.Name == null || letVariable.Value == null)
                    {
                        continue;
                    }

                    // Parse variable name and resolve namespace prefix
                    var variableXmlQualifiedName = ResolveQualifiedName(letVariable.Name, schematronContext);
                    var variableExpression = CleanXPathExpression(letVariable.Value);
                    
                    // Store expression for evaluation in the context of rule evaluation
                    patternVariableExpressions[variableXmlQualifiedName] = variableExpression;
                }
            }

            // Make relative rule contexts absolute; an empty context matches the root
            var ruleContext = rule.Context;
            // Relative contexts are made absolute, and a prefixed step after whitespace outside a
            // predicate gets its own "//". Example: "a:B | c:D" becomes "//a:B | //c:D".
            // Whitespace inside brackets is left alone, because a "]" follows it before any "[".
            if (!string.IsNullOrWhiteSpace(ruleContext) && !ruleContext.StartsWith("/", StringComparison.Ordinal))
            {
                ruleContext = "//" + ruleContext;
                // Handle namespace prefixes in axis names (e.g., "process-chain c10:SpecifiedLineTradeAgreement"), outside predicates
                var prefixedStepPattern = @"\s+\b(\w+?)\b:(?![^\[]*\])";
                ruleContext = Regex.Replace(ruleContext, prefixedStepPattern, " //$1:");
            }
            var cleanedRuleContext = !string.IsNullOrWhiteSpace(ruleContext)
                ? CleanXPathExpression(ruleContext)
                : ruleContext;

            XPath2NodeIterator nodeIterator;
            // An empty context selects the document root.
            if (string.IsNullOrWhiteSpace(cleanedRuleContext))
            {
                nodeIterator = navigator.XPath2Select("/", schematronContext);
            }
            else
            {
                nodeIterator = navigator.XPath2Select(cleanedRuleContext, schematronContext);
            }

            // The cast is lazy; context nodes are produced as the loop runs.
            var nodesToCheck = nodeIterator.Cast<XPathNavigator>();

            foreach (var nodeToCheck in nodesToCheck)
            {
                // Evaluate each assertion for the node
                foreach (var assertion in rule.Assertions)
                {
                    if (assertion == null || assertion.Test == null)
                    {
                        continue;
                    }

                    var ruleResult = EvaluateRuleForNode(nodeToCheck, conformanceLevel, assertion, rule, patternVariableExpressions, schematronContext, facturXValidationErrorsName, includeErrorDetails, language);
                    result = FacturXValidationResult.Merge(result, ruleResult);
                }

                // When treatReportsAsErrors is false, reports are not evaluated at all.
                if (treatReportsAsErrors)
                {
                    foreach (var report in rule.Reports)
                    {
                        if (report == null || report.Test == null)
                        {
                            continue;
                        }

                        var ruleResult = EvaluateRuleForNode(nodeToCheck, conformanceLevel, report, rule, patternVariableExpressions, schematronContext, facturXValidationErrorsName, includeErrorDetails, language);
                        result = FacturXValidationResult.Merge(result, ruleResult);
                    }
                }
            }
        }
        catch (XmlException ex)
        {
            // Only XmlException is caught here. An XPath2Exception raised while selecting context
            // nodes reaches the caller.
            var (errorMessage, link, xmlFragment, suggestion) = FacturXValidationErrors.GetErrorMessage(
                FacturXValidationErrors.Name.InvalidFormat);
            result = FacturXValidationResult.Merge(
                result,
                FacturXValidationResult.FromFailure(errorMessage, ex.Message, xmlFragment, suggestion, null));
        }

        return result;
    }

    /// <summary>
    /// Cleans XPath expression by removing excessive whitespace and normalizing line breaks.
    /// </summary>
    /// <param name="xpathExpression">The XPath expression to clean.</param>
    /// <returns>The cleaned XPath expression with normalized whitespace.</returns>
    private static string CleanXPathExpression(string xpathExpression)
    {
        // Only line breaks become spaces. Tabs and runs of spaces are kept, and blank input is
        // returned unchanged.
        if (string.IsNullOrWhiteSpace(xpathExpression))
        {
            return xpathExpression;
        }

        // Remove all line breaks and normalize whitespace
        return xpathExpression
            .Replace("\r\n", " ")
            .Replace("\r", " ")
            .Replace("\n", " ");
    }

    /// <summary>
    /// Resolves a qualified variable name (with optional namespace prefix) to an XmlQualifiedName using the namespace manager.
    /// </summary>
    /// <param name="variableName">The variable name, optionally with namespace prefix (e.g., "prefix:varName" or "varName").</param>
    /// <param name="nsManager">The namespace manager to use for prefix resolution.</param>
    /// <returns>An XmlQualifiedName with the variable name and resolved namespace URI.</returns>
    private static XmlQualifiedName ResolveQualifiedName(string variableName, XmlNamespaceManager nsManager)
    {
        // An unresolvable or missing prefix keeps the full text as a name with no namespace. With
        // "x" undeclared, "x:total" stays the local name "x:total".
        if (string.IsNullOrWhiteSpace(variableName))
        {
            return new XmlQualifiedName(variableName);
        }

        // Check if variable name contains namespace prefix (e.g., "prefix:varName")
        var colonIndex = variableName.IndexOf(":", StringComparison.Ordinal);
        // A colon at index 0 is not treated as a prefix separator.
        if (colonIndex > 0)
        {
            var prefix = variableName.Substring(0, colonIndex);
            var localName = variableName.Substring(colonIndex + 1);
            
            // Resolve prefix to namespace URI
            var namespaceUri = nsManager.LookupNamespace(prefix);
            if (!string.IsNullOrEmpty(namespaceUri))
            {
                return new XmlQualifiedName(localName, namespaceUri);
            }
        }

        // No prefix or couldn't resolve - return as-is (will use no namespace)
        return new XmlQualifiedName(variableName);
    }

    /// <summary>
    /// Evaluates variables iteratively, allowing each variable's expression to reference variables defined later in the dictionary.
    /// </summary>
    /// <param name="variableExpressions">Dictionary of qualified variable names to their XPath expressions.</param>
    /// <param name="navigator">The XPathNavigator context for evaluation.</param>
    /// <param name="schematronContext">The namespace manager for XPath evaluation.</param>
    /// <returns>Dictionary of evaluated variable values.</returns>
    private static Dictionary<XmlQualifiedName, object> EvaluateVariablesInOrder(
        Dictionary<XmlQualifiedName, string> variableExpressions,
        XPathNavigator navigator,
        XmlNamespaceManager schematronContext)
    {
        // Fixed-point evaluation. Each pass evaluates every pending variable against the values
        // already known, and one that throws XPath2Exception is retried in the next pass. Example:
        // a := $b + 1 listed before b := 2 gives a failure on a and b = 2 in pass one, then a = 3
        // in pass two. The loop ends when all are done or a pass evaluates none. Unresolved
        // variables are left out of the result.
        var evaluatedVariables = new Dictionary<XmlQualifiedName, object>();
        
        if (variableExpressions.Count == 0)
        {
            return evaluatedVariables;
        }

        // Track evaluation attempts to avoid infinite loops
        var evaluationAttempts = new HashSet<string>();
        
        // Iteratively evaluate variables
        // Continue until all variables are evaluated or no progress can be made
        while (evaluatedVariables.Count < variableExpressions.Count)
        {
            // Attempts are tracked by local name only, so within one pass a failure also skips
            // other variables sharing that local name.
            var progress = false;
            
            // Try to evaluate each unevaluated variable
            foreach (var variable in variableExpressions
                .Where(v => !evaluatedVariables.ContainsKey(v.Key))
                .Where(v => !evaluationAttempts.Contains(v.Key.Name)))
            {
                var variableName = variable.Key;
                var variableExpression = variable.Value;
                
                try
                {
                    // Evaluate the variable expression with all previously evaluated variables available
                    var value = navigator.XPath2Evaluate(variableExpression, schematronContext, evaluatedVariables);
                    
                    // Store the evaluated value
                    evaluatedVariables[variableName] = value;
                    progress = true;
                }
                catch (XPath2Exception)
                {
                    // Variable might reference variables not yet evaluated, or references unavailable functions
                    // Mark as attempted and continue to next variable
                    evaluationAttempts.Add(variableName.Name);
                }
            }
            
            // If no progress was made in this pass, break to avoid infinite loop
            if (!progress)
            {
                break;
            }
            
            // Clear attempts tracking for next pass
            evaluationAttempts.Clear();
        }
        
        return evaluatedVariables;
    }

    /// <summary>
    /// Evaluates a single Schematron rule against a specific XML node.
    /// </summary>
    /// <param name="nav">The XPathNavigator representing the current context node under evaluation.</param>
    /// <param name="conformanceLevel">Factur-X conformance level (e.g., "BASIC-WL", "EXTENDED").</param>
    /// <param name="validationRule">The Schematron rule (assertion or report) containing the test expression and metadata.</param>
    /// <param name="rule">The parent Schematron rule containing the context XPath expression.</param>
    /// <param name="patternVariableExpressions">Dictionary of pattern-level variable expressions (unevaluated) to be resolved during evaluation.</param>
    /// <param name="schematronContext">The namespace manager matching the Schematron namespaces for XPath evaluation.</param>
    /// <param name="facturXValidationErrorsName">The error category name to use if validation fails.</param>
    /// <param name="includeErrorDetails">Whether to include detailed error information in the result.</param>
    /// <returns>The validation result containing any errors found.</returns>
    public static FacturXValidationResult EvaluateRuleForNode(
        XPathNavigator? nav,
        string conformanceLevel,
        Assert validationRule,
        Rule rule,
        Dictionary<XmlQualifiedName, string> patternVariableExpressions,
        XmlNamespaceManager schematronContext,
        FacturXValidationErrors.Name facturXValidationErrorsName,
        bool includeErrorDetails,
        FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN)
    {
        Dictionary<XmlQualifiedName, object>? evaluatedVariables = null;

        try
        {
            if (validationRule.Test == null || nav == null)
            {
                return FacturXValidationResult.Valid();
            }

            // IMPORTANT: Rule-level variables can reference pattern-level variables.
            // They are evaluated iteratively so that dependencies can be resolved.
            var variableExpressions = new Dictionary<XmlQualifiedName, string>(patternVariableExpressions);
            
            // Parse and record rule-level variables
            if (rule.Variables != null && rule.Variables.Count > 0)
            {
                // variableExpressions is a per-call copy, so rule variables never reach the shared
                // pattern dictionary used for other nodes and assertions.
                foreach (var letVariable in rule.Variables)
                {
                    if (letVariable.Name == null || letVariable.Value == null)
                    {
                        continue;
                    }

                    // Parse variable name and resolve namespace prefix
                    // Rule-level variables override pattern-level variables if they have the same name
                    var variableXmlQualifiedName = ResolveQualifiedName(letVariable.Name, schematronContext);
                    var variableExpression = CleanXPathExpression(letVariable.Value);
                    
                    // Store expression for evaluation in the context of rule evaluation
                    variableExpressions[variableXmlQualifiedName] = variableExpression;
                }
            }
            
            // Evaluate all variables (handles dependencies)
            // This allows rule-level variables to reference pattern-level variables
            evaluatedVariables = EvaluateVariablesInOrder(variableExpressions, nav, schematronContext);

            // Clean the test expression before compiling
            var cleanedTest = CleanXPathExpression(validationRule.Test);

            // Compiled XPath expressions are cached per test and namespace context
            var namespaceContextKey = GetNamespaceContextKey(schematronContext);
            // All variables are evaluated again for every assertion on every node. The cache key
            // joins the test text with the sorted prefix mappings, so one test under different
            // prefix bindings compiles separately. Example: "x > 0|ram=urn:...".
            var cacheKeyWithNamespaces = cleanedTest + "|" + namespaceContextKey;

            // False means a non-XPath2 exception during evaluation; an XPath2Exception goes to the
            // catch below. For assertions both count as failures, while for reports both are
            // ignored.
            if (!TryEvaluateWithCachedExpression(cacheKeyWithNamespaces, cleanedTest, schematronContext, nav, evaluatedVariables, out var returnType, out var result, out _))
            {
                // Only return error if it's NOT a report
                if (validationRule is Report)
                {
                    return FacturXValidationResult.Valid();
                }
                
                return HandleValidationFailure(conformanceLevel, validationRule, rule, nav, includeErrorDetails, facturXValidationErrorsName, "XPath evaluation failed", language, schematronContext, evaluatedVariables);
            }

            // A null result always passes.
            if (result == null)
            {
                return FacturXValidationResult.Valid();
            }

            // A report fires when its test is true, whereas an assertion fails when its test is
            // false.
            if (validationRule is Report)
            {
                // report/@test is the condition that triggers a report message
                return EvaluationResult(result, returnType) == false ? FacturXValidationResult.Valid() : HandleValidationFailure(conformanceLevel, validationRule, rule, nav, includeErrorDetails, facturXValidationErrorsName, language: language, schematronContext: schematronContext, evaluatedVariables: evaluatedVariables);
            }

            // Tests beginning with "for" return a sequence that is checked item by item
            if (validationRule.Test.StartsWith("for ", StringComparison.CurrentCulture))
            {
                // Tests starting with "for " (case-sensitive, with the space) expect an iterator.
                // An empty sequence fails. Every item must parse as a boolean with bool.TryParse,
                // which ignores case, and be true. A sequence (true, false) fails.
                var xPath2Result = (XPath2NodeIterator)result;
                if (xPath2Result.Count == 0)
                {
                    return HandleValidationFailure(conformanceLevel, validationRule, rule, nav, includeErrorDetails, facturXValidationErrorsName, language: language, schematronContext: schematronContext, evaluatedVariables: evaluatedVariables);
                }

                var holdsNodes = xPath2Result
                    .OfType<XPathNavigator>()
                    .Any();

                if (holdsNodes == false)
                {
                    // iterate on path2result
                    if (xPath2Result.Any(item => !bool.TryParse(item.Value, out var res) || res == false))
                    {
                        return HandleValidationFailure(conformanceLevel, validationRule, rule, nav, includeErrorDetails, facturXValidationErrorsName, language: language, schematronContext: schematronContext, evaluatedVariables: evaluatedVariables);
                    }
                }
                else if (!xPath2Result
                    .OfType<XPathNavigator>()
                    .All(navigator =>
                        bool.TryParse(
                            navigator.Value,
                            out var res) && res))
                {
                    return HandleValidationFailure(conformanceLevel, validationRule, rule, nav, includeErrorDetails, facturXValidationErrorsName, language: language, schematronContext: schematronContext, evaluatedVariables: evaluatedVariables);
                }
            }
            else if (!EvaluationResult(result, returnType))
            {
                return HandleValidationFailure(conformanceLevel, validationRule, rule, nav, includeErrorDetails, facturXValidationErrorsName, language: language, schematronContext: schematronContext, evaluatedVariables: evaluatedVariables);
            }

            return FacturXValidationResult.Valid(); // on success, no log
        }
        catch (Wmhelp.XPath2.XPath2Exception ex)
        {
            // Only return error if it's NOT a report
            if (validationRule is Report)
            {
                return FacturXValidationResult.Valid();
            }
            
            return HandleValidationFailure(conformanceLevel, validationRule, rule, nav, includeErrorDetails, facturXValidationErrorsName, ex.Message, language, schematronContext, evaluatedVariables);
        }
    }

    /// <summary>
    /// Tolerant check of an XPath2 evaluation result.
    /// Uses the XPath2 result type when available and handles null/empty differences.
    /// </summary>
    internal static bool EvaluationResult(object? result, object returnType)
    {
        // If the XPath2 ResultType is available, prefer it.
        if (returnType is XPath2ResultType rt)
        {
            // Typed effective boolean value: a Number is true unless it is 0 or NaN, a node set is
            // true when it holds at least one node, and Error is false. A test returning count(x)
            // = 0 as a number therefore fails.
            return rt switch
            {
                XPath2ResultType.Boolean => (bool)result!,
                XPath2ResultType.Error => false,
                XPath2ResultType.NodeSet => ((XPath2NodeIterator)result!).Count != 0,
                XPath2ResultType.Number => Convert.ToDouble(result, System.Globalization.CultureInfo.InvariantCulture) is var number && number != 0 && !double.IsNaN(number),
                XPath2ResultType.String => EvaluateResultByRuntimeType(result),
                _ => EvaluateResultByRuntimeType(result)
            };
        }

        // Fallback: evaluate by runtime type/value when ResultType isn't available.
        return EvaluateResultByRuntimeType(result);
    }

    /// <summary>
    /// Untyped fallback. Unlike the typed Number branch, a numeric 0 counts as true here, because
    /// its string form "0" is not empty.
    /// </summary>
    private static bool EvaluateResultByRuntimeType(object? result)
    {
        if (result == null)
        {
            return false;
        }

        if (result is bool b)
        {
            return b;
        }

        if (result is string s)
        {
            return !string.IsNullOrEmpty(s);
        }

        if (result is XPath2NodeIterator nodes)
        {
            return nodes.Count != 0;
        }

        if (result is XPathNavigator)
        {
            // A selected node counts as "true".
            return true;
        }

        // Numbers / other objects: treat non-empty string representation as true.
        return !string.IsNullOrEmpty(result.ToString());
    }

    /// <summary>
    /// Handles the failure of XPath validation by creating a validation error.
    /// </summary>
    /// <param name="conformanceLevel">Factur-X conformance level.</param>
    /// <param name="validationRule">The Schematron rule that failed.</param>
    /// <param name="rule">The parent Schematron rule.</param>
    /// <param name="nav">The XPathNavigator of the failed node.</param>
    /// <param name="includeErrorDetails">Whether to include detailed error information.</param>
    /// <param name="facturXValidationErrorsName">The error category name.</param>
    /// <param name="errorMessage">Optional additional error message.</param>
    /// <returns>The validation result containing the validation error.</returns>
    public static FacturXValidationResult HandleValidationFailure(
        string conformanceLevel,
        Assert validationRule,
        Rule rule,
        XPathNavigator? nav,
        bool includeErrorDetails,
        FacturXValidationErrors.Name facturXValidationErrorsName,
        string? errorMessage = null,
        FacturXValidationErrors.Language language = FacturXValidationErrors.Language.EN,
        XmlNamespaceManager? schematronContext = null,
        Dictionary<XmlQualifiedName, object>? evaluatedVariables = null)
    {
        // With no test or no node, no error is produced even though the rule failed.
        if (validationRule.Test == null || nav == null)
        {
            return FacturXValidationResult.Valid();
        }

        var rawMessage = validationRule.DescriptionFragment ?? string.Empty;
        
        // Process <value-of select="..."/> tags if context is available
        if (schematronContext != null && evaluatedVariables != null)
        {
            // value-of tags are replaced only when a namespace context and variables are given.
            // HTML decoding follows the substitution, so substituted values are decoded too, for
            // example "&amp;" becomes "&".
            rawMessage = ProcessValueOfTags(rawMessage, nav, schematronContext, evaluatedVariables);
        }

        // The fragment holds its text escaped as XML; the message gives it back as plain text
        rawMessage = System.Net.WebUtility.HtmlDecode(rawMessage);

        string code;
        string parsedMessage;
        if (!string.IsNullOrEmpty(validationRule.Id))
        {
            // An id such as "BR_FR_01" becomes the code "BR/FR/01". The message prefix is stripped
            // only if it matches this converted code.
            code = validationRule.Id.Replace('_', '/');
            parsedMessage = RemoveCodeInformationAndFormatErrorMessage(code, rawMessage);
        }
        else
        {
            // The French "BR-...:" form is tried before the bracketed one. "BR-FR-12: text" gives
            // "BR-FR-12", and "[BR-CO-10]-Sum" gives "BR-CO-10". The bracket pattern is not
            // anchored, so a bracketed code anywhere in the message is taken.
            code = GetCodeInformationAndFormatErrorMessage(rawMessage);
            parsedMessage = RemoveCodeInformationAndFormatErrorMessage(code, rawMessage);
        }

        // Assign default code for Schematron reports if no code found
        if (validationRule is Report && string.IsNullOrEmpty(code))
        {
            // Only reports get the default code. A failing assertion without a code keeps an empty
            // Code.
            code = ReportDefaultCode; // Default code for Schematron reports
        }

        Dictionary<string, string> details = new Dictionary<string, string>
        {
            { "ConformanceLevel", conformanceLevel },
            { "Context", rule.Context ?? string.Empty },
            { "Code", code ?? string.Empty },
            { "Message", parsedMessage ?? string.Empty }
        };

        // Add report type information for Schematron reports
        if (validationRule is Report)
        {
            details.Add("RuleType", "report");
        }

        if (includeErrorDetails)
        {
            details.Add("Rule", validationRule.Test);
            // This is the outer XML of the context node, which is the whole document when the rule
            // context is the root.
            details.Add("InvalidXmlSegment", nav.OuterXml);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                details.Add("ErrorMessage", errorMessage);
            }
        }

        var (errName, errMessage, xmlFragment, suggestion) = FacturXValidationErrors.GetErrorMessage(facturXValidationErrorsName, language);

        // Factur-X: <flag>warning</flag> turns a validation result into a warning (valid + warnings[]).
        if (IsWarningFlag(validationRule))
        {
            // A warning flag gives a valid result carrying a warning. "information" counts as a
            // warning only for reports.
            return FacturXValidationResult.FromWarning(errName, errMessage, xmlFragment, suggestion, details);
        }

        return FacturXValidationResult.FromFailure(errName, errMessage, xmlFragment, suggestion, details);
    }

    /// <summary>
    /// Extracts the code information from a message in the format "[CODE] Message".
    /// </summary>
    /// <param name="message">The message to extract code information from.</param>
    /// <returns>The code information if found after "[CODE] ", empty string otherwise.</returns>
    private static string GetCodeInformationAndFormatErrorMessage(string message)
    {
        if (string.IsNullOrWhiteSpace(message))
        {
            return string.Empty;
        }

        var cleaned = CleanMessage(message);
        if (FrenchSemanticCodeInfoRegex.IsMatch(cleaned))
        {
            return FrenchSemanticCodeInfoRegex.Match(cleaned).Groups["code"].Value;
        }

        if (StandardCodeInfoRegex.IsMatch(cleaned))
        {
            return StandardCodeInfoRegex.Match(cleaned).Groups["code"].Value;
        }

        return string.Empty;
    }

    /// <summary>
    /// Removes the code information and "[CODE] " prefix from an error message.
    /// </summary>
    /// <param name="message">The message to clean up.</param>
    /// <param name="code">The code that was extracted from the message.</param>
    /// <returns>The message with code information and "[CODE] " prefix removed.</returns>
    private static string RemoveCodeInformationAndFormatErrorMessage(string code, string message)
    {
        if (string.IsNullOrWhiteSpace(message))
        {
            return string.Empty;
        }

        var cleaned = CleanMessage(message);
        if (string.IsNullOrWhiteSpace(code))
        {
            return cleaned;
        }

        // Removal is anchored at the start and ignores case. Example: "[BR-CO-10] - Sum" with code
        // "BR-CO-10" leaves "Sum".
        if (FrenchSemanticCodeInfoRegex.IsMatch(cleaned))
        {
            var pattern = "^" + Regex.Escape(code) + "\\s*:\\s*";
            cleaned = Regex.Replace(cleaned, pattern, string.Empty, RegexOptions.IgnoreCase);
        }
        else if (StandardCodeInfoRegex.IsMatch(cleaned))
        {
            var pattern = "^\\[" + Regex.Escape(code) + "\\]\\s*-?\\s*";
            cleaned = Regex.Replace(cleaned, pattern, string.Empty, RegexOptions.IgnoreCase);
        }

        return CleanMessage(cleaned);
    }

    /// <summary>
    /// Cleans a message by removing any indentation tabs and trimming whitespace.
    /// </summary>
    /// <param name="message">The message to clean up.</param>
    /// <returns>The cleaned message.</returns>
    private static string CleanMessage(string message)
    {
        if (string.IsNullOrWhiteSpace(message))
        {
            return string.Empty;
        }

        // Remove newline characters and their indentation
        var cleaned = message
            .Replace("\r\n", " ")
            .Replace("\r", " ")
            .Replace("\n", " ")
            .Trim();

        // Normalise repeated whitespace
        cleaned = WhitespaceRegex.Replace(cleaned, " ");

        return cleaned;
    }

    /// <summary>
    /// Processes Schematron <value-of select="..."/> tags in a message and evaluates them as XPath expressions.
    /// </summary>
    /// <param name="message">The message containing <value-of select="..."/> tags.</param>
    /// <param name="nav">The XPathNavigator context for evaluation.</param>
    /// <param name="schematronContext">The namespace manager for XPath evaluation.</param>
    /// <param name="evaluatedVariables">The dictionary of evaluated variables.</param>
    /// <returns>The message with <value-of select="..."/> tags replaced by their evaluated values.</returns>
    private static string ProcessValueOfTags(
        string message,
        XPathNavigator nav,
        XmlNamespaceManager schematronContext,
        Dictionary<XmlQualifiedName, object> evaluatedVariables)
    {
        // The match is literal and case-sensitive on "<value-of", even though the regex below
        // ignores case.
        if (string.IsNullOrWhiteSpace(message) || !message.Contains("<value-of"))
        {
            return message;
        }

        // Pattern to match <value-of select="..."/> or <value-of select="..."></value-of>
        // Handles both self-closing and paired tags, with optional whitespace
        var regex = new Regex(@"<value-of\s+select=""([^""]+)""[^>]*?/?>(?:</value-of>)?", RegexOptions.IgnoreCase);
        
        // Only double-quoted select attributes are matched, in both the self-closing and the
        // paired form.
        return regex.Replace(message, match =>
        {
            // "&amp;" is unescaped after "&lt;" and "&gt;", so "&amp;lt;" becomes "&lt;" and not
            // "<".
            var xpathExpression = match.Groups[1].Value;
            
            // Any failure, including an invalid expression, leaves "[expr]" in the message with
            // the expression as written.
            try
            {
                // Unescape XML entities in the XPath expression
                var unescapedExpression = xpathExpression
                    .Replace("&lt;", "<")
                    .Replace("&gt;", ">")
                    .Replace("&amp;", "&")
                    .Replace("&quot;", "\"");
                
                // Clean the XPath expression
                var cleanedExpression = unescapedExpression.Trim();
                
                // Evaluate the XPath expression in the context of the current node
                var expression = Wmhelp.XPath2.XPath2Expression.Compile(cleanedExpression, schematronContext);
                // Compiled afresh on every call; these expressions are not cached.
                var result = nav.XPath2Evaluate(expression, evaluatedVariables);
                
                // Convert result to string
                if (result is XPath2NodeIterator nodeIterator)
                {
                    // Only the first node's string value is used. Other results go through
                    // ToString.
                    if (nodeIterator.Count > 0)
                    {
                        // Get the first node and return its value
                        nodeIterator.MoveNext();
                        var firstNode = nodeIterator.Current;
                        return firstNode?.Value ?? string.Empty;
                    }
                    return string.Empty;
                }
                
                return result?.ToString() ?? string.Empty;
            }
            catch (Exception)
            {
                // If evaluation fails, return the expression in brackets
                return $"[{xpathExpression}]";
            }
        });
    }

    // Builds a stable key from the namespace mappings of the namespace manager
    private static string GetNamespaceContextKey(XmlNamespaceManager namespaceManager)
    {
        // Extract all namespace mappings
        var namespaceMappings = namespaceManager
            .Cast<string>()
            .Where(prefix => prefix != "xml" && prefix != "xmlns") // exclude built-in namespaces for consistency
            .Select(prefix => new { Prefix = prefix, Uri = namespaceManager.LookupNamespace(prefix) })
            .Where(n => !string.IsNullOrEmpty(n.Uri))
            .Select(n => $"{n.Prefix}={n.Uri}")
            .ToList();

        // Sorting makes the key independent of declaration order. "xml", "xmlns" and the empty-URI
        // default mapping are excluded. Example: "ram=urn:a;rsm=urn:b".
        namespaceMappings.Sort();
        return string.Join(";", namespaceMappings);
    }

    /// <summary>
    /// Tries to evaluate an XPath expression using cached compiled expressions and locks when available.
    /// </summary>
    private static bool TryEvaluateWithCachedExpression(
        string cacheKey,
        string cleanedExpression,
        XmlNamespaceManager schematronContext,
        XPathNavigator navigator,
        Dictionary<XmlQualifiedName, object> evaluatedVariables,
        out object returnType,
        out object result,
        out bool usedFallback)
    {
        returnType = XPath2ResultType.Error;
        result = null;
        usedFallback = false;

        // Compilation runs inside GetOrAdd. A compile error propagates and nothing is cached for
        // that key. Entries are never removed, so the cache grows with each distinct test and
        // namespace combination.
        var (xpathExpr, exprLock) = XpathCache.GetOrAdd(cacheKey, _ =>
        {
            var expr = Wmhelp.XPath2.XPath2Expression.Compile(cleanedExpression, schematronContext);
            return (expr, new object());
        });

        // Try to acquire the expression lock with a small timeout to avoid long waits when contention exists.
        var lockTaken = false;
        try
        {
            // Evaluations of one cached expression are serialized. After waiting 100 ms, a private
            // copy is compiled and used instead, so threads do not queue behind each other.
            lockTaken = Monitor.TryEnter(exprLock, TimeSpan.FromMilliseconds(100));
            if (lockTaken)
            {
                try
                {
                    returnType = xpathExpr.GetResultType(evaluatedVariables);
                    result = navigator.XPath2Evaluate(xpathExpr, evaluatedVariables);
                    return true;
                }
                catch (Exception ex) when (ex is not Wmhelp.XPath2.XPath2Exception)
                {
                    return false;
                }
            }
            else
            {
                // Fallback: compile a fresh expression and evaluate without waiting for the cached lock.
                usedFallback = true;
                try
                {
                    var freshExpr = Wmhelp.XPath2.XPath2Expression.Compile(cleanedExpression, schematronContext);
                    returnType = freshExpr.GetResultType(evaluatedVariables);
                    result = navigator.XPath2Evaluate(freshExpr, evaluatedVariables);
                    return true;
                }
                catch (Exception ex) when (ex is not Wmhelp.XPath2.XPath2Exception)
                {
                    return false;
                }
            }
        }
        finally
        {
            // The lock is released only if it was taken.
            if (lockTaken)
            {
                Monitor.Exit(exprLock);
            }
        }
    }

    /// <summary>
    /// Loads the precompiled Schematron document matching <paramref name="schematronFormat"/>
    /// from the assets directory and returns it as an in-memory XmlDocument.
    /// </summary>
    private static XmlDocument LoadSchematronDocumentWithInclusions(SchematronFormat schematronFormat)
    {
        string schematronPath;
        // Schematron files are expected in FacturXAssets/Schematrons next to the assembly. A
        // missing file raises FileNotFoundException.
        var assetsDirectory = Path.Combine(FacturXHelpers.GetFacturXAssetsDirectory(typeof(CommonValidationHelpers).Assembly), "Schematrons");

        switch (schematronFormat)
        {
            case SchematronFormat.BasicWL:
                schematronPath = Path.Combine(assetsDirectory, @"basicwl-precompiled.sch");
                break;
            case SchematronFormat.Basic:
                schematronPath = Path.Combine(assetsDirectory, @"basic-precompiled.sch");
                break;
            case SchematronFormat.EN16931:
                schematronPath = Path.Combine(assetsDirectory, @"en16931-precompiled.sch");
                break;
            case SchematronFormat.Extended:
                schematronPath = Path.Combine(assetsDirectory, @"extended-precompiled.sch");
                break;
            case SchematronFormat.XP_Z12_012:
                schematronPath = Path.Combine(assetsDirectory, @"BR-FR-Flux2-CII-Schematron-precompiled.sch");
                break;
            case SchematronFormat.CDAR:
                schematronPath = Path.Combine(assetsDirectory, @"BR-FR-CDV-CDAR-Schematron-precompiled.sch");
                break;
            case SchematronFormat.Flux10:
                schematronPath = Path.Combine(assetsDirectory, @"flux10-precompiled.sch");
                break;
            case SchematronFormat.ExtendedCtcFr:
                schematronPath = Path.Combine(assetsDirectory, @"extended-ctc-fr-precompiled.sch");
                break;
            case SchematronFormat.None:
            default:
                // None, and any format without a case here, throws NotImplementedException. A new
                // format needs its own case.
                throw new NotImplementedException();
        }

        if (!File.Exists(schematronPath))
        {
            throw new FileNotFoundException($"The file '{schematronPath}' does not exist.");
        }

        var schematronDoc = new XmlDocument();
        // The whole file is read as text first. File.ReadAllText honours a byte order mark and
        // otherwise assumes UTF-8.
        var schematronReader = new StringReader(File.ReadAllText(schematronPath));

        // No external resource resolution; DTD processing stays prohibited by default.
        var settings = new XmlReaderSettings
        {
            XmlResolver = null
        };

        // With the resolver null and default DTD handling, a DOCTYPE in the schematron raises
        // XmlException.
        using (var reader = XmlReader.Create(schematronReader, settings))
        {
            schematronDoc.Load(reader);
        }

        return schematronDoc;
    }

    internal static string GetSchematronVersion(SchematronFormat schematronFormat)
    {
        var validationSchema = LoadAndPrepareValidationSchema(schematronFormat);
        if (validationSchema != null)
        {
            var title = validationSchema.Title;
            if (title != null)
            {
                // Takes the first dotted number with two to four parts. "Rules 1.3.14 CII" gives
                // "1.3.14". A missing schema, a null title or no match gives "Unknown".
                var match = TitleRegex.Match(title);
                if (match.Success)
                {
                    return match.Value;
                }
            }
        }

        return "Unknown";
    }

    /// <summary>
    /// Loads the Schematron schema matching the specified format.
    /// </summary>
    /// <param name="schematronFormat">The Schematron format to use.</param>
    /// <returns>A SchematronSchema instance deserialized from the schema document.</returns>
    internal static SchematronSchema LoadAndPrepareValidationSchema(SchematronFormat schematronFormat)
    {
        return LoadValidationSchema(schematronFormat);
    }

    /// <summary>
    /// Replaces the schematron parameter references in the document with the values declared by its param elements.
    /// </summary>
    /// <param name="xmlDocument">The Schematron document to modify in-place.</param>
    internal static void ReplaceParamsInXmlDocument(XmlDocument xmlDocument)
    {
        if (xmlDocument == null || xmlDocument.DocumentElement == null)
        {
            return;
        }

        // Look for params in the Schematron document
        var nsManager = new XmlNamespaceManager(xmlDocument.NameTable);
        // Only param elements in the ISO Schematron namespace are found. A later param with the
        // same name replaces an earlier one.
        nsManager.AddNamespace("ns", "http://purl.oclc.org/dsdl/schematron");
        
        var paramNodes = xmlDocument.SelectNodes("//ns:param", nsManager);
        if (paramNodes == null) return;
        
        var paramReplaceNeeded = new Dictionary<string, string>();
        foreach (XmlNode paramNode in paramNodes)
        {
            if (paramNode.Attributes != null)
            {
                var name = paramNode.Attributes["name"]?.Value;
                var value = paramNode.Attributes["value"]?.Value;
                if (name != null && value != null)
                {
                    paramReplaceNeeded[name] = value;
                }
            }
        }

        // Replacement is a plain substring replace. With params "a" and "ab", "$ab" is rewritten
        // by "$a" if "a" is handled first.
        foreach (var param in paramReplaceNeeded)
        {
            ReplaceParamInNodes(xmlDocument, param);
        }
    }

    /// <summary>
    /// Performs in-place replacement of a schematron parameter reference with its concrete value within a Schematron document.
    /// </summary>
    /// <param name="xmlDocument">The Schematron document to modify in-place.</param>
    /// <param name="param">A key/value pair where the key is the parameter name (without leading '$') and the value is the replacement text; replacements occur in rule/@context and assert/@test.</param>
    internal static void ReplaceParamInNodes(XmlDocument xmlDocument, KeyValuePair<string, string> param)
    {
        // Elements are matched by qualified name, so prefixed elements such as "sch:assert" are
        // not touched. Only assert/@test and rule/@context are rewritten; reports and let values
        // are not.
        var nodes = xmlDocument.SelectNodes("//*");
        if (nodes != null)
        {
            foreach (XmlNode node in nodes)
            {
                if (node.Name == "assert")
                {
                    var attribute = node.Attributes?["test"];
                    if (attribute != null)
                    {
                        attribute.Value = attribute.Value.Replace("$" + param.Key, param.Value);
                    }
                }
                else if (node.Name == "rule")
                {
                    var attribute = node.Attributes?["context"];
                    if (attribute != null)
                    {
                        attribute.Value = attribute.Value.Replace("$" + param.Key, param.Value);
                    }
                }
            }
        }
    }

    private static readonly Regex TitleRegex = new(@"\d+(?:\.\d+){1,3}", RegexOptions.Compiled);
    private static readonly Regex StandardCodeInfoRegex = new(@"\[(?<code>[\w.-]+)\]\s*-?\s*", RegexOptions.Compiled);
    /// <summary>
    /// Anchored at the start. A code may chain segments with "/", as in "BR-FR-01/X".
    /// </summary>
    private static readonly Regex FrenchSemanticCodeInfoRegex = new(@"^(?<code>BR-[\w-]+(?:/[\w-]+)*)\s*:\s*", RegexOptions.Compiled);
    private static readonly Regex WhitespaceRegex = new(@"\s+", RegexOptions.Compiled);
    
    // Cache compiled XPath expressions to avoid recompilation
    private static readonly ConcurrentDictionary<string, (Wmhelp.XPath2.XPath2Expression expression, object locker)> XpathCache = new();

    // Cache loaded Schematron schemas per format to avoid repeated file I/O.
    private static readonly ConcurrentDictionary<SchematronFormat, SchematronSchema> SchematronCache = new();

    // Lazily initialized, shared serializer to avoid repeated XmlSerializer allocations.
    private static readonly Lazy<XmlSerializer> SchematronSerializer = new Lazy<XmlSerializer>(() => new XmlSerializer(typeof(SchematronSchema)));

    /// <summary>
    /// Determines whether the specified Schematron assertion validation rule is treated as a warning.
    /// </summary>
    /// <remarks>
    /// <c>flag="warning"</c> makes a constraint non-blocking (the invoice is still valid,
    /// but a warning is reported). For report rules, <c>flag="information"</c> is treated as a warning
    /// to keep reporting non-blocking.
    /// </remarks>
    private static bool IsWarningFlag(Assert validationRule)
    {
        return string.Equals(validationRule.Flag, "warning", StringComparison.OrdinalIgnoreCase)
            || (validationRule is Report && string.Equals(validationRule.Flag, "information", StringComparison.OrdinalIgnoreCase));
    }
}
