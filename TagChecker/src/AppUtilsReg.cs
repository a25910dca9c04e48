namespace UtilityClass
{
    /// <summary>
    /// Created by InitGlobals as AppGlobals.AppRegUtils; no member of it is used.
    /// </summary>
    public class AppUtilsReg
    {
    }
}
