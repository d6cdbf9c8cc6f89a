/*
 * Contract for one extra check over the invoice in an AdditionalValidationContext, which reports
 * its outcome as a result object.
 */
using System.Threading;
using System.Threading.Tasks;

namespace sellaRex.FacturX.Core.Validator
{
    public interface IAdditionalValidator
    {
        Task<FacturXValidationResult> Validate(AdditionalValidationContext context, CancellationToken cancellationToken = default);
    }
}
