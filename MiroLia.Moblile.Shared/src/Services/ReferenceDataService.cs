/*
 * Reads and writes the device's LocalSettings record and fetches reference data from the API
 * through IApiClientBase. Each database method opens its own LiteDatabase on the configured path
 * and disposes of it before returning. GetAppSettings also stores what it fetches as the only
 * record of its collection, while the other API methods just build a relative path from their
 * arguments and return what the client deserializes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiroLia.Moblile.Shared.ApiClients;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.ViewModels;
using LiteDB;

namespace MiroLia.Moblile.Shared.Services
{
    /// <summary>
    /// The device's own settings (LiteDB) and the shop's reference data: app settings, prices and
    /// greeting card templates.
    /// </summary>
    public class ReferenceDataService
    {
        private readonly IApiClientBase apiClientBase;
        private readonly ISettings settings;

        public ReferenceDataService(IApiClientBase apiClientBase, ISettings settings)
        {
            this.apiClientBase = apiClientBase;
            this.settings = settings;
        }

        /// <summary>
        /// Returns null until a country has been chosen.
        /// </summary>
        public LocalSettings GetLocalSettings()
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                // Only the first record counts; an empty collection gives null.
                return db.GetCollection<LocalSettings>("localsettings").FindAll().FirstOrDefault();
            }
        }

        public void SetCountryCode(string countryCode)
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var col = db.GetCollection<LocalSettings>("localsettings");
                // Reusing the first record keeps at most one LocalSettings; a new one gets a fresh
                // Guid key, and Upsert inserts or updates by that Id.
                var localSettings = col.FindAll().FirstOrDefault() ?? new LocalSettings { Id = Guid.NewGuid() };
                localSettings.CountryCode = countryCode;
                col.Upsert(localSettings);
            }
        }

        /// <summary>
        /// Always asks the API; the answer replaces the copy kept in "appsettings", which the order
        /// services read first.
        /// </summary>
        public async Task<AppSettings> GetAppSettings(string countryCode)
        {
            var appSettings = await apiClientBase.Get<AppSettings>($"appsettings?countryCode={countryCode}");

            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var col = db.GetCollection<AppSettings>("appsettings");
                // Deleting before inserting leaves just this answer, so a reader that takes the
                // first record gets the latest settings.
                col.DeleteAll();
                col.Insert(appSettings);
            }

            return appSettings;
        }

        public async Task<IList<ProductPriceViewModel>> GetProductPrices(ProductCategory productCategory, string countryCode)
        {
            // The category goes into the query as its enum name, e.g. productCategory=PhotoBlock,
            // because that is what interpolating an enum produces.
            return await apiClientBase.Get<List<ProductPriceViewModel>>($"productprices?productCategory={productCategory}&countryCode={countryCode}");
        }

        public async Task<TemplateListViewModel> GetGreetingCardTemplates(int templateCategoryId)
        {
            return await apiClientBase.Get<TemplateListViewModel>($"templatelist/{templateCategoryId}");
        }

        public async Task<IList<GreetingCardPrice>> GetGreetingCardPrices(int templateId)
        {
            return await apiClientBase.Get<List<GreetingCardPrice>>($"greetingcardprices/{templateId}");
        }
    }
}
