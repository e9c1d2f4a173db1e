/*
 * Refit contract for the drafting service: lists exports, areas and times, posts a configuration
 * and deletes one by its Guid in the route.
 */
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using Newtonsoft.Json.Linq;
using Refit;
using System;
using System.Threading.Tasks;

namespace ManagementInterface.Services
{
	public interface IDraftingApiClient
	{
		[Get("/drafting/test")]
		Task GetTest();

		/// <summary>
		/// Exports come back as untyped JObject values, so callers must map each one to a concrete
		/// type.
		/// </summary>
		[Get("/drafting/exports")]
		Task<JObject[]> GetExportsRaw();

		[Get("/drafting/areas")]
		Task<DraftingAreaDto[]> GetAreas();

		[Get("/drafting/times")]
		Task<DraftingTimeDto[]> GetTimes();

		[Post("/drafting/exports/configurations")]
		Task UpsertConfiguration(IExportConfiguration configuration);

		[Delete("/drafting/exports/configurations/{id}")]
		Task DeleteConfiguration(Guid id);
	}
}
