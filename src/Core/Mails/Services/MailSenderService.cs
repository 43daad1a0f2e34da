/*
 * Sends a plain-text mail to one recipient from a Unity coroutine, either over SMTP with SSL or by
 * posting a form to a web mailer URL. The SMTP sender reuses one client whose single completion
 * handler marks the token passed with each send, and SendMail waits on that token frame by frame.
 * The web sender turns network, HTTP or other request errors into exceptions. In both, onError is
 * called only on failure.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

namespace Belterex.Catalog.Core.Mails.Services {
    public class MailSenderService : IMailSenderService {
        public class Settings {
            public string SendFromDisplayName;
            public string SendFromMailAddress;
            public string SendFromSmtpHost;
            public string SendFromSmtpPassword;
            public int SendFromSmtpPort;
            public string SendFromSmtpUsername;
        }

        /// <summary>
        /// Per-send state handed to SendAsync as user state; OnSendCompleted fills it, and SendMail
        /// reads Error only after IsSendCompleted turns true.
        /// </summary>
        class MailToken {
            public Exception Error;
            public bool IsSendCompleted;
        }

        readonly MailAddress fromMailAddress;
        readonly SmtpClient smtpClient;

        /// <summary>
        /// Builds the one SmtpClient used for every send, always with SSL enabled, and subscribes
        /// OnSendCompleted once so each completion reaches its own token.
        /// </summary>
        public MailSenderService(Settings settings) {
            this.smtpClient = new SmtpClient(settings.SendFromSmtpHost) {
                Port = settings.SendFromSmtpPort,
                Credentials = new NetworkCredential(settings.SendFromSmtpUsername, settings.SendFromSmtpPassword),
                EnableSsl = true
            };
            this.fromMailAddress = new MailAddress(settings.SendFromMailAddress, settings.SendFromDisplayName);
            this.smtpClient.SendCompleted += this.OnSendCompleted;
        }

        /// <summary>
        /// Coroutine that yields until the SMTP client reports completion; a failed send is reported
        /// through onError.
        /// </summary>
        public IEnumerator SendMail(string recipient, string subject, string message, Action<Exception> onError) {
            Debug.LogFormat("Sending mail to '{0}' with subject '{1}':\r\n{2}", recipient, subject, message);
            
            MailMessage mail = new MailMessage {
                From = this.fromMailAddress,
                Subject = subject,
                Body = message
            };
            mail.To.Add(recipient);

            // ServerCertificateValidationCallback is static, so this sets the certificate check
            // for the whole process: a server certificate is accepted only when SslPolicyErrors is
            // None.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                (_, __, ___, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None
            );

            MailToken mailToken = new MailToken();

            // Returns at once; the send continues in the background and ends by raising
            // SendCompleted with mailToken as UserState.
            this.smtpClient.SendAsync(mail, mailToken);
            
            // Checks the flag once per frame, so the coroutine resumes on the first frame after
            // OnSendCompleted has run.
            yield return new WaitUntil(() => mailToken.IsSendCompleted);
            if (mailToken.Error != null) {
                onError(mailToken.Error);
            }
        }

        void OnSendCompleted(object sender, AsyncCompletedEventArgs e) {
            // Completions whose user state is not a MailToken are ignored. Error is set before the
            // flag, so SendMail sees it as soon as it resumes.
            if (e.UserState is MailToken token) {
                token.Error = e.Error;
                token.IsSendCompleted = true;
            }
        } 
    }
}

namespace Belterex.Catalog.Core.Mails.Services {
    using System;
    using System.Collections;
    using System.Net;
    using UnityEngine;
    using UnityEngine.Networking;

    public class WebMailSenderService : IMailSenderService {
        readonly Settings settings;

        public class Settings {
            public string WebMailerToken;
            public string WebMailerUrl;
        }

        public WebMailSenderService(Settings settings) {
            this.settings = settings;
        }

        public IEnumerator SendMail(string recipient, string subject, string message, Action<Exception> onError) {
            Debug.LogFormat("Sending mail via web mail to '{0}' with subject '{1}':\r\n{2}", recipient, subject, message);
            
            WWWForm form = new WWWForm();
            form.AddField("token", this.settings.WebMailerToken);
            form.AddField("recipient", recipient);
            form.AddField("subject", subject);
            form.AddField("message", message);
            
            using UnityWebRequest webRequest = UnityWebRequest.Post(this.settings.WebMailerUrl, form);
            yield return webRequest.SendWebRequest();

            // The checks run in order, network and then HTTP, and the first match reports and
            // stops. A request with neither flag set but with error text still reports a generic
            // exception.
            if (webRequest.isNetworkError) {
                onError(new WebException(string.Format("Network error while sending mail: {0}", webRequest.error)));
                yield break;
            }

            if (webRequest.isHttpError) {
                onError(new WebException(string.Format("Http error while sending mail: {0}", webRequest.error)));
                yield break;
            }

            if (!string.IsNullOrEmpty(webRequest.error)) {
                onError(new Exception(string.Format("Unknown error while sending mail: {0}", webRequest.error)));
            }
        }
    }
}
