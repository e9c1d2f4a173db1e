/*
 * Starts the test back end twice with altered coordinator segmentation data and follows the
 * detector's two observables through a watcher that keeps their latest values. The first back end
 * is unsegmented and is then stopped while the host still runs. The second is segmented and on
 * segment 2, and is switched to segment 1 through the gRPC client. Each block builds its own host,
 * so each detector starts without earlier values.
 */
using System;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using CoordinatorService.Grpc;
using ManagementInterface.Services;
using ManagementInterface.Tests.Support;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace ManagementInterface.Tests
{
    public class CoordinatorServiceDetectorTests
    {
        /// <summary>
        /// Sensors can be activated on a network that is not segmented, whatever its
        /// segment, and on segment 1 of a segmented one only; the coordinator counts as detected
        /// while its service answers.
        /// </summary>
        [Fact]
        public async Task DetectionAndCanActivateSensorsFollowTheService()
        {
            // Only the current segment is changed to 2; the network stays unsegmented, so
            // activation is still expected to be allowed.
            await using (var backEnd = await BackEnd.StartAsync(data => data["coordinator"]["segmentation"]["currentSegment"] = 2))
            {
                using var host = ProgramServices.Build();
                var (detected, canActivate) = Watch(host);
                await Eventually.True(() => detected() && canActivate(), "detected, not segmented");
                // Stopping the back end while the host is still alive lets the detector see its
                // service disappear.
                await backEnd.DisposeAsync();
                await Eventually.True(() => !detected() && !canActivate(), "not detected once the service is down");
            }

            // Replaces the whole segmentation object: segmented, current segment 2, with segments
            // 2 and 3 registered.
            await using (var backEnd = await BackEnd.StartAsync(data => data["coordinator"]["segmentation"] =
                JsonNode.Parse("""{ "isSegmentedNetwork": true, "currentSegment": 2, "registeredSegmentNumbers": [ 2, 3 ] }""")))
            {
                using var host = ProgramServices.Build();
                var (detected, canActivate) = Watch(host);
                await Eventually.True(detected, "detected, segment 2");
                // Detection is already true at this point, so a false value here comes from the
                // segment rule and not from a missing service.
                Assert.False(canActivate());
                await host.Services.GetRequiredService<SegmentedNetworkService.SegmentedNetworkServiceClient>()
                    .SetSegmentedNumberAsync(new SetSegmentedNumberRequest { SegmentNumber = 1 });
                await Eventually.True(canActivate, "segment 1");
            }
        }

        /// <summary>
        /// Each subscription writes the latest pushed value into a captured local, and the returned
        /// functions read those locals, so callers poll them with Eventually instead of awaiting
        /// the observables.
        /// </summary>
        private static (Func<bool>, Func<bool>) Watch(IHost host)
        {
            var detector = host.Services.GetRequiredService<CoordinatorServiceDetector>();
            bool detected = false, canActivate = false;
            detector.Detected.Subscribe(b => detected = b);
            detector.CanActivateSensors.Subscribe(b => canActivate = b);
            return (() => detected, () => canActivate);
        }
    }
}
