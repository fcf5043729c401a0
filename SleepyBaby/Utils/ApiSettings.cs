/*
 * Calls the mobile web API by appending a method path and query to AppVariables.MobileWebApiUrl.
 * The two GET helpers block on their tasks, allow ten seconds and a 256000-byte body, and fall
 * back to a default when the status is not a success. The POST helper is awaited and throws on a
 * failure status instead. TestApiConnection builds on the untyped GET.
 */
namespace SleepyBaby.Utils
{
    using Newtonsoft.Json;
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;

    public static class ApiSettings
    {
        public delegate void TaskCompleted<T>(T result);

        /// <summary>
        /// Starts with an empty handler, so raising it never meets null.
        /// </summary>
        public static event EventHandler AsyncTaskCompleted = delegate { };

        public static T ApiGetMethod<T>(string method)
        {
            var apiUrl = $"{AppVariables.MobileWebApiUrl}{method}";
            T responseResult = default(T);
            var url = new Uri(apiUrl);
            using (var httpClient = new HttpClient()
            {
                MaxResponseContentBufferSize = 256000,
                Timeout = TimeSpan.FromSeconds(10)
            })
            using (var response = httpClient.GetAsync(url).Result)
                if (response.IsSuccessStatusCode)
                    responseResult = JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
            // A non-success status returns default(T), for example null for a class, while
            // timeouts and network errors surface as exceptions from .Result.
            return responseResult;
        }

        public static object ApiGetMethod(string method)
        {
            // Non-success responses return this boxed 0 rather than a string, and callers convert
            // it with Convert.
            object responseResult = 0;
            var url = new Uri($"{AppVariables.MobileWebApiUrl}{method}");

            using (var httpClient = new HttpClient()
            {
                MaxResponseContentBufferSize = 256000,
                Timeout = TimeSpan.FromSeconds(10)
            })
            using (var response = httpClient.GetAsync(url).Result)
                if (response.IsSuccessStatusCode)
                    responseResult = response.Content.ReadAsStringAsync().Result;
            return responseResult;
        }

        public static async Task<string> ApiPostMethod(string method)
        {
            var url = $"{AppVariables.MobileWebApiUrl}{method}";

            using (var httpClient = new HttpClient())
            using (var content = new StringContent(""))
            using (var response = await httpClient.PostAsync(new Uri(url), content))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }

        public static bool TestApiConnection(string method)
        {
            try
            {
                // A body of 3 gives 3 and true, and a failed status gives 0 and false. A
                // non-numeric body or a thrown call is caught and also gives false.
                var testApi = Convert.ToInt32(ApiGetMethod(method));
                if (testApi > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
