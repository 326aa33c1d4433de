/*
 * Groups selected photos under one print size; the constructor creates an empty list so photos can
 * be added to a new group at once.
 */
using System.Collections.Generic;

namespace MiroLia.Moblile.Shared.Entities
{
        public class PhotoPrint
    {
        public PhotoPrint()
        {
            SelectedPhotos = new List<SelectedPhoto>();
        }

        public string PrintSize { get; set; }
        public IList<SelectedPhoto> SelectedPhotos { get; set; }
    }
}
