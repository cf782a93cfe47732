/*
 * MediatR request with no result value that pairs a group with the user to add to it.
 */
using MediatR;

using System.DirectoryServices.AccountManagement;

namespace Quatemex.ActiveDirectory.Requests
{
    public class AddUserToGroupRequest : IRequest
    {
        public AddUserToGroupRequest(GroupPrincipal group, UserPrincipal user)
        {
            Group = group;
            User = user;
        }

        public GroupPrincipal Group { get; }
        public UserPrincipal User { get; }
    }
}
