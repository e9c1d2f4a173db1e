using System;
using System.Threading.Tasks;
using Xunit;

namespace ManagementInterface.Tests.Support
{
    public static class Eventually
    {
        /// <summary>
        /// Polls until the condition holds; the view models update from timers and streams.
        /// </summary>
        public static async Task True(Func<bool> condition, string what, int seconds = 15)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, $"Timed out waiting for: {what}");
                await Task.Delay(50);
            }
        }
    }
}
