/*
 * Checks that the CDAR model survives a trip through each FacturXCdarSerializer form: stream,
 * returned data and async stream. It also checks that the CDAR asset file maps onto the expected
 * model fields, including when it is read from non-seekable streams.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using sellaRex.FacturX.Core.CDAR;
using Xunit;

namespace sellaRex.FacturX.Core.Tests;

public class CdarSerializerTests
{
    internal const string ValidCdar = "Assets/Cdar/cdar_valid.xml";

    [Fact]
    public async Task CdarModelRoundTripsThroughEverySerializerForm()
    {
        var cdar = new CrossDomainAcknowledgementAndResponseType
        {
            ExchangedDocument = new ExchangedDocumentType { ID = new IDType { Value = "CDV-1" } },
            AcknowledgementDocument = new AcknowledgementDocumentType
            {
                TypeCode = new DocumentCodeType { Value = "305" },
                ReferenceReferencedDocument = [new ReferencedDocumentType { IssuerAssignedID = new IDType { Value = "F-1" } }]
            }
        };

        using var stream = new MemoryStream();
        FacturXCdarSerializer.Serialize(cdar, stream);
        var text = System.Text.Encoding.UTF8.GetString(stream.ToArray());
        Assert.Contains("<rsm:CrossDomainAcknowledgementAndResponse", text);
        Assert.Contains("<ram:IssuerAssignedID>F-1</ram:IssuerAssignedID>", text);

        // The stream is handed back right after writing, with no Seek in between. The test expects
        // Deserialize to still read the whole document.
        Assert.Equal("CDV-1", FacturXCdarSerializer.Deserialize(stream)!.ExchangedDocument.ID.Value);
        var fromBinary = FacturXCdarSerializer.Deserialize(FacturXCdarSerializer.Serialize(cdar))!;
        Assert.Equal("F-1", fromBinary.AcknowledgementDocument.ReferenceReferencedDocument[0].IssuerAssignedID.Value);

        using var asyncStream = new MemoryStream();
        await FacturXCdarSerializer.SerializeAsync(cdar, asyncStream);
        Assert.Equal("305", (await FacturXCdarSerializer.DeserializeAsync(asyncStream))!.AcknowledgementDocument.TypeCode.Value);
    }

    [Fact]
    public async Task CdarFileIsReadIntoTheModel()
    {
        using var file = File.OpenRead(ValidCdar);
        var cdar = FacturXCdarSerializer.Deserialize(file)!;

        Assert.Equal("urn.cpro.gouv.fr:1p0:CDV:einvoicingF2", cdar.ExchangedDocumentContext.GuidelineSpecifiedDocumentContextParameter.ID.Value);
        Assert.Equal("Mairie de Rennes", cdar.ExchangedDocument.IssuerTradeParty.Name.Value);
        Assert.Equal("732829320_FACTURES", cdar.ExchangedDocument.RecipientTradeParty[0].GlobalID[0].Value);
        // IssueDateTime holds a choice element in Item, so it must be cast to
        // DateTimeTypeDateTimeString to reach the raw value.
        Assert.Equal("20261116093000", ((DateTimeTypeDateTimeString)cdar.ExchangedDocument.IssueDateTime.Item).Value);
        Assert.False(cdar.AcknowledgementDocument.MultipleReferencesIndicator.Indicator);

        var reference = Assert.Single(cdar.AcknowledgementDocument.ReferenceReferencedDocument);
        Assert.Equal(("F2026-0042", "20261115", "210"),
            (reference.IssuerAssignedID.Value, reference.FormattedIssueDateTime.DateTimeString.Value, reference.ProcessConditionCode.Value));
        Assert.Equal("Taux de TVA erroné", reference.SpecifiedDocumentStatus[0].Reason[0].Value);

        // Streams from TestData.Unseekable must give the same document ID as the file read above,
        // for both the sync and the async reader.
        Assert.Equal(cdar.ExchangedDocument.ID.Value, FacturXCdarSerializer.Deserialize(TestData.Unseekable(ValidCdar))!.ExchangedDocument.ID.Value);
        Assert.Equal(cdar.ExchangedDocument.ID.Value, (await FacturXCdarSerializer.DeserializeAsync(TestData.Unseekable(ValidCdar)))!.ExchangedDocument.ID.Value);
    }
}
