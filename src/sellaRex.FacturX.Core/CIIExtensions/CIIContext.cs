namespace sellaRex.FacturX.Core.CIIExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using sellaRex.FacturX.Core.D22B;

    /// <summary>
    /// Class CIIContext.
    /// </summary>
    public class CIIContext
    {
        /// <summary>
        /// The enum members
        /// </summary>
        private static readonly Dictionary<string, string> EnumMembers
            = typeof(BusinessProcessTypeCode)
                    .GetTypeInfo()
                    .DeclaredMembers
                    .Where(mi => mi.IsDefined(typeof(System.Runtime.Serialization.EnumMemberAttribute)))
                    .ToDictionary(
                        mi => mi.GetCustomAttribute<System.Runtime.Serialization.EnumMemberAttribute>()!.Value,
                        mi => mi.Name);

        /// <summary>
        /// Gets the type of the business process.
        /// </summary>
        /// <value>The type of the business process.</value>
        public BusinessProcessTypeCode? BusinessProcessType { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CIIContext"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        internal CIIContext(ExchangedDocumentContextType node)
        {
            // Only the first context parameter is read. Any missing link, including a null node,
            // gives null instead of throwing.
            var value = node?.BusinessProcessSpecifiedDocumentContextParameter?.FirstOrDefault()?.ID?.Value;

            BusinessProcessType = ParseBusinessProcessType(value);
        }

        /// <summary>
        /// Parses the type of the business process.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Nullable&lt;BusinessProcessTypeCode&gt;.</returns>
        private static BusinessProcessTypeCode? ParseBusinessProcessType(string? value)
        {
            // Blank input means no process was given.
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            // The lookup matches the EnumMember text exactly and case-sensitively, not the member
            // name. With no match, the default pair has a null Value, so TryParse fails and null
            // is returned.
            var translation = EnumMembers.SingleOrDefault(kv => kv.Key == value);
            return Enum.TryParse(translation.Value, out BusinessProcessTypeCode type)
                ? type
                : null;
        }
    }
}
