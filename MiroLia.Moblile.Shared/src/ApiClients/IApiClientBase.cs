/*
 * Contract for the JSON HTTP helper in ApiClientBase, so callers depend on GET, POST, PUT,
 * form-encoded POST and photo upload without the concrete wrapper; passing a Customer adds the
 * UserContext header.
 */
using MiroLia.Moblile.Shared.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MiroLia.Moblile.Shared.ApiClients
{
    public interface IApiClientBase
    {
        Task<T> Get<T>(string resource, Customer customer = null);
        Task<TOut> Post<Tin, TOut>(string resource, Tin request, Customer customer = null);
        Task<TOut> Put<Tin, TOut>(string resource, Tin request, Customer customer = null);
        Task<TOut> PostFormUrlEncoded<TOut>(string resource, IDictionary<string, string> keyValues);
        Task<string> UploadPhoto(string resource, byte[] fileBytes, Customer customer);        
    }
}
