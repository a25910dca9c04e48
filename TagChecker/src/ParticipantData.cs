namespace Reader
{
    /// <summary>
    /// One entry of AppGlobals.DictFileData; no member of it is used.
    /// </summary>
    public class ParticipantData
    {
    }
}
