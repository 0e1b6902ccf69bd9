// Stand-in for Plugin.Messaging's e-mail message and its builder; a null value leaves that part unset.
using System.Collections.Generic;

namespace Plugin.Messaging
{
    public class EmailMessage
    {
        public List<string> To { get; } = new List<string>();
        public List<string> Cc { get; } = new List<string>();
        public string Subject { get; set; }
        public string Message { get; set; }
        public bool IsHtml { get; set; }
    }

    public class EmailMessageBuilder
    {
        readonly EmailMessage email = new EmailMessage();

        public EmailMessageBuilder To(string to)
        {
            if (!string.IsNullOrEmpty(to))
                email.To.Add(to);
            return this;
        }

        public EmailMessageBuilder Cc(string cc)
        {
            if (!string.IsNullOrEmpty(cc))
                email.Cc.Add(cc);
            return this;
        }

        public EmailMessageBuilder Subject(string subject)
        {
            if (subject != null)
                email.Subject = subject;
            return this;
        }

        public EmailMessageBuilder Body(string body)
        {
            if (body != null)
            {
                email.Message = body;
                email.IsHtml = false;
            }
            return this;
        }

        public EmailMessageBuilder BodyAsHtml(string htmlBody)
        {
            if (htmlBody != null)
            {
                email.Message = htmlBody;
                email.IsHtml = true;
            }
            return this;
        }

        public EmailMessage Build()
        {
            return email;
        }
    }
}
