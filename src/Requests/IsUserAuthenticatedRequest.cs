/*
 * MediatR request holding a username, a password and the PrincipalContext to check them against;
 * the handler answers whether the directory accepts them.
 */
using MediatR;

using System.DirectoryServices.AccountManagement;

namespace Quatemex.ActiveDirectory.Requests
{
    public class IsUserAuthenticatedRequest : IRequest<bool>
    {
        public IsUserAuthenticatedRequest(string username, string password, PrincipalContext context)
        {
            Username = username;
            Password = password;
            Context = context;
        }

        public string Username { get; }
        public string Password { get; }
        public PrincipalContext Context { get; }
    }
}
