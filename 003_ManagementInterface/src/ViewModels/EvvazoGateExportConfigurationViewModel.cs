using System.Collections.Generic;
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Editor of an Evvazo gate export.
    /// </summary>
    public class EvvazoGateExportConfigurationViewModel : ReactiveObject, IDraftingExportConfigurationViewModel
    {
        [Reactive]
        public ICollection<DraftingAreaDto> AvailableAreas { get; set; }

        [Reactive]
        public ICollection<DraftingTimeDto> AvailableTimes { get; set; }

        [Reactive]
        public IExportConfiguration Configuration { get; set; }
    }
}
