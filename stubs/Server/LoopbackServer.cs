// Base of the stand-in servers (for outside servers, not available here): an HTTP listener on
// 127.0.0.1 that answers each request on a background task until disposed.
using System;
using System.Net;
using System.Threading.Tasks;

namespace Belterex.Catalog.Server {
	public abstract class LoopbackServer : IDisposable {
		private readonly HttpListener listener = new HttpListener();

		public void Dispose() {
			this.listener.Close();
		}

		/// <summary>Starts listening; called by the server once it is set up.</summary>
		protected void Start(int port) {
			this.listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
			this.listener.Start();
			Task.Run(this.Serve);
		}

		/// <summary>Answers one request; the response is closed afterwards.</summary>
		protected abstract void Answer(HttpListenerRequest request, HttpListenerResponse response);

		private async Task Serve() {
			while (this.listener.IsListening) {
				HttpListenerContext context;
				try {
					context = await this.listener.GetContextAsync();
				} catch (Exception) {
					return;
				}
				using (HttpListenerResponse response = context.Response) {
					this.Answer(context.Request, response);
				}
			}
		}
	}
}
