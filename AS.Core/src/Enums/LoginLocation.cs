namespace AS.Core.Enums
{
    /// <summary>
    /// Where a login comes from; sent as a number in the login request.
    /// </summary>
    public enum LoginLocation
    {
        ThirdParty = 0
    }
}
