/*
 * Base of the storage data models that ModelFactory builds from loaded data.
 */
namespace pririto.storage
{
	public class DataModel
	{
	}
}
