/*
 * Holds a name, URL and location as a plain data object.
 */
namespace Obsalin {
	public class DataList {
		public string Name { get; set; }
		public string Url { get; set; }
		public string Location { get; set; }
		public DataList() {

		}
	}
}
