/*
 * Creates an ITokenReader bound to the access token string it is given.
 */
namespace AS.Core.Tokens
{
    public interface ITokenReaderFactory
    {
        ITokenReader GetTokenReader(string accessToken);
    }
}
