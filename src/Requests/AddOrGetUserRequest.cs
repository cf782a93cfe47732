/*
 * MediatR request holding an example user whose set properties filter the search; it returns the
 * found or newly saved user.
 */
using MediatR;

using System.DirectoryServices.AccountManagement;

namespace Quatemex.ActiveDirectory.Requests
{
    public class AddOrGetUserRequest : IRequest<UserPrincipal>
    {
        public AddOrGetUserRequest(UserPrincipal queryByExample)
        {
            QueryByExample = queryByExample;
        }

        public UserPrincipal QueryByExample { get; }
    }
}
