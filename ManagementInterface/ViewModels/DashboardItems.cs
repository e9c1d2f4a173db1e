namespace ManagementInterface.ViewModels
{
	public enum DashboardItems
	{
		/// <summary>
		/// No item selected; the default value.
		/// </summary>
		None = 0,
		SensorNetwork = 1,
		Drafting,
		AlertExport,
		CowDataInterface
	}
}
