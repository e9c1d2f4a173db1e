using System.Collections.Generic;
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Editor shared by the legacy Protrack exports (G1, G2).
    /// </summary>
    public class ProtrackLegacyBaseExportConfigurationViewModel : ReactiveObject, IDraftingExportConfigurationViewModel
    {
        [Reactive]
        public ICollection<DraftingAreaDto> AvailableAreas { get; set; }

        [Reactive]
        public ICollection<DraftingTimeDto> AvailableTimes { get; set; }

        [Reactive]
        public IExportConfiguration Configuration { get; set; }
    }
}
