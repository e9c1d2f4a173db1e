namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Editor shared by the O'Donnel and Mistro exports.
    /// </summary>
    public class ODonnelAndMistroBaseExportConfigurationViewModel : DraftingExportConfigurationViewModel
    {
    }
}
