/*
 * Collects ErrorDetail entries; an empty collection counts as a successful validation.
 */
using System;
using System.Collections.ObjectModel;

namespace sellaRex.FacturX.Core.FunctionalValidator.ReturnTypes
{
    [Serializable]
    class ErrorDetails
    {
        public Collection<ErrorDetail> ValidationResults { get; }

        public ErrorDetails() => ValidationResults = new Collection<ErrorDetail>();

        /// <summary>
        /// Returns true only when no entry was added, so a single detail already means failure.
        /// </summary>
        public bool IsSuccessfullValidation()
        {
            return ValidationResults.Count == 0;
        }
    }
}
