namespace ExPrD.Email
{
    using System;
    using System.Net.Mail;
    using System.Net;

    /// <summary>
    /// This class sends a file as a mail attachment over SMTP
    /// </summary>
    internal class SendMailUsingSMTP
    {

        
        /// <summary>
        /// Sends the file at path as the attachment of one high-priority HTML message, and rethrows
        /// any failure to the caller.
        /// </summary>
        private static void SendMail(string path)
        {

            try
            {
                string content = "Testing";

                using (MailMessage mailMsg = new MailMessage())
                {

                    // From 
                    mailMsg.From = new MailAddress("sender@mail.example");
                    // To
                    mailMsg.To.Add("recipient@mail.example");

                    // subject
                    mailMsg.Subject = "Student Form";
                    mailMsg.IsBodyHtml = true;
                    // content to sent
                    mailMsg.Body = content;
                    // set email importance
                    mailMsg.Priority = System.Net.Mail.MailPriority.High;
                    //Add attachment files
                    mailMsg.Attachments.Add(new System.Net.Mail.Attachment(path));

                    using (SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587))
                    {
                        // Turned off so the explicit NetworkCredential set below is sent instead of
                        // the Windows logon.
                        smtp.UseDefaultCredentials = false;
                        // credentials for gmail acc to sent email, kept in the application's settings
                        smtp.Credentials = new NetworkCredential(Properties.Settings.Default.SmtpUserName, Properties.Settings.Default.SmtpPassword);
                        // sent on port 587
                        smtp.Port = 587;
                        // specify gmail smtp server
                        smtp.Host = "smtp.gmail.com";
                        // enable ssl
                        smtp.EnableSsl = true;

                        // Blocks until the server accepts the message, or throws. Leaving the using
                        // blocks closes the attached file.
                        smtp.Send(mailMsg);
                    }
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        
    }
}
