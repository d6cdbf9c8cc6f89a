using System.Runtime.Serialization;

namespace sellaRex.FacturX.Core.CIIExtensions
{
    /// <summary>
    /// List of supported values : <see href="https://www.etalab.gouv.fr/wp-content/uploads/2025/11/Liste-indicateurs-processus-metiers.pdf">Liste des indicateurs de processus métiers - martinique.gouv.fr -novembre 2025</see>
    /// </summary>
    public enum BusinessProcessTypeCode
    {
        ///A1 Dépôt de facture
        [EnumMember(Value = "A1")]
        InvoiceDeposit,
        ///A2 Dépôt de facture d'acompte
        [EnumMember(Value = "A2")]
        PrepaidInvoiceDeposit,
        ///B1 Facturation relative à un achat de biens
        [EnumMember(Value = "B1")]
        Goods,
        ///S1 Facturation relative à un achat de services
        [EnumMember(Value = "S1")]
        Services,
        ///M1 Facturation mixte de bien et service
        [EnumMember(Value = "M1")]
        Mixed,
        ///B2 Facturation relative au paiement d’un bien
        [EnumMember(Value = "B2")]
        GoodsPaid,
        ///S2 Facturation relative au paiement d’un service
        [EnumMember(Value = "S2")]
        ServicesPaid,
        ///M2 Facturation mixte relative au paiement d’un bien et d’un service
        [EnumMember(Value = "M2")]
        MixedPaid,
        ///S3 Facturation relative au paiement de la partie sous-traitée des services avec paiement direct
        [EnumMember(Value = "S3")]
        ServicesSubContractingWithDirectPayment,
        ///B4 Facturation relative à un achat de bien final
        [EnumMember(Value = "B4")]
        GoodsFinal,
        ///S4 Facturation relative à un achat de service final
        [EnumMember(Value = "S4")]
        ServicesFinal,
        ///M4 Facturation mixte relative à un achat bien et service final
        [EnumMember(Value = "M4")]
        MixedFinal,
        ///S5 Facturation des services réalisés en totalité par le sous-traitant
        [EnumMember(Value = "S5")]
        ServicesSubContracting,
        ///S6 Facturation des services réalisés par le partenaire
        [EnumMember(Value = "S6")]
        ServicesPartner,
        ///B7 Facturation de biens relative à un cycle post e-reporting B2C
        [EnumMember(Value = "B7")]
        GoodsAfterEReporting,
        ///S7 Facturation de services relative à un cycle post e-reporting
        [EnumMember(Value = "S7")]
        ServicesAfterEReporting
    }
}
