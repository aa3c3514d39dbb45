/*
 * Holds a build's identifier and title for the build list.
 */
namespace GearManagerforMHW.Net.Models
{
	public class BuildPreviewModel
	{
		public string Id { get; set; }
		public string Title { get; set; }
	}
}
