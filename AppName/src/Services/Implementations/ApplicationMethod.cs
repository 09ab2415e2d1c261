/*
 * Posts an ApplicationError as JSON to the "/ApplicationError" endpoint under App._strUrl and
 * reports whether the service accepted it. Every failure ends as false, never as a thrown
 * exception.
 */
using AppName.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace AppName.Services.Implementations
{

    public class ApplicationMethod
    {
        #region SEND (POST)
        /// <summary>
        /// Returns true only when the service answers 200 OK and a JSON body of true.
        /// </summary>
        public static async Task<bool> SendError(ApplicationError entity)
        {
            try
            {
                HttpClient _httpClient = new HttpClient();

                // ServicePointManager is static, so this sets the allowed TLS versions for the
                // whole process, not only for this request.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                var content = new StringContent(JsonConvert.SerializeObject(entity), Encoding.UTF8, "application/json");
                var response = await _httpClient.PostAsync(App._strUrl + "/ApplicationError", content);
                // EnsureSuccessStatusCode throws on any non-2xx status, which the catch turns into
                // false; a 2xx other than 200, such as 204, returns false here.
                if (response.EnsureSuccessStatusCode().StatusCode != System.Net.HttpStatusCode.OK)
                {
                    return false;
                }

                string value = await response.Content.ReadAsStringAsync();
                // A body of true yields true; a body that doesn't parse as a bool throws and falls
                // to the catch, giving false.
                return JsonConvert.DeserializeObject<bool>(value);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

    }
}
