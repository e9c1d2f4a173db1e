namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Editor of an Evvazo gate export.
    /// </summary>
    public class EvvazoGateExportConfigurationViewModel : DraftingExportConfigurationViewModel
    {
    }
}
