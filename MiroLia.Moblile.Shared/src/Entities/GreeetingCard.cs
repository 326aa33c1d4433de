/*
 * Holds the greeting card on an order: quantity, template id, optional FsGreetingCardId, and baby
 * or wedding details.
 */
namespace MiroLia.Moblile.Shared.Entities
{
        public class GreeetingCard
    {
        public int? FsGreetingCardId { get; set; }
        public BabyDetails BabyDetails { get; set; }
        public WeddingDetails WeddingDetails { get; set; }
        public int Quantity { get; set; }
        public int TemplateId { get; set; }
    }
}
