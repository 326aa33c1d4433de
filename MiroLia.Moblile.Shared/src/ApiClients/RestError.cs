/*
 * Shape of the JSON error body that ApiClientBase.Post reads on 401 and 403 responses.
 */
namespace MiroLia.Moblile.Shared.ApiClients
{
    public class RestError
    { 
        public string Message { get; set; }
        public string CustomErrorCode { get; set; }
    }
}
