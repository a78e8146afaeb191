/*
 * Stand-in for MAPI.MailMessage, which on Windows hands a message to the system mail client
 * through MAPI32.dll. There is no mail client here, so the message is composed for real with
 * System.Net.Mail (recipients, subject, body, attachments) and delivered into an outbox folder as
 * an .eml file through SmtpDeliveryMethod.SpecifiedPickupDirectory. The folder is named by the
 * environment variable EXPRD_MAIL_OUTBOX (the temp folder by default). SendMailDialog does the
 * same, as there is no dialog to show; where the caller named no recipient, the one the dialog
 * would have asked for comes from EXPRD_MAIL_TO (the local user by default).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;

namespace MAPI
{
    public class MailMessage
    {
        public const int RESULT_OK = 0;
        public const int RESULT_USER_ABORT = 1;
        public const int RESULT_FAILURE = 2;

        private readonly List<string> attachments = new List<string>();
        private readonly List<string> recipientsTo = new List<string>();
        private readonly string subject;
        private readonly string body;

        /// <summary>The last error of a send, for getMessage.</summary>
        private static string lastError = "";

        public MailMessage() : this("", "") { }

        public MailMessage(string subject, string body)
        {
            this.subject = subject;
            this.body = body;
        }

        public int AttachmentsCount { get { return attachments.Count; } }

        public void AddAttachment(string fileName)
        {
            attachments.Add(fileName);
        }

        public void ClearAttachments()
        {
            attachments.Clear();
        }

        public void AddRecipientTo(string address)
        {
            recipientsTo.Add(address);
        }

        public int SendMail()
        {
            return send(recipientsTo);
        }

        public int SendMailDialog(IntPtr parentHandle)
        {
            return SendMailDialog(parentHandle, false);
        }

        public int SendMailDialog(IntPtr parentHandle, bool noWait)
        {
            List<string> to = new List<string>(recipientsTo);
            if (to.Count == 0)
                to.Add(Environment.GetEnvironmentVariable("EXPRD_MAIL_TO") ?? localUser());
            return send(to);
        }

        public static string getMessage(int result)
        {
            switch (result)
            {
                case RESULT_OK: return "OK";
                case RESULT_USER_ABORT: return "User abort";
                default: return "Mail failure" + (lastError.Length > 0 ? ": " + lastError : "");
            }
        }

        private static string OutboxFolder
        {
            get { return Environment.GetEnvironmentVariable("EXPRD_MAIL_OUTBOX") ?? Path.GetTempPath(); }
        }

        private static string localUser()
        {
            return Environment.UserName + "@localhost";
        }

        private int send(List<string> to)
        {
            try
            {
                using (System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage())
                {
                    message.From = new MailAddress(Environment.GetEnvironmentVariable("EXPRD_MAIL_FROM") ?? localUser());
                    foreach (string address in to)
                        message.To.Add(address);
                    message.Subject = subject;
                    message.Body = body;
                    foreach (string file in attachments)
                        message.Attachments.Add(new Attachment(file));
                    Directory.CreateDirectory(OutboxFolder);
                    using (SmtpClient client = new SmtpClient())
                    {
                        client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                        client.PickupDirectoryLocation = Path.GetFullPath(OutboxFolder);
                        client.Send(message);
                    }
                }
                lastError = "";
                return RESULT_OK;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return RESULT_FAILURE;
            }
        }
    }
}
