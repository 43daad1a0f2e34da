using System;
using System.Collections;

namespace Belterex.Catalog.Core.Mails.Services {
	/// <summary>
	/// Sends a mail as a coroutine; failures are reported through onError.
	/// </summary>
	public interface IMailSenderService {
		IEnumerator SendMail(string recipient, string subject, string message, Action<Exception> onError);
	}
}
