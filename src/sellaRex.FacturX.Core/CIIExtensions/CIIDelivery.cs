namespace sellaRex.FacturX.Core.CIIExtensions
{
    using System;
    using System.Globalization;

    using sellaRex.FacturX.Core.D22B;

    /// <summary>
    /// Class CIIDelivery.
    /// </summary>
    public class CIIDelivery
    {
        /// <summary>
        /// Gets or sets the delivery date.
        /// </summary>
        /// <value>The delivery date.</value>
        public DateTime? DeliveryDate { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CIIDelivery"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        internal CIIDelivery(HeaderTradeDeliveryType node)
        {
            // A missing level or text that is not exactly eight digits in yyyyMMdd form gives a
            // null date rather than an exception.
            DeliveryDate = !DateTime.TryParseExact(
                ((DateTimeTypeDateTimeString?)node?.ActualDeliverySupplyChainEvent?.OccurrenceDateTime?.Item)?.Value,
                "yyyyMMdd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out DateTime date)
                ? null : date;
        }
    }
}
