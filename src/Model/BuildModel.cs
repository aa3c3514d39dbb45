/*
 * A serializable gear build holding a title and one ArmorIds entry for each equipment piece, under
 * the JSON names shown.
 */
using System;
using GearManagerforMHW.Net;
using Newtonsoft.Json;

namespace GearManagerforMHW.Model
{
    public class BuildModel
    {
        [JsonProperty("offline_id")] public string OfflineId { get; set; }
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("helm")] public ArmorIds Helm { get; set; }       
        [JsonProperty("chest")] public ArmorIds Chest { get; set; }
        [JsonProperty("arms")] public ArmorIds Arms { get; set; }
        [JsonProperty("waist")] public ArmorIds Waist { get; set; }
        [JsonProperty("legs")] public ArmorIds Legs { get; set; }
        [JsonProperty("charm")] public ArmorIds Charm { get; set; }

        public BuildModel()
        {
            // Each new build gets a fresh GUID. When Json.NET deserializes a build, it calls this
            // constructor first and then overwrites the id if the JSON has offline_id.
            OfflineId = Guid.NewGuid().ToString();
        }
    }
}
