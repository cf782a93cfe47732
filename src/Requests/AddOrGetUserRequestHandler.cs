/*
 * Searches for a user that matches the example; if there is none, saves the example and returns
 * it, otherwise returns the first match.
 */
using MediatR;

using System.DirectoryServices.AccountManagement;
using System.Threading;
using System.Threading.Tasks;

namespace Quatemex.ActiveDirectory.Requests
{
    public class AddOrGetUserRequestHandler : IRequestHandler<AddOrGetUserRequest, UserPrincipal>
    {
        public Task<UserPrincipal> Handle(AddOrGetUserRequest request, CancellationToken token)
        {
            using (var ps = new PrincipalSearcher(request.QueryByExample))
            {
                // FindOne returns null when nothing matches, which selects the create path.
                var principal = (UserPrincipal)ps.FindOne();
                if (principal == null)
                {
                    // This runs synchronously, and the token is not checked.
                    request.QueryByExample.Save();
                    return Task.FromResult(request.QueryByExample);
                }

                return Task.FromResult(principal);
            }
        }
    }
}
