/*
 * Describes a template category by name, description, code and active flag, with an optional
 * nullable id in TemplateCategory_TemplateCategoryId.
 */
namespace MiroLia.Moblile.Shared.Entities
{
        public class TemplateCategory
    {
        public int TemplateCategoryId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Code { get; set; }

        public bool IsActive { get; set; }

        public int? TemplateCategory_TemplateCategoryId { get; set; }
    }
}
