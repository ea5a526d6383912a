namespace Vortal.CommonLibrary.MvcLib.STS
{
    /// <summary>
    /// The user context of a session.
    /// </summary>
    public class UserContext
    {
    }
}
