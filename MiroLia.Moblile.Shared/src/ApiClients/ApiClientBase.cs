/*
 * Wraps one injected HttpClient in JSON-based GET, POST, PUT, form-encoded POST and multipart
 * photo upload calls, serializing requests with Json.NET and deserializing response bodies into
 * the caller's type. Each call that takes a Customer first runs SetAuthHeader, which puts the
 * customer's email and password as JSON into a UserContext default header on the shared client, so
 * that header stays on later requests through the same HttpClient. Post, Put and
 * PostFormUrlEncoded read the body whatever the status and turn it into a result or an exception:
 * success deserializes, 400 (and for Post also 401 and 403) becomes an ApplicationException with a
 * server message, and any other status a general Exception holding the resource, status and body.
 */
using MiroLia.Moblile.Shared.Dtos;
using MiroLia.Moblile.Shared.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace MiroLia.Moblile.Shared.ApiClients
{
    /// <summary>
    /// All request state lives in the injected client, so instances sharing one HttpClient also
    /// share its default headers.
    /// </summary>
    public class ApiClientBase : IApiClientBase
    {
        private readonly HttpClient client;

        public ApiClientBase(HttpClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// GetStringAsync throws on a non-success status, so unlike Post and Put there is no status
        /// mapping here; the whole body is deserialized into T.
        /// </summary>
        public async Task<T> Get<T>(string resource, Customer customer = null)
        {
            SetAuthHeader(customer);

            var str = await client.GetStringAsync(resource);

            return JsonConvert.DeserializeObject<T>(str);
        }
        public async Task<TOut> Post<Tin, TOut>(string resource, Tin request, Customer customer = null)
        {
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");

            SetAuthHeader(customer);

            HttpResponseMessage res = await client.PostAsync(resource, content);
            var result = await res.Content.ReadAsStringAsync();

            // NoContent is accepted alongside OK and goes through the same deserialization of
            // whatever body was read.
            if (res.StatusCode == HttpStatusCode.OK || res.StatusCode == HttpStatusCode.NoContent)
            {
                return JsonConvert.DeserializeObject<TOut>(result);
            }
            else if (res.StatusCode == HttpStatusCode.Unauthorized || res.StatusCode == HttpStatusCode.Forbidden)
            {
                // 401 and 403 bodies are read as a RestError; when nothing is parsed or it has no
                // message, the HTTP reason phrase becomes the exception text.
                var err = JsonConvert.DeserializeObject<RestError>(result);
                throw new Services.ApplicationException(err?.Message ?? res.ReasonPhrase);
            }
            else if (res.StatusCode == HttpStatusCode.BadRequest)
            {
                // For 400 the raw body, not a parsed field, is the exception message.
                throw new Services.ApplicationException(result);
            }

            throw new Exception(string.Format("GetAsync End, url:{0}, HttpStatusCode:{1}, result:{2}", resource, res.StatusCode, result));
        }
        public async Task<TOut> Put<Tin, TOut>(string resource, Tin request, Customer customer = null)
        {
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");

            SetAuthHeader(customer);

            var res = await client.PutAsync(resource, content);
            var result = await res.Content.ReadAsStringAsync();

            // Only 200 counts as success here, whereas Post also accepts 204.
            if (res.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<TOut>(result);
            }
            else if (res.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new ApplicationException(result);
            }

            throw new Exception(string.Format("GetAsync End, url:{0}, HttpStatusCode:{1}, result:{2}", resource, res.StatusCode, result));
        }
        /// <summary>
        /// Sends keyValues as a form-urlencoded body and never sets the UserContext header itself,
        /// though a header added by an earlier call still goes out as a default header.
        /// </summary>
        public async Task<TOut> PostFormUrlEncoded<TOut>(string resource, IDictionary<string, string> keyValues)
        {
            var req = new HttpRequestMessage(HttpMethod.Post, resource){ Content = new FormUrlEncodedContent(keyValues)};

            var res = await client.SendAsync(req);
            var result = await res.Content.ReadAsStringAsync();

            if (res.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<TOut>(result);
            }
            else if (res.StatusCode == HttpStatusCode.BadRequest)
            {                
                // A 400 body is expected to be a JSON object with an error_description field,
                // whose text becomes the exception message.
                throw new ApplicationException(JObject.Parse(result)["error_description"].ToString());
            }

            throw new Exception(string.Format("GetAsync End, url:{0}, HttpStatusCode:{1}, result:{2}", resource, res.StatusCode, result));
        }

        /// <summary>
        /// Posts fileBytes as a single multipart part named bilddatei with file name upload.jpg,
        /// under a boundary made unique with a new GUID.
        /// </summary>
        public async Task<string> UploadPhoto(string resource, byte[] fileBytes, Customer customer)
        {
            SetAuthHeader(customer);

            var responseString = string.Empty;

            // Post
            using (var content = new MultipartFormDataContent("Upload----" + Guid.NewGuid().ToString()))
            {
                content.Add(new StreamContent(new System.IO.MemoryStream(fileBytes)), "bilddatei", "upload.jpg");

                using (var message = await client.PostAsync(resource, content))
                {
                    if (message.IsSuccessStatusCode)
                    {
                        responseString = await message.Content.ReadAsStringAsync();
                    }
                    else
                    {
                        // Any non-success status throws with the response's ToString text, which
                        // describes the status line and headers rather than the body.
                        throw new Exception(message.ToString());
                    }
                }
            }

            // Strips every double quote, so a JSON string body such as "abc" comes back as abc.
            return responseString.Replace("\"", "");
        }

        /// <summary>
        /// Does nothing without a customer or when the client already has an Authorization header;
        /// otherwise it removes any earlier UserContext header first, since adding under an
        /// existing name would send both values.
        /// </summary>
        private void SetAuthHeader(Customer customer)
        {
            if (customer == null)
                return;

            if (client.DefaultRequestHeaders.Contains("Authorization"))
                return;

            var usercontext = new UserContext
            {
                EmailAddress = customer.EmailAdddress,
                Password = customer.Password
            };
            if (client.DefaultRequestHeaders.Contains("UserContext"))
            {
                client.DefaultRequestHeaders.Remove("UserContext");
            }
            client.DefaultRequestHeaders.Add("UserContext", JsonConvert.SerializeObject(usercontext));
        }
    }
}
