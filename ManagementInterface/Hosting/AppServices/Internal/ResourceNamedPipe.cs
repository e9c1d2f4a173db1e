using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;

namespace ManagementInterface.Hosting.AppServices.Internal
{
	/// <summary>
	/// Text messages between copies over a named pipe; unless global, only the current user's copies connect.
	/// </summary>
	internal sealed class ResourceNamedPipe
	{
		private readonly string _pipeName;
		private readonly PipeOptions _pipeOptions;
		private CancellationTokenSource? _serverCancellation;
		private Task? _serverTask;

		public event Action<string>? ReceiveString;

		public ResourceNamedPipe(string id, bool global)
		{
			_pipeName = id;
			_pipeOptions = global ? PipeOptions.None : PipeOptions.CurrentUserOnly;
		}

		/// <summary>
		/// Sends the text to the listening copy; nothing is sent when none answers within the timeout.
		/// </summary>
		public void Write(string text, int sendTimeout)
		{
			using var client = new NamedPipeClientStream(".", _pipeName, PipeDirection.Out, _pipeOptions);
			try
			{
				client.Connect(sendTimeout);
				using var writer = new StreamWriter(client);
				writer.Write(text);
			}
			catch (TimeoutException) { }
			catch (IOException) { }
		}

		/// <summary>
		/// Listens in the background: each client's text raises ReceiveString, then the next client is awaited.
		/// </summary>
		public void StartServer()
		{
			_serverCancellation = new CancellationTokenSource();
			var token = _serverCancellation.Token;

			_serverTask = Task.Run(async () =>
			{
				while (!token.IsCancellationRequested)
				{
					using var server = new NamedPipeServerStream(_pipeName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous | _pipeOptions);
					await server.WaitForConnectionAsync(token);
					using var reader = new StreamReader(server);
					ReceiveString?.Invoke(await reader.ReadToEndAsync(token));
				}
			}, token);
		}

		/// <summary>
		/// Returns once the pipe is closed, so another server can take its name at once.
		/// </summary>
		public void StopServer()
		{
			_serverCancellation?.Cancel();
			try
			{
				_serverTask?.Wait();
			}
			catch (AggregateException) { }
		}
	}
}
