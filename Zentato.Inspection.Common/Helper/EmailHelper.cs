/*
 * Sends one HTML email over SMTP. Host, port and sender address are read from environment
 * variables on every call, falling back to localhost, port 25 and a local sender when a variable
 * is unset. A new message and client are created and disposed for each send, so no connection or
 * setting is kept between calls.
 */
using System;
using System.Net.Mail;
using System.Text;

namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// 邮件发送帮助类：SMTP 服务器由环境变量 INSPECTION_SMTP_HOST / INSPECTION_SMTP_PORT / INSPECTION_SMTP_FROM 指定
    /// </summary>
    public static class EmailHelper
    {
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="mailTo">收件人地址</param>
        /// <param name="fromName">发件人显示名称（消息类型名称）</param>
        /// <param name="subject">主题</param>
        /// <param name="body">内容（HTML）</param>
        public static void SendEmail(string mailTo, string fromName, string subject, string body)
        {
            var host = Environment.GetEnvironmentVariable("INSPECTION_SMTP_HOST") ?? "localhost";
            // int.Parse throws a FormatException when the port variable holds non-numeric text.
            var port = int.Parse(Environment.GetEnvironmentVariable("INSPECTION_SMTP_PORT") ?? "25");
            var from = Environment.GetEnvironmentVariable("INSPECTION_SMTP_FROM") ?? "inspection@localhost";

            // A null fromName becomes an empty display name.
            using (var message = new MailMessage(new MailAddress(from, fromName ?? string.Empty, Encoding.UTF8), new MailAddress(mailTo)))
            using (var client = new SmtpClient(host, port))
            {
                message.Subject = subject;
                message.SubjectEncoding = Encoding.UTF8;
                message.Body = body;
                message.BodyEncoding = Encoding.UTF8;
                message.IsBodyHtml = true;
                client.Send(message);
            }
        }
    }
}
