/*
 * DefaultModel subtype whose data constructor also assigns the given dictionary to mainDataSource.
 */
using System.Collections;

namespace pririto.storage
{
	public class PromotionsModel : DefaultModel
	{
		public PromotionsModel() : base() {}
		
		public PromotionsModel(IDictionary data) : base(data) 
		{
			this.mainDataSource = data;
		}
	}
}
