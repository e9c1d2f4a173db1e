namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Editor of a Protrack G3 export.
    /// </summary>
    public class ProtrackG3ExportConfigurationViewModel : DraftingExportConfigurationViewModel
    {
    }
}
