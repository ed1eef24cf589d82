// Stands in for RazorEngine (not available): how @expr output is written.
namespace RazorEngine {
	public enum Encoding {
		/// <summary>HTML-encoded, as Razor does by default.</summary>
		Html,
		/// <summary>Written as it is.</summary>
		Raw
	}
}
