/*
 * Sends one HTML email through an SMTP server on port 587 over SSL, logging in with the sender
 * address as username and the given password. Exceptions from sending reach the caller.
 */
using System.Net;
using System.Net.Mail;

namespace NorbeRo
{
    public class Emailer
    {
        public static void SendEmail(
            string fromEmailAndUsername,
            string password,
            string outGoingMailServer,
            string subject,
            string messageContent,
            string toEmailAddr)
        {
            MailMessage msg = new MailMessage(fromEmailAndUsername, toEmailAddr, subject, messageContent);
            msg.IsBodyHtml = true;
            SmtpClient client = new SmtpClient(outGoingMailServer, 587)

            {
                EnableSsl = true,
                DeliveryMethod = SmtpDeliveryMethod.Network
            };

            // Setting UseDefaultCredentials resets Credentials, so the explicit credentials must
            // be assigned after it, as the next lines do.
            client.UseDefaultCredentials = true;
            NetworkCredential basicCredential = new
                NetworkCredential(fromEmailAndUsername, password);
            client.Credentials = basicCredential;
            // Both are disposed after the send, also when it throws, so the connection closes.
            using (msg)
            using (client)
            {
                client.Send(msg);
            }
        }
    }
}
