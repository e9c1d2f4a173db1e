namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Editor shared by the legacy Protrack exports (G1, G2).
    /// </summary>
    public class ProtrackLegacyBaseExportConfigurationViewModel : DraftingExportConfigurationViewModel
    {
    }
}
