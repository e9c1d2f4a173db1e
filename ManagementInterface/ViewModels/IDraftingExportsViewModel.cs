/*
 * Contract for listing drafting exports, selecting one with its configuration view model exposed
 * read-only, reloading, and saving or deleting a configuration passed as the command parameter.
 */
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using ManagementInterface.Services;
using ReactiveUI;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;

namespace ManagementInterface.ViewModels
{
	public interface IDraftingExportsViewModel : IRoutableViewModel, IActivatableViewModel
	{
		ICollection<DraftingExportDto> Exports { get; }

		DraftingExportDto SelectedExport { get; set; }

		IDraftingExportConfigurationViewModel SelectedExportConfigurationViewModel { get; }

		ReactiveCommand<Unit, Unit> ReloadCommand { get; }

		ReactiveCommand<IExportConfiguration, Unit> SaveCommand { get; }

		ReactiveCommand<IExportConfiguration, Unit> DeleteCommand { get; }

		/// <summary>
		/// Each Add command takes no input; which command runs fixes the kind of export added.
		/// </summary>
		ReactiveCommand<Unit, Unit> AddProtrackG1ExportCommand { get; }

		ReactiveCommand<Unit, Unit> AddProtrackG2ExportCommand { get; }

		ReactiveCommand<Unit, Unit> AddProtrackG3ExportCommand { get; }

		ReactiveCommand<Unit, Unit> AddEvvazoGateExportCommand { get; }

		ReactiveCommand<Unit, Unit> AddDeLavalDSGExportCommand { get; }

		ReactiveCommand<Unit, Unit> AddODonnelExportCommand { get; }

		ReactiveCommand<Unit, Unit> AddMistroExportCommand { get; }
	}
}
