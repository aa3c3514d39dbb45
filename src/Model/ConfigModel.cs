/*
 * Two integer versions, one for the app and one for the database, read from the app_version and
 * db_version fields.
 */
using Newtonsoft.Json;

namespace GearManagerforMHW.Model
{
    public class ConfigModel
    {
        [JsonProperty("app_version")]
        public int AppVersion { get; set; }

        [JsonProperty("db_version")]
        public int DbVersion { get; set; }
    }
}
