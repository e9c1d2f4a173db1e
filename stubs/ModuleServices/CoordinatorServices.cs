// Stand-in for the coordinator service (12103), which drives the attached receivers and joins sensors to the network.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CoordinatorService.Grpc;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Microsoft.Extensions.Hosting;
using static CoordinatorService.Grpc.JoinResult.Types;

namespace ModuleServices
{
    /// <summary>
    /// Status follows the receivers: none attached, none configured as coordinator, or watching.
    /// </summary>
    public class CoordinatorServiceImpl(ModuleState state) : CoordinatorService.Grpc.CoordinatorService.CoordinatorServiceBase
    {
        public override Task<CoordinatorStatusResponse> CoordinatorStatus(Empty request, ServerCallContext context)
        {
            lock (state)
            {
                var status = state.Data.Coordinator.Receivers.Count == 0 ? CoordinatorStatusResponse.Types.CoordinatorStatus.Notattached
                    : state.Coordinator == null ? CoordinatorStatusResponse.Types.CoordinatorStatus.Notconfigured
                    : CoordinatorStatusResponse.Types.CoordinatorStatus.Watching;
                return Task.FromResult(new CoordinatorStatusResponse { Status = status });
            }
        }

        public override Task<CoordinatorSyncStatusResponse> CoordinatorSyncStatus(Empty request, ServerCallContext context) =>
            Task.FromResult(new CoordinatorSyncStatusResponse
            {
                SyncStatus = state.Data.Coordinator.Synchronised ? CoordinatorSyncStatusResponse.Types.CoordinatorSyncStatus.InSync : CoordinatorSyncStatusResponse.Types.CoordinatorSyncStatus.OutOfSync,
            });

        /// <summary>
        /// Makes the attached receiver with this address the only coordinator.
        /// </summary>
        public override Task<ConfigureCoordinatorResponse> ConfigureCoordinator(ConfigureCoordinatorRequest request, ServerCallContext context)
        {
            lock (state)
            {
                var receiver = state.Data.Coordinator.Receivers.FirstOrDefault(r => r.IeeeAddress == request.IeeeAddress);
                if (receiver != null)
                {
                    state.Data.Coordinator.Receivers.ForEach(r => r.IsCoordinator = r == receiver);
                    receiver.IsRouter = false;
                }
                return Task.FromResult(new ConfigureCoordinatorResponse { Success = receiver != null });
            }
        }
    }

    public class ReceiverServiceImpl(ModuleState state) : ReceiverService.ReceiverServiceBase
    {
        public override Task<AttachedReceiversResponse> GetAttachedReceivers(Empty request, ServerCallContext context)
        {
            lock (state)
            {
                var response = new AttachedReceiversResponse();
                response.Receivers.AddRange(state.Data.Coordinator.Receivers.Select(r => new ReceiverInfo
                {
                    ComPort = r.ComPort,
                    HardwareVersion = r.HardwareVersion,
                    SoftwareVersion = r.SoftwareVersion,
                    NetworkAddress = r.NetworkAddress,
                    IeeeAddress = r.IeeeAddress,
                    IsCoordinator = r.IsCoordinator,
                    IsRouter = r.IsRouter,
                }));
                return Task.FromResult(response);
            }
        }

        /// <summary>
        /// Empty when no receiver is the coordinator.
        /// </summary>
        public override Task<ConfiguredCoordinatorInfo> GetConfiguredCoordinator(Empty request, ServerCallContext context)
        {
            lock (state)
            {
                var coordinator = state.Coordinator;
                return Task.FromResult(coordinator == null
                    ? new ConfiguredCoordinatorInfo()
                    : new ConfiguredCoordinatorInfo { ComPort = coordinator.ComPort, IeeeAddress = coordinator.IeeeAddress });
            }
        }
    }

    public class RouterServiceImpl(ModuleState state) : RouterService.RouterServiceBase
    {
        /// <summary>
        /// Only an attached receiver that is not the coordinator can become a router.
        /// </summary>
        public override Task<ConfigureRouterResponse> ConfigureRouter(ConfigureRouterRequest request, ServerCallContext context)
        {
            lock (state)
            {
                var receiver = state.Data.Coordinator.Receivers.FirstOrDefault(r => r.IeeeAddress == request.IeeeAddress && !r.IsCoordinator);
                if (receiver != null)
                {
                    receiver.IsRouter = true;
                }
                return Task.FromResult(new ConfigureRouterResponse { Success = receiver != null });
            }
        }
    }

    /// <summary>
    /// A joining session reports each sensor in range, first its DeviceInfo and then its JoinResult, and stays open until the caller cancels.
    /// </summary>
    public class SensorServiceImpl(ModuleState state, IHostApplicationLifetime lifetime) : SensorService.SensorServiceBase
    {
        private static readonly TimeSpan Delay = TimeSpan.FromMilliseconds(300);

        public override Task<CanStartJoiningSessionResult> CanStartJoiningSession(Empty request, ServerCallContext context)
        {
            lock (state)
            {
                return Task.FromResult(new CanStartJoiningSessionResult { JoiningSessionCanStart = state.Coordinator != null && !state.JoiningSessionRunning });
            }
        }

