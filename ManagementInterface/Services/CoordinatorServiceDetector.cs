/*
 * Watches a coordinator over gRPC and publishes, as replayed boolean streams, whether it is
 * reachable and whether sensors may be activated. The constructor seeds both subjects with false
 * and starts a background loop that opens an uptime stream. Each message received sets the
 * detected flag to true and queries the segmented-network status to derive the sensor flag. When
 * the stream ends, fails or is cancelled, both flags drop back to false, and a failure waits five
 * seconds before reconnecting. DisposeAsync cancels the loop, waits for it to finish, and then
 * disposes the subjects.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using CoordinatorService.Grpc;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Microsoft.Extensions.Logging;

namespace ManagementInterface.Services;
public class CoordinatorServiceDetector : IAsyncDisposable
{
    /// <summary>
    /// A buffer of one makes each new subscriber receive the most recent value at once, so late
    /// subscribers still learn the current state.
    /// </summary>
    private readonly ReplaySubject<bool> _detectedSubject = new(1);
    private readonly ReplaySubject<bool> _canActivateSensorsSubject = new(1);
    private readonly CancellationTokenSource _cts;
    private readonly Task _runTask;
    private readonly UptimeService.UptimeServiceClient _uptimeServiceClient;
    private readonly SegmentedNetworkService.SegmentedNetworkServiceClient _segmentedNetworkServiceClient;
    private bool _disposed;

    public CoordinatorServiceDetector(
        UptimeService.UptimeServiceClient uptimeServiceClient,
        SegmentedNetworkService.SegmentedNetworkServiceClient segmentedNetworkServiceClient
    )
    {
        _uptimeServiceClient = uptimeServiceClient;
        _segmentedNetworkServiceClient = segmentedNetworkServiceClient;
        // Seeding false before the loop starts means subscribers see "not detected" until the
        // first uptime message arrives.
        _detectedSubject.OnNext(false);
        _canActivateSensorsSubject.OnNext(false);
        _cts = new CancellationTokenSource();
        _runTask = Task.Run(() => Run(_cts.Token));
    }

    public IObservable<bool> CanActivateSensors => _canActivateSensorsSubject.AsObservable();

    /// <summary>
    /// CanConfigureCoordinators, CanConfigureRouters and Detected share one subject, so they always
    /// emit the same values.
    /// </summary>
    public IObservable<bool> CanConfigureCoordinators => _detectedSubject.AsObservable();

    public IObservable<bool> CanConfigureRouters => _detectedSubject.AsObservable();

    public IObservable<bool> Detected => _detectedSubject.AsObservable();

    public async ValueTask DisposeAsync()
    {
        if (!_disposed)
        {
            _disposed = true;
            _cts.Cancel();
            _cts.Dispose();
            // The loop is awaited before the subjects are disposed, so it cannot push into a
            // disposed subject.
            await _runTask.ConfigureAwait(true);
            _detectedSubject.Dispose();
            _canActivateSensorsSubject.Dispose();
        }
    }

    private async Task Run(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                // Each uptime message triggers a fresh segmented-network status check; its arrival
                // counts as proof the coordinator is up. The call is disposed when the loop leaves it,
                // so a failed status request does not leave the stream open.
                using var uptimeCall = _uptimeServiceClient.StreamUptime(new Empty(), cancellationToken: cancellationToken);
                await foreach (var _ in uptimeCall.ResponseStream.ReadAllAsync(cancellationToken).ConfigureAwait(true))
                {
                    var status = await _segmentedNetworkServiceClient.GetSegmentedNetworkStatusAsync(new Empty(), cancellationToken: cancellationToken).ConfigureAwait(true);
                    _detectedSubject.OnNext(true);

                    // Sensors are allowed when the network is not segmented or when it is on
                    // segment 1. For example, a segmented network on segment 2 yields false, while
                    // a non-segmented one yields true whatever its segment.
                    var canActivateSensors = !status.IsSegmentedNetwork || status.CurrentSegment is 1;
                    _canActivateSensorsSubject.OnNext(canActivateSensors);
                }

                // The server completed the stream normally; the loop reconnects immediately,
                // without the delay used after errors.
                _detectedSubject.OnNext(false);
                _canActivateSensorsSubject.OnNext(false);
            }
            catch when (cancellationToken.IsCancellationRequested)
            {
                _detectedSubject.OnNext(false);
                _canActivateSensorsSubject.OnNext(false);
            }
            catch (Exception)
            {
                _detectedSubject.OnNext(false);
                _canActivateSensorsSubject.OnNext(false);
                // ContinueWith absorbs the cancellation exception that Task.Delay throws when
                // disposal cancels during the wait, so the loop ends through its while condition
                // instead of faulting _runTask.
                await Task.Delay(TimeSpan.FromSeconds(5), cancellationToken).ContinueWith(_ => { }, TaskScheduler.Default).ConfigureAwait(true);
            }
        }
    }
}
