/*
 * Describes one picture placeholder on a template page: id, placeholder image, and its position
 * and size as whole numbers.
 */
namespace MiroLia.Moblile.Shared.Entities
{
    public class TemplatePagePicture
    {
        public int TemplatePagePictureId { get; set; }

        public string PlaceholderImage { get; set; }

        public int PositionX { get; set; }

        public int PositionY { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
