namespace ZapDreamBox
{
    /// <summary>
    /// Texts of the network settings window; each value is the Id of its text in the language file.
    /// </summary>
    public enum TranslatedText
    {
        Network = 21,
        DreamBoxIpOrDns = 22,
        DreamBoxPort = 23,
        DreamBoxLogin = 24,
        DreamBoxPassword = 25,
        Vlcpath = 26,
        UserUseAtDreamBox = 27,
        UserUseExternally = 28,
        ServerOnMyPc = 29,
        ServerPort = 30,
        ResizedVideoScale = 31,
        VideoBitRate = 32,
        AudioLevel = 33,
        VlcServerRestreamingPort = 34,
        OnlyOneInstanceVlc = 35,
        VlcCoddecOption = 36,
        VlcAudioCoddecOption = 37,
        VlcFpsOption = 38,
        NetworkSettings = 39,
        IncompleteDreamBoxPort = 40,
        IncompleteVlcPath = 41,
        IncompletePort = 42,
        VlcRestreamingPortNotCorrect = 43,
    }
}
