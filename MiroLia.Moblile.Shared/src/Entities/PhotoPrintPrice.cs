/*
 * Holds a named price for a print size, identified by both PrintSizeId and PrintSizeCode, together
 * with minimum and maximum quantity thresholds.
 */
namespace MiroLia.Moblile.Shared.Entities
{
    public class PhotoPrintPrice
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int MaxQuantityThreshold { get; set; }
        public int MinQuantityThreshold { get; set; }
        public decimal Price { get; set; }

        public int PrintSizeId { get; set; }
        public string PrintSizeCode { get; set; }

    }
}
