/*
 * No explicit values, so entries number from zero in declared order, Dashboard being 0.
 */
namespace ManagementInterface.ViewModels
{
	public enum MenuItems
	{
		Dashboard,
		Register,
		DraftingExport,
		AlertExport,
		SensorNetwork,
		Coordinator,
		Routers,
		Sensors,
		CowDataInterface,
		Settings,
		About
	}
}
