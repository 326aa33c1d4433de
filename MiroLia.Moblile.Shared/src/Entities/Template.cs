/*
 * Describes a template by name, description, two preview images and an active flag, with its
 * template and print categories and a list of TemplatePage entries.
 */
using System.Collections.Generic;

namespace MiroLia.Moblile.Shared.Entities
{
        public class Template
    {
        public int TemplateId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string PreviewImage { get; set; }
        public string PreviewImage2 { get; set; }
        public bool IsActive { get; set; }
        public TemplateCategory TemplateCategory { get; set; }
        public PrintCategory PrintCategory { get; set; }
        public IList<TemplatePage> TemplatePages { get; set; }

    }
}
