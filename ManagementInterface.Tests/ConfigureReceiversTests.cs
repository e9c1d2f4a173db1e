using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using CoordinatorService.Grpc;
using Grpc.Core;
using ManagementInterface.Tests.Support;
using ManagementInterface.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ManagementInterface.Tests
{
    public class ConfigureReceiversTests
    {
        /// <summary>
        /// The attached receivers are listed; a receiver no longer attached gives the error mark
        /// with its address; configuring an attached one clears it and the list shows the coordinator;
        /// with the service down, loading and configuring fail without ending the program.
        /// </summary>
        [Fact]
        public async Task ConfiguringACoordinatorMarksFailureAndShowsSuccess()
        {
            using var unhandled = new Unhandled();
            await using var backEnd = await BackEnd.StartAsync();
            using var host = ProgramServices.Build();
            var vm = host.Services.GetRequiredService<IConfigureCoordinatorsViewModel>();
            vm.Activator.Activate();
            await Eventually.True(() => vm.Receivers.Count == 2, "receivers listed");
            Assert.Equal(new[] { "COM3", "COM4" }, vm.Receivers.Select(r => r.ComPort));

            await vm.ConfigureCoordinatorCommand.Execute(new ReceiverInfo { ComPort = "COM9", IeeeAddress = 42 });
            Assert.True(vm.ConfigurationHasErrored);
            Assert.Equal(42UL, vm.ErroredReceiverIeeeAddress);

            await vm.ConfigureCoordinatorCommand.Execute(vm.Receivers[0]);
            Assert.False(vm.ConfigurationHasErrored);
            Assert.Equal(new[] { true, false }, vm.Receivers.Select(r => r.IsCoordinator));

            await backEnd.DisposeAsync();
            vm.Activator.Deactivate();
            vm.Activator.Activate();
            await Assert.ThrowsAsync<RpcException>(async () => await vm.ReloadDevicesCommand.Execute());
            await Assert.ThrowsAsync<RpcException>(async () => await vm.ConfigureCoordinatorCommand.Execute(vm.Receivers[0]));
            Assert.Empty(unhandled.Exceptions);
        }

        /// <summary>
        /// A receiver becomes a router and the list shows it; the coordinator is refused as a
        /// router, which gives the error mark with its address; with the service down, loading and
        /// configuring fail without ending the program.
        /// </summary>
        [Fact]
        public async Task ConfiguringARouterShowsSuccessAndMarksFailure()
        {
            using var unhandled = new Unhandled();
            await using var backEnd = await BackEnd.StartAsync(data => data["coordinator"]["receivers"][0]["isCoordinator"] = true);
            using var host = ProgramServices.Build();
            var vm = host.Services.GetRequiredService<IConfigureRoutersViewModel>();
            vm.Activator.Activate();
            await Eventually.True(() => vm.Receivers.Count == 2, "receivers listed");
            var coordinator = vm.Receivers[0];

            await vm.ConfigureRouterCommand.Execute(vm.Receivers[1]);
            Assert.False(vm.ConfigurationHasErrored);
            Assert.Equal(new[] { false, true }, vm.Receivers.Select(r => r.IsRouter));

            await vm.ConfigureRouterCommand.Execute(coordinator);
            Assert.True(vm.ConfigurationHasErrored);
            Assert.Equal(coordinator.IeeeAddress, vm.ErroredReceiverIeeeAddress);
            Assert.Equal(new[] { false, true }, vm.Receivers.Select(r => r.IsRouter));

            await backEnd.DisposeAsync();
            vm.Activator.Deactivate();
            vm.Activator.Activate();
            await Assert.ThrowsAsync<RpcException>(async () => await vm.ReloadDevicesCommand.Execute());
            await Assert.ThrowsAsync<RpcException>(async () => await vm.ConfigureRouterCommand.Execute(coordinator));
            Assert.Empty(unhandled.Exceptions);
        }
    }
}
