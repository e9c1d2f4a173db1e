using System;
using System.Linq;
using System.Net.Http;
using System.Reactive.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Grpc.Core;
using ManagementInterface.Services;
using ManagementInterface.Tests.Support;
using ManagementInterface.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace ManagementInterface.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Data variant: this installation holds segment 2 of a segmented network, another holds 5.
        /// </summary>
        internal static void Segmented(JsonNode data) => data["coordinator"]["segmentation"] =
            JsonNode.Parse("""{ "isSegmentedNetwork": true, "currentSegment": 2, "registeredSegmentNumbers": [ 2, 5 ] }""");

        /// <summary>
        /// The settings view model, activated once the coordinator service is detected (its commands
        /// wait for that) and the proxy settings and segments have loaded.
        /// </summary>
        internal static async Task<SettingsViewModel> ActivatedSettings(IHost host)
        {
            var detected = false;
            host.Services.GetRequiredService<CoordinatorServiceDetector>().Detected.Subscribe(d => detected = d);
            await Eventually.True(() => detected, "coordinator service detected");
            var vm = (SettingsViewModel)host.Services.GetRequiredService<ISettingsViewModel>();
            vm.Activator.Activate();
            await Eventually.True(() => vm.IsEverythingSaved == true, "settings loaded");
            return vm;
        }

        /// <summary>
        /// The segment list marks the current and the in-use segments; a free segment becomes
        /// current, one another holds is refused; reloading the account settings restores the segment.
        /// </summary>
        [Fact]
        public async Task SegmentNumberMovesAndAccountSettingsRestoreIt()
        {
            await using var backEnd = await BackEnd.StartAsync(Segmented);
            using var host = ProgramServices.Build();
            var vm = await ActivatedSettings(host);
            Assert.True(vm.IsSegmentedNetwork);
            Assert.Equal(Enumerable.Range(1, 10), vm.SegmentNumbers.Select(s => s.SegmentNumber));
            Assert.Equal(new[] { 2 }, vm.SegmentNumbers.Where(s => s.IsCurrent).Select(s => s.SegmentNumber));
            Assert.Equal(new[] { 5 }, vm.SegmentNumbers.Where(s => s.IsInUse).Select(s => s.SegmentNumber));
            Assert.Equal(2, vm.SelectedSegmentNumber.SegmentNumber);

            await vm.SetSegmentNumberCommand.Execute(3);
            await Eventually.True(() => vm.SelectedSegmentNumber?.SegmentNumber == 3, "segment 3 current");
            Assert.Equal(new[] { 5 }, vm.SegmentNumbers.Where(s => s.IsInUse).Select(s => s.SegmentNumber));

            var refused = await Assert.ThrowsAsync<RpcException>(async () => await vm.SetSegmentNumberCommand.Execute(5).Timeout(TimeSpan.FromSeconds(5)));
            Assert.Equal(StatusCode.AlreadyExists, refused.StatusCode);

            await vm.ReloadAccountSettingsCommand.Execute();
            await Eventually.True(() => vm.SelectedSegmentNumber?.SegmentNumber == 2, "segment 2 restored");
        }

        /// <summary>
        /// The proxy settings come from the core service; an edit is unsaved until stored, then
        /// a new view model reads it from the core service; with the services down, storing and
        /// reloading the account settings fail without ending the program.
        /// </summary>
        [Fact]
        public async Task ProxySettingsAreStoredAtTheCoreService()
        {
            using var unhandled = new Unhandled();
            await using var backEnd = await BackEnd.StartAsync(data =>
                data["core"]["proxy"] = JsonNode.Parse("""{ "host": "proxy.farm", "port": 3128, "isActive": true }"""));
            using var host = ProgramServices.Build();
            var vm = await ActivatedSettings(host);
            Assert.Equal(("proxy.farm", "3128", true), (vm.ProxySettingsHost, vm.ProxySettingsPortString, vm.ProxyIsActive));
            Assert.False(vm.ProxyChanged);

            vm.ProxySettingsHost = "gateway.farm";
            vm.ProxyIsActive = false;
            await Eventually.True(() => vm.ProxyChanged && vm.IsEverythingSaved == false, "proxy changed, unsaved");
            await vm.SetProxySettingsCommand.Execute();
            Assert.False(vm.ProxyChanged);
            Assert.True(vm.IsEverythingSaved);

            using var restarted = ProgramServices.Build();
            var reread = await ActivatedSettings(restarted);
            Assert.Equal(("gateway.farm", "3128", false), (reread.ProxySettingsHost, reread.ProxySettingsPortString, reread.ProxyIsActive));

            await backEnd.DisposeAsync();
            vm.ProxySettingsHost = "proxy.farm";
            await Eventually.True(() => vm.ProxyChanged, "proxy changed");
            await Assert.ThrowsAsync<HttpRequestException>(async () => await vm.SetProxySettingsCommand.Execute());
            await Assert.ThrowsAsync<RpcException>(async () => await vm.ReloadAccountSettingsCommand.Execute());
            Assert.Empty(unhandled.Exceptions);
        }
    }
}
