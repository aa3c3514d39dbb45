using System.Threading.Tasks;
using GearManagerforMHW.Model;

namespace GearManagerforMHW.Services
{
    /// <summary>
    /// Downloads the game database from the server that ConfigService.BaseAddress names.
    /// </summary>
    public class DatabaseService
    {
        /// <summary>
        /// Null when the download or the parse fails.
        /// </summary>
        public Task<DatabaseModel> Get()
        {
            return ConfigService.Download<DatabaseModel>("database.json");
        }
    }
}
