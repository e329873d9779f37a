namespace OBTAFEN
{
    /// <summary>
    /// One recorded macro key: stored as "downUp extKey sleeptime vCode vKName", where sleeptime
    /// is the wait in milliseconds before the key is pressed.
    /// </summary>
    public class KeyRecord
    {
        public bool downUp;
        public bool extKey;
        public int sleeptime;
        public int vCode;
        public string vKName;
    }
}
