/*
 * Evaluates XPath 2 expressions against a navigator, passing a table of variable values keyed by
 * qualified name so that $name references in the expression resolve.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Wmhelp.XPath2;

namespace sellaRex.FacturX.Core.FunctionalValidator;

/// <summary>
/// XPath2 evaluation with the schematron variables (<c>$name</c>) bound to their evaluated values.
/// </summary>
internal static class XPath2VariableExtensions
{
    /// <summary>
    /// The navigator is wrapped in a NodeProvider to serve as the context. A precompiled expression
    /// can be reused across calls.
    /// </summary>
    public static object XPath2Evaluate(this XPathNavigator navigator, XPath2Expression expression,
        IDictionary<XmlQualifiedName, object> variables)
        => expression.Evaluate(new NodeProvider(navigator), variables);

    /// <summary>
    /// Compiles the string on every call, resolving prefixes through the resolver. For repeated
    /// evaluation, compile once and use the other overload.
    /// </summary>
    public static object XPath2Evaluate(this XPathNavigator navigator, string xpath, IXmlNamespaceResolver resolver,
        IDictionary<XmlQualifiedName, object> variables)
        => navigator.XPath2Evaluate(XPath2Expression.Compile(xpath, resolver), variables);
}
