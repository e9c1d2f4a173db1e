using System.Linq;
using System.Threading.Tasks;
using ManagementInterface.Tests.Support;
using Xunit;

namespace ManagementInterface.Tests
{
    public class SettingsViewModelRulesTests
    {
        /// <summary>
        /// A non-numeric, empty or out-of-range port shows the invalid port message and
        /// leaves nothing to save and the settings unsaved; a valid port clears the message.
        /// </summary>
        [Fact]
        public async Task AnInvalidPortIsMarkedAndCannotBeSaved()
        {
            await using var backEnd = await BackEnd.StartAsync();
            using var host = ProgramServices.Build();
            var vm = await SettingsTests.ActivatedSettings(host);
            var invalid = $"{Messages.InvalidValueFor} '{Messages.Port}'";

            foreach (var port in new[] { "proxy", "", "70000" })
            {
                vm.ProxySettingsPortString = "3128";
                await Eventually.True(() => vm.ProxyChanged && vm.ProxySaveButtonMessage == "" && vm.IsEverythingSaved == false, "valid port change, unsaved");
                vm.ProxySettingsPortString = port;
                await Eventually.True(() => vm.ProxySaveButtonMessage == invalid, $"port '{port}' refused");
                Assert.False(vm.ProxyChanged);
                Assert.False(vm.IsEverythingSaved);
            }
            vm.ProxySettingsPortString = "8080";
            await Eventually.True(() => vm.ProxySaveButtonMessage == "" && vm.IsEverythingSaved == true, "stored port back");
        }

        /// <summary>
        /// Selecting a segment other than the current one leaves the settings unsaved;
        /// selecting the current one again makes them saved.
        /// </summary>
        [Fact]
        public async Task ASegmentOtherThanTheCurrentIsUnsaved()
        {
            await using var backEnd = await BackEnd.StartAsync(SettingsTests.Segmented);
            using var host = ProgramServices.Build();
            var vm = await SettingsTests.ActivatedSettings(host);

            vm.SelectedSegmentNumber = vm.SegmentNumbers[0];
            await Eventually.True(() => vm.IsEverythingSaved == false, "other segment unsaved");
            vm.SelectedSegmentNumber = vm.SegmentNumbers.Single(s => s.IsCurrent);
            await Eventually.True(() => vm.IsEverythingSaved == true, "current segment saved");
        }
    }
}
