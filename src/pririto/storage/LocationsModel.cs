/*
 * DefaultModel subtype whose only members are constructors that forward to the base.
 */
using System.Collections;

namespace pririto.storage
{
	public class LocationsModel : DefaultModel
	{
		public LocationsModel() : base() {}
		
		public LocationsModel(IDictionary data) : base(data) {}
	}
}
