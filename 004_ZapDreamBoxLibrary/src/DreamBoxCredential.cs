namespace ZapDreamBoxLibrary
{
    /// <summary>
    /// Defaults point to the local machine on port 80 over http, with the fixed login "root" and
    /// password "dreambox".
    /// </summary>
    public class DreamBoxCredential
    {
        public DreamBoxCredential()
        {
            IPAddress = "127.0.0.1";
            Port = 80;
            Scheme = "http";
            Login = "root";
            Password = "dreambox";
        }
        public string Login { get; set; }
        public string Password { get; set; }
        public string IPAddress { get; set; }
        public int Port { get; set; }
        public string Scheme { get; set; }
    }
}
