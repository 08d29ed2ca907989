/*
 * Named listener priorities; listeners with a higher priority are called first.
 */
namespace Com.QuanoVan.Util.Events.GalviliaEvents
{
	public enum HandlerPriority
	{
		IMMEDIATE = 100
	}
}