        public override async Task JoiningSession(Empty request, IServerStreamWriter<JoinSessionInfo> responseStream, ServerCallContext context)
        {
            SensorData[] sensors;
            lock (state)
            {
                if (state.Coordinator == null || state.JoiningSessionRunning)
                {
                    throw new RpcException(new Status(StatusCode.FailedPrecondition, "No coordinator is configured or a joining session is running."));
                }
                state.JoiningSessionRunning = true;
                sensors = state.Data.Coordinator.Sensors.ToArray();
            }
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, lifetime.ApplicationStopping);
            try
            {
                foreach (var sensor in sensors)
                {
                    await responseStream.WriteAsync(new JoinSessionInfo
                    {
                        DeviceInfo = new DeviceInfo
                        {
                            IeeeAddress = sensor.IeeeAddress,
                            NetworkAddress = sensor.NetworkAddress,
                            SoftwareVersion = sensor.SoftwareVersion,
                            HardwareVersion = sensor.HardwareVersion,
                            HasHardwareDefect = sensor.HasHardwareDefect,
                        },
                    }, cts.Token);
                    await Task.Delay(Delay, cts.Token);
                    await responseStream.WriteAsync(new JoinSessionInfo { JoinResult = Join(sensor) }, cts.Token);
                    await Task.Delay(Delay, cts.Token);
                }
                await Task.Delay(Timeout.Infinite, cts.Token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                lock (state)
                {
                    state.JoiningSessionRunning = false;
                }
            }
        }

        /// <summary>
        /// Accepted sensors count as joined from then on; when the network holds NetworkCapacity joined sensors, others are queued.
        /// </summary>
        private JoinResult Join(SensorData sensor)
        {
            lock (state)
            {
                var coordinator = state.Data.Coordinator;
                var status = sensor.HasHardwareDefect ? JoinStatus.Hardwaredefect
                    : sensor.AlreadyJoined ? JoinStatus.Alreadyjoined
                    : sensor.AlreadyQueued ? JoinStatus.Denyalreadyqueued
                    : coordinator.NetworkCapacity > 0 && coordinator.Sensors.Count(s => s.AlreadyJoined) >= coordinator.NetworkCapacity ? JoinStatus.Queued
                    : JoinStatus.Accept;
                sensor.AlreadyJoined |= status == JoinStatus.Accept;
                sensor.AlreadyQueued |= status == JoinStatus.Queued;
                return new JoinResult
                {
                    IeeeAddress = sensor.IeeeAddress,
                    NetworkAddress = sensor.NetworkAddress,
                    Status = status,
                    JoinDateTime = Timestamp.FromDateTime(DateTime.UtcNow),
                };
            }
        }
    }

    public class UptimeServiceImpl(ModuleState state, IHostApplicationLifetime lifetime) : UptimeService.UptimeServiceBase
    {
        /// <summary>
        /// Sends the uptime every second until the call ends.
        /// </summary>
        public override async Task StreamUptime(Empty request, IServerStreamWriter<UptimeResponse> responseStream, ServerCallContext context)
        {
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, lifetime.ApplicationStopping);
            try
            {
                while (true)
                {
                    await responseStream.WriteAsync(new UptimeResponse { Uptime = Duration.FromTimeSpan(state.Uptime) }, cts.Token);
                    await Task.Delay(TimeSpan.FromSeconds(1), cts.Token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
    }

    /// <summary>
    /// The segmentation of the account; ReloadAccountSettings reads it anew from the data file.
    /// </summary>
    public class SegmentedNetworkServiceImpl(ModuleState state) : SegmentedNetworkService.SegmentedNetworkServiceBase
    {
        public override Task<SegmentedNetworkStatusResponse> GetSegmentedNetworkStatus(Empty request, ServerCallContext context)
        {
            lock (state)
            {
                var segmentation = state.Data.Coordinator.Segmentation;
                var response = new SegmentedNetworkStatusResponse
                {
                    IsSegmentedNetwork = segmentation.IsSegmentedNetwork,
                    CurrentSegment = segmentation.CurrentSegment,
                };
                response.RegisteredSegmentNumbers.AddRange(segmentation.RegisteredSegmentNumbers);
                return Task.FromResult(response);
            }
        }

        /// <summary>
        /// Moves this installation to another segment; a number another segment holds is refused.
        /// </summary>
        public override Task<Empty> SetSegmentedNumber(SetSegmentedNumberRequest request, ServerCallContext context)
        {
            lock (state)
            {
                var segmentation = state.Data.Coordinator.Segmentation;
                if (request.SegmentNumber != segmentation.CurrentSegment && segmentation.RegisteredSegmentNumbers.Contains(request.SegmentNumber))
                {
                    throw new RpcException(new Status(StatusCode.AlreadyExists, $"Segment {request.SegmentNumber} is in use by another segment."));
                }
                segmentation.RegisteredSegmentNumbers.Remove(segmentation.CurrentSegment);
                segmentation.RegisteredSegmentNumbers.Add(request.SegmentNumber);
                segmentation.CurrentSegment = request.SegmentNumber;
                return Task.FromResult(new Empty());
            }
        }

        public override Task<Empty> ReloadAccountSettings(Empty request, ServerCallContext context)
        {
            lock (state)
            {
                state.ReloadSegmentation();
                return Task.FromResult(new Empty());
            }
        }
    }
}
