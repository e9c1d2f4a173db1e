using System.Collections.Generic;
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Editor shared by the O'Donnel and Mistro exports.
    /// </summary>
    public class ODonnelAndMistroBaseExportConfigurationViewModel : ReactiveObject, IDraftingExportConfigurationViewModel
    {
        [Reactive]
        public ICollection<DraftingAreaDto> AvailableAreas { get; set; }

        [Reactive]
        public ICollection<DraftingTimeDto> AvailableTimes { get; set; }

        [Reactive]
        public IExportConfiguration Configuration { get; set; }
    }
}
