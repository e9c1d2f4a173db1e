/*
 * Configuration view model for the O'Donnel export. All of its behaviour comes from the shared
 * base class.
 */
using CoreService.Abstractions;

namespace ManagementInterface.ViewModels
{
    public class ODonnelExportConfigurationViewModel : ODonnelAndMistroBaseExportConfigurationViewModel
    {
        public ODonnelExportConfigurationViewModel() : base()
        {
        }
    }
}
