using System;
using System.Net.Http;
using System.Threading.Tasks;
using GearManagerforMHW.Model;
using Newtonsoft.Json;

namespace GearManagerforMHW.Services
{
    /// <summary>
    /// Downloads the configuration file (app and database versions) from the server.
    /// </summary>
    public class ConfigService
    {
        /// <summary>
        /// Base address of the server that serves config.json and database.json.
        /// </summary>
        public static string BaseAddress { get; set; } = "http://localhost:8080/";

        public Task<ConfigModel> Get()
        {
            return Download<ConfigModel>("config.json");
        }

        /// <summary>
        /// Any failure (no server, HTTP error, bad JSON) gives null.
        /// </summary>
        internal static async Task<T> Download<T>(string file) where T : class
        {
            try
            {
                using (var client = new HttpClient())
                {
                    var json = await client.GetStringAsync(BaseAddress + file);
                    return JsonConvert.DeserializeObject<T>(json);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
