/*
 * Describes one chosen photo: its Identifier, original image dimensions, crop position and
 * rectangle, rotation angle, filter name and quantity. Order groups these by print size and treats
 * a set FsPhotoId as uploaded.
 */
namespace MiroLia.Moblile.Shared.Entities
{
        public class SelectedPhoto
    {
        public string Identifier { get; set; }
        public int OriginalImageWidth { get; set; }
        public int OriginalImageHeight { get; set; }
        public int CropPositionX { get; set; }
        public int CropPositionY { get; set; }
        public int CropRectangleWidth { get; set; }
        public int CropRectangleHeight { get; set; }
        public int RotationAngle { get; set; }
        public int Quantity { get; set; }
        public int? FsPhotoId { get; set; }
        public string ImageFilter { get; set; }

    }
}
