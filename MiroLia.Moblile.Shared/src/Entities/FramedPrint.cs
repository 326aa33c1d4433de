/*
 * Holds one framed print on an order: size, price, quantity, local image path and an optional
 * FsPhotoId.
 */
using System;

namespace MiroLia.Moblile.Shared.Entities
{
        public class FramedPrint
    {

        public Guid Id { get; set; }
        public string Size { get; set; }
        public decimal Price { get; set; }
        public int Quantity { get; set; }
        public int? FsPhotoId { get; set; }
        public string LocalFilePath { get; set; }

    }
}
