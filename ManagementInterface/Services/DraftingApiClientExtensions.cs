/*
 * Converts the raw JSON export records returned by the drafting API into typed DTOs. For each
 * record, the two moments are read directly. The configuration is first read as a basic
 * configuration only to learn its ExportType, and then read again as the concrete configuration
 * class matching that type. Types the switch does not know keep the basic configuration.
 */
using System.Threading.Tasks;
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ManagementInterface.Services;

public static class DraftingApiClientExtensions
{
    [System.ComponentModel.Localizable(false)]
    public static async Task<DraftingExportDto[]> GetExports(this IDraftingApiClient apiClient)
    {
        var results = await apiClient.GetExportsRaw().ConfigureAwait(true);

        return results.Select(result =>
        {
            var dto = new DraftingExportDto();

            // The nullable target type lets a JSON null become a null moment instead of failing.
            dto.LastExportMoment = result["lastExportMoment"]!.ToObject<DateTimeOffset?>();
            dto.NextExportMoment = result["nextExportMoment"]!.ToObject<DateTimeOffset?>();

            // This first pass exists only to read the ExportType discriminator; the same JSON is
            // deserialized again below into the specific type.
            var config = result["configuration"]!.ToObject<BasicExportConfiguration>();

            // Matching uses exact, case-sensitive strings. For example, "MistroExport" selects
            // MistroExportConfiguration, but "mistroexport" falls through to the default branch.
            switch (config.ExportType)
            {
                case "DummyExport":
                    dto.Configuration = result["configuration"]!.ToObject<DummyExportConfiguration>()!;
                    break;
                case "ProtrackG1Export":
                    dto.Configuration = result["configuration"]!.ToObject<ProtrackG1ExportConfiguration>()!;
                    break;
                case "ProtrackG2Export":
                    dto.Configuration = result["configuration"]!.ToObject<ProtrackG2ExportConfiguration>()!;
                    break;
                case "ProtrackG3Export":
                    dto.Configuration = result["configuration"]!.ToObject<ProtrackG3ExportConfiguration>()!;
                    break;
                case "EvvazoGateExport":
                    dto.Configuration = result["configuration"]!.ToObject<EvvazoGateExportConfiguration>()!;
                    break;
                case "DeLavalDSGExport":
                    dto.Configuration = result["configuration"]!.ToObject<DeLavalDSGExportConfiguration>()!;
                    break;
                case "ODonnelExport":
                    dto.Configuration = result["configuration"]!.ToObject<ODonnelExportConfiguration>()!;
                    break;
                case "MistroExport":
                    dto.Configuration = result["configuration"]!.ToObject<MistroExportConfiguration>()!;
                    break;
                default:
                    // Unrecognized export types keep the basic configuration, so they still
                    // produce a DTO carrying the common fields.
                    dto.Configuration = config;
                    break;
            }

            return dto;
        }).ToArray();
    }
}
