/*
 * An order is a shopping basket that holds photo prints grouped by print size, lists of photo
 * blocks, canvases and framed prints, and an optional greeting card. Editing methods add, replace,
 * re-quantify and remove entries in place. View methods flatten the entries into view models for
 * display. Counting methods compare the entries that already carry an FsPhotoId with all entries
 * to track upload progress. GetTotal and GetCurrencyCode work out the payable amount and the
 * currency from the stored price fields and CountryCode. All methods rely on the four lists the
 * constructor creates being non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.ViewModels;

namespace MiroLia.Moblile.Shared.Entities
{
    public class Order
    {
        /// <summary>
        /// Creating empty lists here lets every method below call Any, Count or foreach without
        /// null checks; GreeetingCard is left null.
        /// </summary>
        public Order()
        {
            PhotoPrints = new List<PhotoPrint>();
            PhotoBlocks = new List<PhotoBlock>();
            Canvases = new List<Canvas>();
            FramedPrints = new List<FramedPrint>();
        }

        public int Id { get; set; }
        public string OrderStatus { get; set; }
        public string UserId { get; set; }
        public string UserEmail { get; set; }
        public string ShipToName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string CityTown { get; set; }
        public string County { get; set; }
        public string Postcode { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// Price, Postage and Discount are nullable; GetTotal treats a null as adding or
        /// subtracting nothing.
        /// </summary>
        public decimal? Price { get; set; }
        public decimal? Postage { get; set; }
        public decimal? Discount { get; set; }
        public string DiscountDescription { get; set; }

        public DateTime DateLastModifid { get; set; }
        public DateTime? OrderSubmittedDate { get; set; }
        public string Device { get; set; }

        public IList<PhotoPrint> PhotoPrints { get; set; }
        public GreeetingCard GreeetingCard { get; set; }
        public IList<PhotoBlock> PhotoBlocks { get; set; }
        public IList<Canvas> Canvases { get; set; }
        public IList<FramedPrint> FramedPrints { get; set; }

        public int? FsOrderId { get; set; } // This will be the MiroLia OrderID;
        public int? MiroLiaCouponId { get; set; }
        public bool FreeDelivery { get; set; }
        public bool Complete { get; set; }
        public string CurrencyCode { get; set; } // EUR

        /// <summary>
        /// Checks the collections in a fixed priority and returns the first non-empty one, so an
        /// order holding both photo blocks and prints reports PhotoBlock; a new order with no
        /// greeting card reports Unknown.
        /// </summary>
        public ProductCategory GetOrderType()
        {
            if (PhotoBlocks.Any())
                return ProductCategory.PhotoBlock;
            if (Canvases.Any())
                return ProductCategory.Canvas;
            if (PhotoPrints.Any())
                return ProductCategory.PhotoPrint;
            if (FramedPrints.Any())
                return ProductCategory.FramedPrint;
            if (GreeetingCard != null)
                return ProductCategory.GreetingCard;

            return ProductCategory.Unknown;
        }

        /// <summary>
        /// Inserts or replaces a photo within the group for the given size, matching on Identifier.
        /// The group is created on first use, so the First calls below always find it. A replaced
        /// photo is removed and then re-added, which moves it to the end of the group's list. The
        /// same identifier may sit in several size groups at once.
        /// </summary>
        public void SaveSelectedPhoto(string size, SelectedPhoto selectedPhoto)
        {
            // create new PhotoPrint group if needed
            if (!PhotoPrints.Any(x => x.PrintSize == size))
            {
                var newGroup = new PhotoPrint
                {
                    PrintSize = size,
                    SelectedPhotos = new List<SelectedPhoto>()
                };

                PhotoPrints.Add(newGroup);
            }

            // if exists modify it first 
            if (PhotoPrints.First(x => x.PrintSize == size).SelectedPhotos.Any(x => x.Identifier == selectedPhoto.Identifier))
            {
                var existingPhoto = PhotoPrints.First(x => x.PrintSize == size).SelectedPhotos.First(x => x.Identifier == selectedPhoto.Identifier);
                PhotoPrints.First(x =>x.PrintSize == size).SelectedPhotos.Remove(existingPhoto);
            }

            PhotoPrints.First(x =>x.PrintSize == size).SelectedPhotos.Add(selectedPhoto);

        }

        /// <summary>
        /// Removes one photo from one size group and, if that leaves the group empty, drops the
        /// group too; a missing size or identifier is a silent no-op.
        /// </summary>
        public void RemovePhotoPrintsBySize(string size, string identifier)
        {
	        if (!PhotoPrints.Any(x => x.PrintSize == size))
	        {
		        return;
	        }

	        if (!PhotoPrints.First(x => x.PrintSize == size).SelectedPhotos.Any(x => x.Identifier == identifier))
	        {
		        return;
	        }

	        var selectedPhoto = PhotoPrints.First(x => x.PrintSize == size).SelectedPhotos
		        .First(x => x.Identifier == identifier);
	        PhotoPrints.First(x => x.PrintSize == size).SelectedPhotos.Remove(selectedPhoto);

	        if (!PhotoPrints.First(x => x.PrintSize == size).SelectedPhotos.Any())
	        {
		        var photoPrint = PhotoPrints.First(x => x.PrintSize == size);
		        PhotoPrints.Remove(photoPrint);
	        }
        }
        
        /// <summary>
        /// Returns the identifiers in a size group in list order, or a new empty list when the size
        /// has no group or the group holds no photos.
        /// </summary>
        public List<string> GetSelectPhotosBySize(string printSizeCode)
        {
            var photos = new List<string>();
            if (!PhotoPrints.Any(x => x.PrintSize == printSizeCode))
            {
                return photos;
            }

            if (!PhotoPrints.FirstOrDefault(x => x.PrintSize == printSizeCode).SelectedPhotos.Any())
            {
                return photos;
            }

            return PhotoPrints.FirstOrDefault(x => x.PrintSize == printSizeCode).SelectedPhotos.Select(x => x.Identifier).ToList();
        }

        /// <summary>
        /// Removes the first photo with the identifier from every size group that holds it. Groups
        /// left empty here stay in PhotoPrints, unlike in RemovePhotoPrintsBySize.
        /// </summary>
        public void RemovePhotoPrintsByIdentifier(string identifier)
        {
            if (!PhotoPrints.Any())
            {
                return;
            }

            foreach(var photoPrint in PhotoPrints)
            {
                if (!photoPrint.SelectedPhotos.Any())
                {
                    continue;
                }

                if (photoPrint.SelectedPhotos.Any(x => x.Identifier == identifier))
                {
                    var selectedPhoto = photoPrint.SelectedPhotos.First(x => x.Identifier == identifier);
                    photoPrint.SelectedPhotos.Remove(selectedPhoto);
                }
            }
        }
          
        /// <summary>
        /// Treats quantity as a delta added to the photo's current quantity. A result below zero is
        /// ignored and the old value is kept: with Quantity 1, a delta of -2 gives -1 and nothing
        /// changes, while -1 gives 0, which is stored, and the photo stays in its group. A missing
        /// size or identifier is a no-op.
        /// </summary>
        public void AdjustPhotoPrintSizeQuantity(string size, string identifier, int quantity)
        {
            if (!PhotoPrints.Any(x => x.PrintSize == size))
            {
                return;
            }

            if (!PhotoPrints.First(x => x.PrintSize == size).SelectedPhotos.Any(x => x.Identifier == identifier))
            {
                return;
            }

            var selectedPhoto = PhotoPrints.First(x => x.PrintSize == size).SelectedPhotos.First(x => x.Identifier == identifier);
            var newQuantity = selectedPhoto.Quantity + quantity;

            if (newQuantity < 0)
            {
                return;
            }

            selectedPhoto.Quantity = newQuantity;
        }

        /// <summary>
        /// Builds one entry per distinct identifier across all size groups, with one Sizes item for
        /// each group that holds the photo. For example, a photo saved at size A with quantity 2
        /// and at size B with quantity 1 yields a single entry with two sizes, listed in
        /// PhotoPrints order.
        /// </summary>
        public SelectedPhotosViewModel GetSelectedPhotosView()
        {
            var viewModel = new SelectedPhotosViewModel();

            foreach (var photoPrint in PhotoPrints)
            {
                foreach (var selectedPhoto in photoPrint.SelectedPhotos)
                {
                    // create photo only once but populate sizes with all its dimentions
                    var photo = viewModel.SelectedPhotos.FirstOrDefault(x => x.Identifier == selectedPhoto.Identifier);
                    if (photo == null)
                    {
                        photo = new SelectedPhotosViewModel.SelectedPhotoViewModel();
                        photo.Identifier = selectedPhoto.Identifier;
                        viewModel.SelectedPhotos.Add(photo);
                    }

                    var size = new SelectedPhotosViewModel.SelectedPhotoViewModel.SelectedSize
                    {
                        Size = photoPrint.PrintSize,
                        Quantity = selectedPhoto.Quantity
                    };
                    photo.Sizes.Add(size);
                }
            }

            return viewModel;
        }

        /// <summary>
        /// Maps each photo block to a display entry keyed by its Id string; if two blocks share an
        /// Id, only the first one is shown. The canvas and framed print views below map their
        /// entries the same way into the same SelectedPhotoBlocks list.
        /// </summary>
        public SelectedSinglePhotoProductsViewModel GetSelectedPhotoBlocksView()
        {
            var viewModel = new SelectedSinglePhotoProductsViewModel();

            foreach (var photoBlock in PhotoBlocks)
            {
                var photo = viewModel.SelectedPhotoBlocks.FirstOrDefault(x => x.Identifier == photoBlock.Id.ToString());
                if (photo == null)
                {
                    photo = new SelectedSinglePhotoProductsViewModel.SelectedSinglePhotoProductViewModel();
                    photo.Identifier = photoBlock.Id.ToString();
                    photo.Quantity = photoBlock.Quantity;
                    photo.FilePath = photoBlock.LocalFilePath;
                    photo.Size = photoBlock.Size;
                    viewModel.SelectedPhotoBlocks.Add(photo);
                }
            }

            return viewModel;
        }

        public SelectedSinglePhotoProductsViewModel GetSelectedCanvasesView()
        {
            var viewModel = new SelectedSinglePhotoProductsViewModel();

            foreach (var canvas in Canvases)
            {
                var photo = viewModel.SelectedPhotoBlocks.FirstOrDefault(x => x.Identifier == canvas.Id.ToString());
                if (photo == null)
                {
                    photo = new SelectedSinglePhotoProductsViewModel.SelectedSinglePhotoProductViewModel();
                    photo.Identifier = canvas.Id.ToString();
                    photo.Quantity = canvas.Quantity;
                    photo.FilePath = canvas.LocalFilePath;
                    photo.Size = canvas.Size;
                    viewModel.SelectedPhotoBlocks.Add(photo);
                }
            }

            return viewModel;
        }
        public SelectedSinglePhotoProductsViewModel GetSelectedFramedPrintsView()
        {
            var viewModel = new SelectedSinglePhotoProductsViewModel();

            foreach (var framedPrint in FramedPrints)
            {
                var photo = viewModel.SelectedPhotoBlocks.FirstOrDefault(x => x.Identifier == framedPrint.Id.ToString());
                if (photo == null)
                {
                    photo = new SelectedSinglePhotoProductsViewModel.SelectedSinglePhotoProductViewModel();
                    photo.Identifier = framedPrint.Id.ToString();
                    photo.Quantity = framedPrint.Quantity;
                    photo.FilePath = framedPrint.LocalFilePath;
                    photo.Size = framedPrint.Size;
                    viewModel.SelectedPhotoBlocks.Add(photo);
                }
            }

            return viewModel;
        }

        /// <summary>
        /// Guid.Parse runs inside the predicate, so it is evaluated only when the list has entries;
        /// then an id that is not a valid Guid throws a FormatException. An unknown but valid id is
        /// a no-op.
        /// </summary>
        public void RemovePhotoBlockByIdentifier(string id)
        {
	        var photoBlock = PhotoBlocks.FirstOrDefault(x => x.Id == Guid.Parse(id));
	        if (photoBlock != null)
	        {
		        PhotoBlocks.Remove(photoBlock);
	        }
        }

        public void RemoveCanvasByIdentifier(string id)
        {
	        var canvas = Canvases.FirstOrDefault(x => x.Id == Guid.Parse(id));
	        if (canvas != null)
	        {
		        Canvases.Remove(canvas);
	        }
        }

        public void RemoveFramedPrintByIdentifier(string id)
        {
	        var framedPrint = FramedPrints.FirstOrDefault(x => x.Id == Guid.Parse(id));
	        if (framedPrint != null)
	        {
		        FramedPrints.Remove(framedPrint);
	        }
        }

        /// <summary>
        /// Counts entries that already have an FsPhotoId across all four collections; each
        /// print-group photo and each block, canvas or framed print counts once, whatever its
        /// Quantity.
        /// </summary>
        public int GetPhotosAlreadyUploadedCount()
        {
	        return PhotoPrints
		        .SelectMany(x => x.SelectedPhotos)
		        .Where(y => y.FsPhotoId.HasValue)
		        .Count() + 
		        GetPhotoBlocksAlreadyUploadedCount() + 
		        GetCanvasesAlreadyUploadedCount() + 
		        GetFramedPrintsAlreadyUploadedCount();
        }

        public int GetPhotoBlocksAlreadyUploadedCount()
        {
	        return PhotoBlocks
		        .Count(x => x.FsPhotoId.HasValue);
        }

        public int GetCanvasesAlreadyUploadedCount()
        {
	        return Canvases
		        .Count(x => x.FsPhotoId.HasValue);
        }

        public int GetFramedPrintsAlreadyUploadedCount()
        {
	        return FramedPrints
		        .Count(x => x.FsPhotoId.HasValue);
        }

        /// <summary>
        /// Counts every entry in all four collections on the same one-per-entry basis as
        /// GetPhotosAlreadyUploadedCount, so the two counts can be compared directly.
        /// </summary>
        public int GetPhotosToUploadCount()
        {
	        return PhotoPrints
		        .SelectMany(x => x.SelectedPhotos)
		        .Count() +
	               PhotoBlocks.Count + 
	               Canvases.Count + 
		        FramedPrints.Count;
        }

        /// <summary>
        /// Returns the first print-group photo without an FsPhotoId, paired with its size, or null
        /// when every such photo has one. Only PhotoPrints is searched; blocks, canvases and framed
        /// prints are never returned here.
        /// </summary>
        public PhotoToUploadModel GetNextPhotoToUpload()
        {
	        foreach (var photoPrint in PhotoPrints)
	        {
		        var photoToUpload = photoPrint.SelectedPhotos.FirstOrDefault(x => !x.FsPhotoId.HasValue);

				if (photoToUpload != null)
		        {
			        return new PhotoToUploadModel
			        {
				        Size = photoPrint.PrintSize,
				        SelectedPhoto = photoToUpload
			        };
		        }
	        }

	        return null;
        }

        /// <summary>
        /// Takes Price minus Discount, clamps the result at zero, and only then adds Postage. For
        /// example, Price 10, Discount 12 and Postage 3.50 give 10 - 12 = -2, clamped to 0, plus
        /// 3.50 = 3.50. A zero result throws unless a MiroLiaCouponId is set, so Price 10, Discount
        /// 10 and no postage fails when there is no coupon.
        /// </summary>
        public decimal GetTotal()
        {
		        decimal total = 0;

		        if (Price.HasValue)
		        {
			        total += Price.Value;
		        }

		        if (Discount.HasValue)
		        {
			        total -= Discount.Value;
			        if (total < 0)
			        {
				        total = 0;
			        }
		        }

		        if (Postage.HasValue)
		        {
			        total += Postage.Value;
		        }

		        if (total == 0)
		        {
			        if (!MiroLiaCouponId.HasValue)
			        {
				        throw new Services.ApplicationException("Price can not be 0 when no promo code has been applied");
			        }
		        }

		        return total;
	        
        }

        /// <summary>
        /// Maps CountryCode to a currency by an exact, case-sensitive match; null, lowercase or
        /// unlisted codes fall back to EUR. The stored CurrencyCode property is not read here.
        /// </summary>
        public string GetCurrencyCode()
        {
	        switch (CountryCode)
	        {
				case "IE":
					return "EUR";
				case "US":
					return "USD";
				case "GB":
					return "GBP";
				case "CA":
					return "CAD";
				case "AU":
					return "AUD";
				case "NZ":
					return "NZD";
				default:
					return "EUR";

			}
        }

        /// <summary>
        /// True only when every counted entry has an FsPhotoId and FsOrderId is set. An order with
        /// no entries but with an FsOrderId also returns true, since 0 equals 0.
        /// </summary>
        public bool IsOrderAlreadyUploaded()
        {
	        return GetPhotosAlreadyUploadedCount() == GetPhotosToUploadCount() && FsOrderId.HasValue;
        }

        /// <summary>
        /// A null FsOrderId interpolates as empty text; a null customer throws when Name is read.
        /// </summary>
        public string GetOrderDescription(Customer customer)
        {
	        return $"|OrderId - {FsOrderId} |Customer - {customer.Name}";
        }
    }
}
