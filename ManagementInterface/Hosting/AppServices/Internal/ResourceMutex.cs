using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace ManagementInterface.Hosting.AppServices.Internal
{
	/// <summary>
	/// A named system mutex taken by a thread of its own: ownership is per thread and re-entrant, so
	/// a dedicated thread keeps two instances apart and releases the lock where it was taken.
	/// </summary>
	internal sealed class ResourceMutex : IDisposable
	{
		private readonly Mutex _mutex;
		private readonly ManualResetEventSlim _release = new ManualResetEventSlim();
		private readonly Thread _ownerThread;

		/// <summary>
		/// True when this instance acquired the mutex.
		/// </summary>
		public bool IsLocked { get; }

		private ResourceMutex(ILogger? logger, string name)
		{
			_mutex = new Mutex(false, name);
			var locked = new TaskCompletionSource<bool>();

			_ownerThread = new Thread(() =>
			{
				bool isLocked;
				try
				{
					isLocked = _mutex.WaitOne(0);
				}
				catch (AbandonedMutexException)
				{
					// The last owner ended without releasing; the wait still acquired it.
					isLocked = true;
				}

				locked.SetResult(isLocked);

				if (isLocked)
				{
					_release.Wait();
					_mutex.ReleaseMutex();
				}
			}) { IsBackground = true };
			_ownerThread.Start();

			IsLocked = locked.Task.Result;
			logger?.LogDebug("Mutex {0} locked: {1}", name, IsLocked);
		}

		public static ResourceMutex Create(ILogger? logger, string id, string resourceName, bool global)
		{
			return new ResourceMutex(logger, (global ? @"Global\" : "") + id + resourceName);
		}

		public void Dispose()
		{
			_release.Set();
			_ownerThread.Join();
			_mutex.Dispose();
		}
	}
}
