namespace OBTAFEN
{
    /// <summary>
    /// Position of a key name in a profile's key list (the order SaveFile writes them).
    /// </summary>
    public enum KeyPosition
    {
        LeftKey = 0,
        RightKey = 1,
        MiddleKey = 2,
        RollUp = 3,
        RollDown = 4,
        KeyG1 = 5,
        KeyG2 = 6,
    }

    /// <summary>
    /// Index into CommandForm.commandData: the button tags of the Command tab.
    /// </summary>
    public enum CommandKey
    {
        Middle = 0,
        G1 = 1,
        G2 = 2,
        RollUp = 3,
        RollDown = 4,
    }

    /// <summary>
    /// Position of a value in a profile's setup list (liSetupDetail).
    /// </summary>
    public enum Pvar
    {
        Shift = 0,
        Wheel = 1,
        Tracking = 2,
        Dbclick = 3,
    }

    /// <summary>
    /// Index into CommandForm._conKeyVar, whose 30 defaults stand in CommandForm.Startup.
    /// Middle, G1 and G2 must stay consecutive (ApplyOkPro).
    /// </summary>
    public enum KeyVar
    {
        Shift = 6,
        Tracking = 13,
        Wheel = 15,
        Dbclick = 16,
        Middle = 20,
        G1 = 21,
        G2 = 22,
    }

    /// <summary>
    /// Position of a value in a profile's detail list (liConfigDetail): name, icon, isApp, the
    /// program path, the program name and the lock flag.
    /// </summary>
    public enum ConfigInfo
    {
        configName = 0,
        configIcon = 1,
        isApp = 2,
        configNickname = 3,
        processName = 4,
        locked = 5,
    }
}
