/*
 * Declares the data transfer types exchanged with the server: per-product order lines, order
 * requests that derive from OrderDto and add item lists, coupon requests and results, payment,
 * shipping and cost updates, and the generic ServiceResponse wrapper. The types carry no logic
 * beyond constructors that start their collections empty, so a new order can have items added
 * straight away. UserContext is the type ApiClientBase serializes into its UserContext header.
 */
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Enums;
using System;
using System.Collections.Generic;

namespace MiroLia.Moblile.Shared.Dtos
{
    /// <summary>
    /// One canvas order line: photo, quantity, optional photo block id and a size code string;
    /// FramedPrintDto and PhotoBlockDto have the same four fields.
    /// </summary>
    public class CanvasDto
    {
        public int? PhotoBlockId  { get; set; }
        public int PhotoId { get; set; }
        public int Quantity { get; set; }
        public string Size{ get; set; }
    }

    public class ChargeRequest
    {
        public string TokenId { get; set; }
        public decimal Amount { get; set; }
        public string Description { get; set; }

        public string CurrencyCode { get; set; }

        public string EmailAddress { get; set; }
    }

    /// <summary>
    /// Coupon with a validity window, a decimal value, a linked product and a nullable
    /// free-shipping flag.
    /// </summary>
    public class Coupon
    {
        public int CouponId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime EffectiveDate { get; set; }
        public DateTime EndDate { get; set; }
        public decimal Value { get; set; }
        public Product Product { get; set; }
        public bool? FreeShipping { get; set; }
    }

    public class CouponRequestDto
    {
        public string Code { get; set; }
        public IList<OrderItemDetail> OrderItemDetails { get; set; }
    }

    /// <summary>
    /// Bundles a coupon request with the customer and order details as public fields rather than
    /// properties, which Json.NET still serializes by default.
    /// </summary>
    public class CouponRequestDto2
    {
        public CouponRequestDto couponRequestDto;        
        public Customer customer;
        public OrderDetails orderDetails;
    }

    /// <summary>
    /// Result of applying one coupon: the discount amount, whether shipping is free, and the coupon
    /// itself.
    /// </summary>
    public class CouponResponseDto
    {
        public decimal Discount { get; set; }

        public bool FreeShipping { get; set; }

        public Coupon Coupon { get; set; }
    }

    public class FramedPrintDto
    {
        public int? PhotoBlockId { get; set; }
        public int PhotoId { get; set; }
        public int Quantity { get; set; }
        public string Size { get; set; }
    }

    public class GreetingCardOrderDto: OrderDto
    {
        public int GreetingCardId { get; set; }
        public int Quantity { get; set; }
    }

    public class MultiProductCouponRequestDto
    {
        public string Code { get; set; }       
    }

    /// <summary>
    /// Discounts split by product kind plus their total, a free-shipping flag and a nullable coupon
    /// id.
    /// </summary>
    public class MultiProductCouponResponeDto
    {        
        public decimal PrintsDiscount { get; set; }

        public decimal FramedPrintsDiscount { get; set; }

        public decimal PhotoBlocksDiscount { get; set; }

        public decimal CanvasesDiscount { get; set; }

        public decimal TotalDiscount { get; set; }

        public bool FreeShipping { get; set; }

        public int? CouponId { get; set; }
    }

    public class OrderCanvasDto: OrderDto
    {
        /// <summary>
        /// Starts with an empty list so lines can be added without a null check; the setter can
        /// still replace it.
        /// </summary>
        public OrderCanvasDto()
        {
            CanvasDtos = new List<CanvasDto>();
        }
        public IList<CanvasDto> CanvasDtos { get; set; }
    }

    /// <summary>
    /// Uses the ProductsCategory enum from this file, not the Entities ProductCategory used by
    /// OrderDto, and exposes public fields.
    /// </summary>
    public class OrderDetails
    {
        public ProductsCategory ProductCategory;
        public decimal Price;
        public DateTime OrderDate;
    }
    
    /// <summary>
    /// Common order header: customer, shipping address, status, prices, discount, coupon and
    /// currency. Subclasses add item lists or, for greeting cards, a card id and quantity.
    /// </summary>
    public class OrderDto
    {
        public int? FsOrderId { get; set; }
        public int CustomerId { get; set; }
        public string ShipToName { get; set; }
        public string ShipToAddressLine1 { get; set; }
        public string ShipToAddressLine2 { get; set; }
        public string ShipToTownCity { get; set; }
        public string ShipToCounty { get; set; }
        public string ShipToCountry { get; set; }
        public string ShipToPostCode { get; set; }
        public OrderStatus OrderStatus { get; set; }
        public decimal OrderPrice { get; set; }
        public decimal ShippingCost { get; set; }
        public ProductCategory ProductCategory { get; set; }
        public string SourceDevice { get; set; }
        public decimal? Discount { get; set; }
        public int? CouponId { get; set; }
        public string CountryCode { get; set; }
        public string CurrencyCode { get; set; }
    }
    
