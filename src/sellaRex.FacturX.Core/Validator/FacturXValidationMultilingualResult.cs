/*
 * Holds the multilingual failures of one validation; the result counts as valid exactly when there
 * are none.
 */
using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace sellaRex.FacturX.Core.Validator
{
    /// <summary>
    /// Result of a validation where results are multilingual
    /// </summary>
    public sealed class FacturXValidationMultilingualResult
    {
        public IReadOnlyCollection<FacturXValidationMultilingualFailure> ValidationFailures { get; private set; }
        public bool IsValid => ValidationFailures.Count == 0;

        public FacturXValidationMultilingualResult(IEnumerable<FacturXValidationMultilingualFailure> validationFailures)
        {
            // The input is copied into an array, so later changes to the source sequence do not
            // affect the result; a null sequence throws.
            ValidationFailures = validationFailures.ToArray();
        }
    }
}
