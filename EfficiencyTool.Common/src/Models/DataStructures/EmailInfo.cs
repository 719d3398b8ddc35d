namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// One mail to send: the SMTP account and the message. Addressee, CarbonCopy, Bcc and Annex
    /// (attachment paths) may hold several entries separated by ';', ',' or new lines.
    /// </summary>
    public class EmailInfo
    {
        public string EmailServer { get; set; }

        public int Port { get; set; }

        public bool IsUseEncryptConnection { get; set; }

        public string Account { get; set; }

        public string Password { get; set; }

        public string SendingEmail { get; set; }

        public string SenderName { get; set; }

        public string Addressee { get; set; }

        public string CarbonCopy { get; set; }

        public string Bcc { get; set; }

        public string EmailTopic { get; set; }

        public string EmailBody { get; set; }

        public string Annex { get; set; }

        public bool IsContentIsHTML { get; set; }
    }
}