    public class OrderFramedPrintDto: OrderDto
    {
        public OrderFramedPrintDto()
        {
            FramedPrintDtos = new List<FramedPrintDto>();
        }
        public IList<FramedPrintDto> FramedPrintDtos { get; set; }
    }

    public class OrderItemDetail
    {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
    }

    public class OrderMultiProductDto: OrderDto
    {
        /// <summary>
        /// Creates all four lists empty, so one order can mix prints, framed prints, photo blocks
        /// and canvases, and any kind it lacks serializes as an empty array.
        /// </summary>
        public OrderMultiProductDto()
        {
            OrderPhotoPrintItems = new List<OrderPhotoPrintItemDto>();
            PhotoBlockDtos = new List<PhotoBlockDto>();
            FramedPrintDtos = new List<FramedPrintDto>();
            CanvasDtos = new List<CanvasDto>();
        }
        public IList<OrderPhotoPrintItemDto> OrderPhotoPrintItems { get; set; }
        public IList<FramedPrintDto> FramedPrintDtos { get; set; }
        public IList<PhotoBlockDto> PhotoBlockDtos { get; set; }
        public IList<CanvasDto> CanvasDtos { get; set; }
    }

    public class OrderPhotoBlockDto: OrderDto
    {
        public OrderPhotoBlockDto()
        {
            PhotoBlockDtos = new List<PhotoBlockDto>();               
        }
        public IList<PhotoBlockDto> PhotoBlockDtos { get; set; }
    }

    public class OrderPhotoPrintDto: OrderDto
    {
        public OrderPhotoPrintDto()
        {
            OrderPhotoPrintItems = new List<OrderPhotoPrintItemDto>();
        }
        public IList<OrderPhotoPrintItemDto> OrderPhotoPrintItems { get; set; }
    }

    public class OrderPhotoPrintItemDto
    {
        /// <summary>
        /// Lets the item be built empty and filled through its setters.
        /// </summary>
        public OrderPhotoPrintItemDto()
        {

        }
        /// <summary>
        /// Copies each argument into its property; description goes to ItemDescription.
        /// </summary>
        public OrderPhotoPrintItemDto(int imageId, int quantity, int productPriceId, string description, string printSizeCode)
        {
            ImageId = imageId;
            Quantity = quantity;
            ProductPriceId = productPriceId;
            ItemDescription = description;
            PrintSizeCode = printSizeCode;
        }
        public int Quantity { get; set; }
        public int ImageId { get; set; }
        public int ProductPriceId { get; set; }
        public string ItemDescription { get; set; }
        public string PrintSizeCode { get; set; }
    }
   
    public class PhotoBlockDto
    {
        public int? PhotoBlockId { get; set; }
        public int PhotoId { get; set; }
        public int Quantity { get; set; }
        public string Size { get; set; }
    }

    /// <summary>
    /// Adds a typed Result to ServiceResponse; Success and Errors come from the base.
    /// </summary>
    public class ServiceResponse<T> : ServiceResponse
    {
        public T Result { get; set; }        
    }

    public class ServiceResponse
    {
        /// <summary>
        /// Errors starts as an empty list, so callers can add or iterate without a null check.
        /// </summary>
        public ServiceResponse()
        {
            Errors = new List<string>();
        }
        public bool Success {get; set;}
        public IList<string> Errors { get; set; }
    }
    
    public class ShippingCosts
    {
        public IList<ShippingCost> Costs { get; set; }
        public string AddditionalInfo { get; set; }
    }

    /// <summary>
    /// Quantity and Price are strings here, so any numeric use needs parsing.
    /// </summary>
    public class ShippingCost
    {
        public string Quantity { get; set; }
        public string Price { get; set; }
    }
    
    /// <summary>
    /// Stripe payment intent id with its client secret.
    /// </summary>
    public class StripePaymentIntentResponse
    {
        public string IntentId { get; set; }
        public string ClientSecret { get; set; }
    }

    public class StripePaymentIntentStatus
    {
        public string Status { get; set; }
    }

    /// <summary>
    /// Cost figures for an order update: product and shipping totals, discount and optional coupon
    /// id.
    /// </summary>
    public class UpdateOrderCostsDto
    {
        public decimal ProductCosts { get; set; }
        public decimal ShippingCosts { get; set; }
        public decimal Discount { get; set; }
        public int? CouponId { get; set; }
    }

    /// <summary>
    /// Filled from a Customer's email and password and serialized to JSON by
    /// ApiClientBase.SetAuthHeader.
    /// </summary>
    public class UserContext
    {
        public string EmailAddress { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Its nine members match the first nine of Entities ProductCategory in name and order, so
    /// their integer values agree; the three later ProductCategory members have no counterpart
    /// here.
    /// </summary>
    public enum ProductsCategory
    {
        PhotoPrint,
        GiftCard,
        PhotoBook,
        CreditPack,
        Unknown,
        GreetingCard,
        PhotoBlock,
        FramedPrint,
        Canvas
    }
}
