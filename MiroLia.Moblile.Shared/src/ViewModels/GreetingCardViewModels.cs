/*
 * Greeting card data: the template list the API returns for a category, and the texts a customer
 * typed for each page, keyed by TemplatePageTextId. The lists start empty rather than null, so
 * callers can add to them at once.
 */
using System.Collections.Generic;

namespace MiroLia.Moblile.Shared.ViewModels
{
    public class TemplateListViewModel
    {
        public IList<TemplateListItemViewModel> TemplateListItemViewModels { get; set; } = new List<TemplateListItemViewModel>();
    }

    public class TemplateListItemViewModel
    {
        public int TemplateId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// The texts of one card page as the customer filled them in.
    /// </summary>
    public class GreetingCardPageViewModel
    {
        public IList<GreetingCardPageTextViewModel> GreetingCardPageTexts { get; set; } = new List<GreetingCardPageTextViewModel>();
    }

    public class GreetingCardPageTextViewModel
    {
        public int TemplatePageTextId { get; set; }
        public string Text { get; set; }
    }
}
