using System.Collections.Generic;
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// The configuration being edited and the areas and times it may choose from; each export kind
    /// has its own editor type, so the view locator finds its view.
    /// </summary>
    public abstract class DraftingExportConfigurationViewModel : ReactiveObject, IDraftingExportConfigurationViewModel
    {
        [Reactive]
        public ICollection<DraftingAreaDto> AvailableAreas { get; set; }

        [Reactive]
        public ICollection<DraftingTimeDto> AvailableTimes { get; set; }

        [Reactive]
        public IExportConfiguration Configuration { get; set; }
    }
}
