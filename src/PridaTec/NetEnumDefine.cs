namespace PridaTec
{
    /// <summary>
    /// The ConnectServerType that NetworkManager.OnInitNetWork posts with EN_NET_CONNECT_SUCCESS,
    /// from the SerialNumber of the server's INIT reply. LoginSystem sends AccountEnter on 2 and
    /// PlayState treats it as EConnectServerType.ECST_Main, so a fresh connection (SerialNumber 0)
    /// is 2. The two reopen values follow on; 3 is the one PlayState reads as ECST_FIGHT.
    /// </summary>
    public enum ENetConnectServerTpye
    {
        EnumConnect_CreateRequest = 2,
        EnumConnect_Reopen_CreateRepose,
        EnumConnect_Reopen_NoCreateRepose,
    }

    /// <summary>
    /// Server kinds as PlayState reads ConnectServerType; 1 is the center server in LoginSystem.
    /// </summary>
    public enum EConnectServerType
    {
        ECST_Main = 2,
        ECST_FIGHT = 3,
    }

    /// <summary>
    /// CCSMsgAccountEnterCheckRet.ResultInfoCode: anything but PLYR_NORMAL drops the connection.
    /// </summary>
    public enum PlayerLoginResultInfoCode
    {
        PLYR_NORMAL = 0,
        PLYR_FAIL,
        PLYR_UNIONID_ERR,
        PLYR_FLAGS_ERR,
        PLYR_FORBIDDEN,
    }
}
