/*
 * MediatR request naming a group and a user to remove from it; the result tells whether the
 * removal took place.
 */
using MediatR;

using System.DirectoryServices.AccountManagement;

namespace Quatemex.ActiveDirectory.Requests
{
    public class RemoveUserFromGroupRequest : IRequest<bool>
    {
        public RemoveUserFromGroupRequest(GroupPrincipal group, UserPrincipal user)
        {
            Group = group;
            User = user;
        }

        public GroupPrincipal Group { get; }
        public UserPrincipal User { get; }
    }
}
