// Stand-in for the remote web mailer (not available here): on 127.0.0.1 it takes a posted form
// (token, recipient, subject, message) and keeps each mail as a text file in an outbox folder
// instead of sending it. A wrong token is answered with 403 and keeps nothing.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;

namespace Belterex.Catalog.Server {
	public sealed class MailServer : LoopbackServer {
		private readonly string outboxPath;

		private readonly string token;

		private int count;

		public MailServer(string outboxPath, int port, string token) {
			this.outboxPath = Directory.CreateDirectory(outboxPath).FullName;
			this.token = token;
			this.Url = string.Format("http://127.0.0.1:{0}/mailer.php", port);
			this.Start(port);
		}

		/// <summary>The address to post the form to.</summary>
		public string Url { get; private set; }

		protected override void Answer(HttpListenerRequest request, HttpListenerResponse response) {
			NameValueCollection form;
			using (var reader = new StreamReader(request.InputStream)) {
				form = HttpUtility.ParseQueryString(reader.ReadToEnd());
			}
			if (form["token"] != this.token) {
				response.StatusCode = 403;
				return;
			}
			string file = Path.Combine(this.outboxPath,
					string.Format("{0:yyyyMMdd-HHmmss}-{1}.txt", DateTime.Now, Interlocked.Increment(ref this.count)));
			File.WriteAllText(file, string.Format("To: {0}\nSubject: {1}\n\n{2}", form["recipient"], form["subject"], form["message"]));
			response.StatusCode = 200;
		}
	}
}
