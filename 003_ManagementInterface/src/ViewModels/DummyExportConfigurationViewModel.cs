using System.Collections.Generic;
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Editor of a dummy export: the configuration and the areas and times it may choose from.
    /// </summary>
    public class DummyExportConfigurationViewModel : ReactiveObject, IDraftingExportConfigurationViewModel
    {
        [Reactive]
        public ICollection<DraftingAreaDto> AvailableAreas { get; set; }

        [Reactive]
        public ICollection<DraftingTimeDto> AvailableTimes { get; set; }

        [Reactive]
        public IExportConfiguration Configuration { get; set; }
    }
}
