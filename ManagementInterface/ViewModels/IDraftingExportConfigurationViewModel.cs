/*
 * Holds one export configuration with the drafting areas and times offered to it; all three are
 * settable.
 */
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using System.Collections.Generic;

namespace ManagementInterface.ViewModels
{
	public interface IDraftingExportConfigurationViewModel
	{
		ICollection<DraftingAreaDto> AvailableAreas { get; set; }

		ICollection<DraftingTimeDto> AvailableTimes { get; set; }

		IExportConfiguration Configuration { get; set; }
	}
}
