/*
 * Sends a plain-text UTF-8 email from the stored account to one recipient through a fixed SMTP
 * host. It authenticates with the account and password given to the constructor. Success is shown
 * in a message box, and SMTP errors are written to the console and not rethrown.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using QuavoTor.Common.Utility;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 邮箱通知功能
    /// </summary>
    public class SendMailUtil
    {
        private string Account;
        private string Password;

        public SendMailUtil(string account, string password)
        {
            Account = account;
            Password = password;
        }
        /// <summary>
        /// 网易邮箱通知
        /// </summary>
        /// <param name="receiver"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        public void SendMailUse(string receiver, string subject, string body)
        {
            string wyhost = "smtp.163.com";
            string wyuser = Account;
            string wypass = Password;

            SmtpClient client = new SmtpClient();
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            client.Host = wyhost;
            // UseDefaultCredentials is set first, and the NetworkCredential assigned on the next
            // line replaces the credential that setter put in place, so the stored account and
            // password are the ones sent.
            client.UseDefaultCredentials = true;
            client.Credentials = new NetworkCredential(wyuser, wypass);
            string youremail = wyuser;   //发件人
            string receiveemail = receiver;  //收件人
            MailMessage message = new MailMessage();
            message.From = new MailAddress(youremail);
            message.To.Add(receiveemail);
            message.Subject = subject;   //邮件主题
            message.Body = body;     //发送内容
            message.BodyEncoding = Encoding.UTF8;   //正文编码
            message.IsBodyHtml = false;
            message.Priority = MailPriority.Normal;   //优先级

            try
            {
                // Send blocks the calling thread until the server answers. Only SmtpException is
                // caught here; other exceptions from Send reach the caller.
                client.Send(message);
                System.Windows.MessageBox.Show("发送成功");
            }
            catch (SmtpException ex)
            {
                Console.WriteLine(ex.Message, "发送邮件出错");
            }
        }
    }
}
