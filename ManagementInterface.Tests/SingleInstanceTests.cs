/*
 * Builds two hosts with the same pipe id and starts them in turn to check the single-instance
 * rule: the second start runs its not-first callback and stops itself, while the first gets the
 * other-instance callback through the pipe and keeps running.
 */
using System;
using System.Threading.Tasks;
using ManagementInterface.Hosting.AppServices;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace ManagementInterface.Tests
{
    public class SingleInstanceTests
    {
        /// <summary>
        /// A second start finds the first holding the mutex, runs WhenNotFirstInstance and stops;
        /// the first keeps running and is told through the pipe.
        /// </summary>
        [Fact]
        public async Task SecondStartNotifiesTheFirstAndStops()
        {
            // A fresh id per run keeps the mutex and pipe names apart from any other copy running
            // on the machine.
            var id = "ManagementInterfaceTests" + Guid.NewGuid().ToString("N");
            var otherStarted = new TaskCompletionSource();
            var notFirst = false;
            using var first = new HostBuilder().ConfigureSingleInstanceNamedPipe(b =>
            {
                b.NamedPipeId = id;
                b.WhenOtherInstanceStarted = (_, _, _) => otherStarted.TrySetResult();
            }).Build();
            using var second = new HostBuilder().ConfigureSingleInstanceNamedPipe(b =>
            {
                b.NamedPipeId = id;
                b.WhenNotFirstInstance = (_, _) => notFirst = true;
            }).Build();

            // The first host must start first so that it holds the mutex before the second one
            // checks it.
            await first.StartAsync();
            await second.StartAsync();

            Assert.True(notFirst);
            Assert.True(second.Services.GetRequiredService<IHostApplicationLifetime>().ApplicationStopping.IsCancellationRequested);
            // The pipe message arrives asynchronously, so this waits for it for at most 5 seconds.
            await otherStarted.Task.WaitAsync(TimeSpan.FromSeconds(5));
            Assert.False(first.Services.GetRequiredService<IHostApplicationLifetime>().ApplicationStopping.IsCancellationRequested);
            await first.StopAsync();
        }
    }
}
