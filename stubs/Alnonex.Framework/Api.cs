// Stand-in for the Alnonex plug-in framework's API (the host's services), which can't be had.
namespace Alnonex.Framework.Api
{
    /// <summary>
    /// The host's container, which tells whether a user is signed in.
    /// </summary>
    public interface IContext
    {
        bool VerifyAuthorization();
    }

    /// <summary>
    /// Stand-in for the sign-in service: authorized only after a user name has been signed in.
    /// </summary>
    public class SignInContext : IContext
    {
        public string UserName { get; private set; }

        public void SignIn(string userName)
        {
            UserName = userName;
        }

        public bool VerifyAuthorization()
        {
            return !string.IsNullOrWhiteSpace(UserName);
        }
    }

    public interface ILoggerContext
    {
    }

    public class LoggerContext : ILoggerContext
    {
    }
}
