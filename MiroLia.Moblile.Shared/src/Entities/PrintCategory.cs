/*
 * Describes a print category by name, description and code, with integer page width, page height
 * and page count.
 */
namespace MiroLia.Moblile.Shared.Entities
{
        public class PrintCategory
    {
        public int PrintCategoryId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Code { get; set; }

        public int PageWidth { get; set; }

        public int PageHeight { get; set; }

        public int PageCount { get; set; }
    }
}
