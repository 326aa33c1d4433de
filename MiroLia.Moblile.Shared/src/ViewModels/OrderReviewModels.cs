/*
 * Review screen data per product category. Each subclass adds one list whose items are empty
 * subclasses of the shared Item, so every category's line carries the same size, quantity, cost,
 * product id and name. Shipping and total sit on the base class; Discount is nullable, so "no
 * discount" can be told apart from a zero discount.
 */
using System.Collections.Generic;

namespace MiroLia.Moblile.Shared.ViewModels
{
    /// <summary>
    /// What a review screen shows: one line per size, shipping, discount and the total.
    /// </summary>
    public abstract class OrderReviewModel
    {
        public decimal ShippingCost { get; set; }
        public decimal? Discount { get; set; }
        public decimal Totalcost { get; set; }

        public class Item
        {
            public string Size { get; set; }
            public int Quantity { get; set; }
            public decimal Cost { get; set; }
            public int ProductId { get; set; }
            public string Name { get; set; }
        }
    }

    public class PrintsOrderReviewModel : OrderReviewModel
    {
        public IList<PrintItem> Prints { get; set; } = new List<PrintItem>();
        /// <summary>
        /// The empty subclass only gives this list its own item type.
        /// </summary>
        public class PrintItem : Item { }
    }

    public class PhotoBlockOrderReviewModel : OrderReviewModel
    {
        public IList<PhotoBlockItem> PhotoBlocks { get; set; } = new List<PhotoBlockItem>();
        public class PhotoBlockItem : Item { }
    }

    public class CanvasOrderReviewModel : OrderReviewModel
    {
        public IList<CanvasItem> Canvases { get; set; } = new List<CanvasItem>();
        public class CanvasItem : Item { }
    }

    public class FramedPrintOrderReviewModel : OrderReviewModel
    {
        public IList<FramedPrintItem> FramedPrints { get; set; } = new List<FramedPrintItem>();
        public class FramedPrintItem : Item { }
    }
}
