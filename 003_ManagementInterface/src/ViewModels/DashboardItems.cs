namespace ManagementInterface.ViewModels
{
	public enum DashboardItems
	{
		/// <summary>
		/// Starts at 1, so the default value zero names no item.
		/// </summary>
		SensorNetwork = 1,
		Drafting,
		AlertExport,
		CowDataInterface
	}
}
