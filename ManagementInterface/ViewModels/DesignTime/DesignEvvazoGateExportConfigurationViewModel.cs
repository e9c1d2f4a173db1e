/*
 * Derives from the gate export configuration view model and, on construction, assigns a sample
 * configuration with a new id, area 123 for the right direction and a loopback IP address.
 */
using DraftingService.Shared.Export;

namespace ManagementInterface.ViewModels.DesignTime
{
    internal class DesignEvvazoGateExportConfigurationViewModel: EvvazoGateExportConfigurationViewModel
    {
        public DesignEvvazoGateExportConfigurationViewModel()
        {
            Configuration = new EvvazoGateExportConfiguration()
            {
                Id = System.Guid.NewGuid(),
                Right = new BaseExportDirectionConfiguration()
                {
                    AreaId = 123
                },
                IpAddress = "127.0.0.1",
            };
        }
    }
}
