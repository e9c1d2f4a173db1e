namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Editor of a dummy export.
    /// </summary>
    public class DummyExportConfigurationViewModel : DraftingExportConfigurationViewModel
    {
    }
}
