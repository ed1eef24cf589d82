/*
 * Event data carrying the mind-map node whose selection changed, fixed at construction.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
	public class BusinessObjectSelectionChangedEventArgs
	{
		private MindMapNode _node;

		public MindMapNode Node
		{
			get
			{
				return _node;
			}
		}

		public BusinessObjectSelectionChangedEventArgs(MindMapNode node)
		{
			_node = node;
		}
	}
}
