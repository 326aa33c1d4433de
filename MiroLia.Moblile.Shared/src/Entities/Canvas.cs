using System;

namespace MiroLia.Moblile.Shared.Entities
{
    /// <summary>
    /// One canvas from a single photo; a null FsPhotoId marks it as not uploaded yet.
    /// </summary>
    public class Canvas
    {
        public Guid Id { get; set; }
        public string Size { get; set; }
        public decimal Price { get; set; }
        public int Quantity { get; set; }
        public int? FsPhotoId { get; set; }
        public string LocalFilePath { get; set; }
    }
}
