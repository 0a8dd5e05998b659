/*
 * Builds one message, adds a CC address unless cc is empty and a file unless attachment is null,
 * then sends it; async returns at once and disposes the message when sending completes.
 */
namespace Bravinix.Utils
{
	using System;
	using System.Net.Mail;

	/// <summary>
	/// Sends mail through the SMTP host of the application's configuration (system.net/mailSettings).
	/// </summary>
	public class Mail
	{
		public static void SendAttachment(string from, string to, string cc, string subject, string body, string attachment, bool async)
		{
			MailMessage msg = new MailMessage(from, to, subject, body);
			if (cc != "")
				msg.CC.Add(cc);
			if (attachment != null)
				msg.Attachments.Add(new Attachment(attachment));

			SmtpClient client = new SmtpClient();
			if (async)
			{
				client.SendCompleted += delegate { msg.Dispose(); };
				client.SendAsync(msg, null);
			}
			else
			{
				client.Send(msg);
				msg.Dispose();
			}
		}
	}
}
