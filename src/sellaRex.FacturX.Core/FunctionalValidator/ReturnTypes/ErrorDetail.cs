/*
 * Holds one validation finding as plain settable strings: the conformance level label, the rule
 * context, the rule text and the value that did not match.
 */
using System;

namespace sellaRex.FacturX.Core.FunctionalValidator.ReturnTypes
{
    [Serializable]
    internal sealed class ErrorDetail
    {
        public string ConformanceLevel { get; set; }
        public string Context { get; set; }
        public string Rule { get; set; }
        public string UnexpectedValue { get; set; }


        /// <summary>
        /// Only ConformanceLevel and Rule are set to empty here; Context and UnexpectedValue stay
        /// null.
        /// </summary>
        public ErrorDetail()
        {
            ConformanceLevel = string.Empty;
            Rule = string.Empty;
        }

        public ErrorDetail(
            string conformanceLevel,
            string context,
            string rule,
            string unexpectedValue)
        {
            ConformanceLevel = conformanceLevel;
            Context = context;
            Rule = rule;
            UnexpectedValue = unexpectedValue;
        }
    }
}
