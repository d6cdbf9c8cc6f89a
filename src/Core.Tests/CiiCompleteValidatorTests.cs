/*
 * Checks that the complete CII validator merges PDF failures passed in by the caller with the
 * failures it finds in the XML. The PDF failures come first in the result, for both the
 * single-language and the multilingual result.
 */
using System.Linq;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.Validator;
using Xunit;
using static sellaRex.FacturX.Core.Tests.TestData;

namespace sellaRex.FacturX.Core.Tests;

public class CiiCompleteValidatorTests
{
    [Fact]
    public async Task PdfStructuralAndFunctionalFailuresAreMerged()
    {
        var validator = Get<IFacturXCiiCompleteValidator>();
        var (code, message, afnorCode, afnorMessage) = FacturXValidationErrors.GetErrorMessage(FacturXValidationErrors.Name.NotPdfa3aFormat);
        var pdfFailures = new[] { new FacturXValidationFailure(code, message, afnorCode, afnorMessage) };
        var faults = new[] { ("<ram:LineOne>12 rue de la République</ram:LineOne>", ""), ("<ram:ID>F2026-0042</ram:ID>", "<ram:ID>F2026 0042</ram:ID>") };

        Assert.True((await validator.ValidateFacturXCii(Document(CiiModelTests.ValidBasicInvoice), [], null, null)).IsValid);

        var result = await validator.ValidateFacturXCii(Document(CiiModelTests.ValidBasicInvoice, faults), pdfFailures, null, null);
        // The PDF failure vld-0003 comes first. It is followed by the two XML failures that the
        // edits cause: the missing seller street and the invoice number containing a space.
        Assert.Equal(["vld-0003", "vld-0022", "vld-0026"], result.Errors.Select(e => e.Code));

        var multilingual = await validator.ValidateFacturXCiiMultilingual(Document(CiiModelTests.ValidBasicInvoice, faults), pdfFailures);
        Assert.Equal(
            [("vld-0003", "PDF/A-3 not found", "PDF/A-3 non trouvé"),
             ("vld-0022", "The address of the seller is mandatory", "L'adresse du vendeur est obligatoire"),
             ("vld-0026", "The invoice does not comply with the french functional specifications", "La facture n'est pas conforme aux spécifications fonctionnelles françaises")],
            multilingual.ValidationFailures.Select(f => (f.Code, f.Messages[FacturXValidationErrors.Language.EN], f.Messages[FacturXValidationErrors.Language.FR])));
    }
}
