/*
 * Holds a URL, id, text and type as a plain data object.
 */
namespace Obsalin {
	public class RequestPost {
		public string url { get; set; }
		public string id { get; set; }
		public string text { get; set; }
		public string type { get; set; }
		public RequestPost() {

		}
	}
}
