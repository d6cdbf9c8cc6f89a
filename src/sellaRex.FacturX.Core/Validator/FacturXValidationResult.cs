/*
 * Holds the outcome of a Factur-X validation as one fixed array of failures, with warnings stored
 * as the FacturXValidationWarning subclass next to errors. Static factories build results from
 * nothing, from single items, from sequences or from other results. The read-only views split that
 * array by type on each access.
 */
using System.Collections.Generic;
using System.Linq;

namespace sellaRex.FacturX.Core.Validator;

public sealed class FacturXValidationResult
{
    private readonly IReadOnlyCollection<FacturXValidationFailure> _allValidationFailures;

    /// <summary>
    /// An empty array gives a result where IsValid is true and HasWarnings is false.
    /// </summary>
    public static FacturXValidationResult Valid()
    {
        return new FacturXValidationResult(System.Array.Empty<FacturXValidationFailure>());
    }

    public static FacturXValidationResult WithWarnings(IEnumerable<FacturXValidationWarning> warnings)
    {
        return new FacturXValidationResult(warnings);
    }

    public static FacturXValidationResult FromFailures(IEnumerable<FacturXValidationFailure> failures)
    {
        return new FacturXValidationResult(failures);
    }

    /// <summary>
    /// Joins the sequences in argument order with Concat. Aggregate without a seed needs at least
    /// one argument, so calling this with none throws InvalidOperationException.
    /// </summary>
    public static FacturXValidationResult FromFailures(params IEnumerable<FacturXValidationFailure>[] failures)
    {
        return new FacturXValidationResult(failures.Aggregate((current, @new) => current.Concat(@new)));
    }

    public static FacturXValidationResult FromFailure(
        string failureCode,
        string failureMessage,
        string afnorReasonCode = null,
        string afnorReasonMessage = null,
        Dictionary<string, string> details = null)
    {
        return new FacturXValidationResult(new[]
        {
            new FacturXValidationFailure(failureCode, failureMessage, afnorReasonCode, afnorReasonMessage, details)
        });
    }

    public static FacturXValidationResult FromFailure(
        (string Code, string Message, string AfnorReasonCode, string AfnorReasonMessage
            ) validationFailure,
        Dictionary<string, string> dynamicParameters = null)
    {
        return FromFailure(
            validationFailure.Code,
            validationFailure.Message,
            validationFailure.AfnorReasonCode,
            validationFailure.AfnorReasonMessage,
            dynamicParameters);
    }

    public static FacturXValidationResult FromWarning(
        (string Code, string Message, string AfnorReasonCode, string AfnorReasonMessage
            ) validationWarning,
        Dictionary<string, string> details = null)
    {
        return FromWarning(
            validationWarning.Code,
            validationWarning.Message,
            validationWarning.AfnorReasonCode,
            validationWarning.AfnorReasonMessage,
            details);
    }

    public static FacturXValidationResult FromWarning(
        string warningCode,
        string warningMessage,
        string afnorReasonCode,
        string afnorReasonMessage,
        Dictionary<string, string> details = null)
    {
        return new FacturXValidationResult(new[]
        {
            new FacturXValidationWarning(warningCode, warningMessage, afnorReasonCode, afnorReasonMessage, details)
        });
    }

    /// <summary>
    /// Flattens the results in order: merging one result with 1 error and one with 2 warnings gives
    /// 3 entries, IsValid false and HasWarnings true.
    /// </summary>
    public static FacturXValidationResult Merge(params FacturXValidationResult[] results)
    {
        return new FacturXValidationResult(results.SelectMany(r => r.ErrorsAndWarnings));
    }

    /// <summary>
    /// Each access returns a new array copy, so callers cannot change the stored failures.
    /// </summary>
    public IReadOnlyCollection<FacturXValidationFailure> ErrorsAndWarnings
        => _allValidationFailures.ToArray();

    /// <summary>
    /// Uses the same filter as Errors: every entry that is not a warning.
    /// </summary>
    public IReadOnlyCollection<FacturXValidationFailure> ValidationFailures
        => _allValidationFailures.Where(f => f is not FacturXValidationWarning).ToArray();

    public IReadOnlyCollection<FacturXValidationFailure> Errors
        => _allValidationFailures.Where(f => f is not FacturXValidationWarning).ToArray();

    public IReadOnlyCollection<FacturXValidationWarning> Warnings
        => _allValidationFailures.OfType<FacturXValidationWarning>().ToArray();

    /// <summary>
    /// Only errors count, so a result that holds nothing but warnings is still valid.
    /// </summary>
    public bool IsValid => Errors.Count == 0;

    public bool HasWarnings => Warnings.Count > 0;

    private FacturXValidationResult(IEnumerable<FacturXValidationFailure> validationFailures)
    {
        // Materialising here fixes the contents once, so a source list that is cleared or changed
        // later does not alter this result.
        _allValidationFailures = validationFailures.ToArray();
    }
}
