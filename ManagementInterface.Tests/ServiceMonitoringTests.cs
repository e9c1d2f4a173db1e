using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using CoordinatorService.Grpc;
using ManagementInterface.Models;
using ManagementInterface.Tests.Support;
using ManagementInterface.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using static ManagementInterface.ViewModels.ServiceMonitoring;

namespace ManagementInterface.Tests
{
    public class ServiceMonitoringTests
    {
        /// <summary>
        /// With no module running and none out of sync the core items count as true
        /// without asking the service, otherwise the service answers; modules not installed lose
        /// their entry; the overall status needs entries and all of them true.
        /// </summary>
        [Fact]
        public async Task CoreStatusEntriesAndOverallStatus()
        {
            // All four modules are switched off in the data, so no module service answers and none
            // can be out of sync.
            await using var backEnd = await BackEnd.StartAsync(data =>
            {
                foreach (var module in new[] { "drafting", "alertExport", "coordinator", "cowData" })
                {
                    data["modules"][module] = false;
                }
            });
            using var host = ProgramServices.Build();
            var monitoring = host.Services.GetRequiredService<ServiceMonitoring>();
            // Kept as a reference and read again after each status call, so the assertions see
            // what those calls write into it.
            var core = monitoring.ListModuleStates[Label_Core].SubModuleStates;
            // The core items do not start out all true, so the overall status is false before the
            // first status call.
            Assert.False(monitoring.GetOverallStatus());

            await monitoring.Service_Monitoring_CoreStatus();
            Assert.All(core.Values, Assert.True);
            Assert.True(monitoring.GetOverallStatus());

            // A Drafting entry that is active but out of sync means the core items are now asked
            // from the service, which answers false for user access and true for the internet.
            monitoring.ListModuleStates[Label_Drafting] = new ModuleDetails { SubModuleStates = { [Label_ServiceActive] = true, [Label_SyncStatus] = false } };
            await monitoring.Service_Monitoring_CoreStatus();
            Assert.False(core[Label_CowServerUserAccess]);
            Assert.True(core[Label_Internet]);
            Assert.False(monitoring.GetOverallStatus());

            // With true as the first argument and every module off in the data, each module keeps
            // an entry marked inactive: Core plus four modules gives the count of 5.
            await monitoring.Service_Monitoring_CoordinatorStatus(true, false);
            await monitoring.Service_Monitoring_DraftingStatus(true);
            await monitoring.Service_Monitoring_AlertExportStatus(true);
            await monitoring.Service_Monitoring_CowDataStatus(true);
            Assert.Equal(5, monitoring.ListModuleStates.Count);
            // Skip(1) assumes Core is enumerated first and skips it.
            Assert.All(monitoring.ListModuleStates.Values.Skip(1), m => Assert.False(m.SubModuleStates[Label_ServiceActive]));
            // With false as the first argument each module's entry is removed, which leaves only
            // Core.
            await monitoring.Service_Monitoring_CoordinatorStatus(false, true);
            await monitoring.Service_Monitoring_DraftingStatus(false);
            await monitoring.Service_Monitoring_AlertExportStatus(false);
            await monitoring.Service_Monitoring_CowDataStatus(false);
            Assert.Equal(new[] { Label_Core }, monitoring.ListModuleStates.Keys);

            // An empty dictionary counts as not healthy, even though no entry is false.
            monitoring.ListModuleStates.Clear();
            Assert.False(monitoring.GetOverallStatus());
        }

        /// <summary>
        /// The coordinator counts as configured only with a com port and a non-zero
        /// address, as active only while watching, and as unsynchronised only when out of sync.
        /// </summary>
        [Fact]
        public async Task CoordinatorEntryFollowsTheCoordinator()
        {
            // Runs once for each synchronised value, so the last item is checked both ways.
            foreach (var synchronised in new[] { false, true })
            {
                await using var backEnd = await BackEnd.StartAsync(data =>
                {
                    data["coordinator"]["synchronised"] = synchronised;
                    // Neither receiver counts as configured: one has an address but no com port,
                    // and the other has a com port but address 0.
                    data["coordinator"]["receivers"].AsArray().Add(JsonNode.Parse("""{ "comPort": "", "ieeeAddress": 7 }"""));
                    data["coordinator"]["receivers"].AsArray().Add(JsonNode.Parse("""{ "comPort": "COM5", "ieeeAddress": 0 }"""));
                });
                using var host = ProgramServices.Build();
                var monitoring = host.Services.GetRequiredService<ServiceMonitoring>();
                var coordinators = host.Services.GetRequiredService<CoordinatorService.Grpc.CoordinatorService.CoordinatorServiceClient>();

                // Optionally configures the coordinator with the given address and asserts
                // success. It then refreshes the coordinator status and joins the coordinator
                // items in label order, for example "True,False,True,False".
                async Task<string> States(ulong? configure)
                {
                    if (configure is { } address)
                    {
                        Assert.True((await coordinators.ConfigureCoordinatorAsync(new ConfigureCoordinatorRequest { IeeeAddress = address })).Success);
                    }
                    await monitoring.Service_Monitoring_CoordinatorStatus(true, true);
                    return string.Join(",", Label_CoordinatorItems.Select(l => monitoring.ListModuleStates[Label_SensorNetwork].SubModuleStates[l]));
                }

                var sync = synchronised ? "True" : "False";
                // With no configure call the third item is false, and the last item follows the
                // synchronised data.
                Assert.Equal($"True,False,False,{sync}", await States(null));
                // A successful configure call turns the third item true, but address 7 still
                // leaves the second item false.
                Assert.Equal($"True,False,True,{sync}", await States(7));
                // Address 0 keeps the second item false, while the third stays true.
                Assert.Equal($"True,False,True,{sync}", await States(0));
                // A non-zero address configured on the coordinator is the only step that turns the
                // second item true.
                Assert.Equal($"True,True,True,{sync}", await States(1311768467463790320));
            }
        }
    }
}
