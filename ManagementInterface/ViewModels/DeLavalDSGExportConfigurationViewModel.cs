namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Editor of a DeLaval DSG export.
    /// </summary>
    public class DeLavalDSGExportConfigurationViewModel : DraftingExportConfigurationViewModel
    {
    }
}
