/*
 * Selection state for the order flows. Prints are grouped by photo identifier, with a size and
 * quantity per entry, while blocks, canvases and framed prints keep one entry per photo with its
 * file path, size and quantity. PhotoToUploadModel pairs a size with a SelectedPhoto. All lists
 * start empty.
 */
using System.Collections.Generic;
using MiroLia.Moblile.Shared.Entities;

namespace MiroLia.Moblile.Shared.ViewModels
{
    /// <summary>
    /// The selected prints by photo, each with the sizes it is ordered in.
    /// </summary>
    public class SelectedPhotosViewModel
    {
        public IList<SelectedPhotoViewModel> SelectedPhotos { get; set; } = new List<SelectedPhotoViewModel>();

        public class SelectedPhotoViewModel
        {
            public string Identifier { get; set; }
            /// <summary>
            /// One photo can be ordered in several sizes, each with its own quantity, e.g. 6x4
            /// twice and 7x5 once.
            /// </summary>
            public IList<SelectedSize> Sizes { get; set; } = new List<SelectedSize>();

            public class SelectedSize
            {
                public string Size { get; set; }
                public int Quantity { get; set; }
            }
        }
    }

    /// <summary>
    /// The selected single-photo products (blocks, canvases, framed prints).
    /// </summary>
    public class SelectedSinglePhotoProductsViewModel
    {
        public IList<SelectedSinglePhotoProductViewModel> SelectedPhotoBlocks { get; set; } = new List<SelectedSinglePhotoProductViewModel>();

        public class SelectedSinglePhotoProductViewModel
        {
            public string Identifier { get; set; }
            public int Quantity { get; set; }
            public string FilePath { get; set; }
            public string Size { get; set; }
        }
    }

    public class PhotoToUploadModel
    {
        public string Size { get; set; }
        public SelectedPhoto SelectedPhoto { get; set; }
    }
}
