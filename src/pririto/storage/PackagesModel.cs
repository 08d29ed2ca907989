/*
 * DefaultModel subtype with only a parameterless constructor that forwards to the base.
 */
namespace pririto.storage
{
	public class PackagesModel : DefaultModel
	{
		public PackagesModel() : base() {}
	}
}
