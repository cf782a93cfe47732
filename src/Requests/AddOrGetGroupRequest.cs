/*
 * MediatR request holding an example group whose set properties filter the search; it returns the
 * found or newly saved group.
 */
using MediatR;

using System.DirectoryServices.AccountManagement;

namespace Quatemex.ActiveDirectory.Requests
{
    public class AddOrGetGroupRequest : IRequest<GroupPrincipal>
    {
        public AddOrGetGroupRequest(GroupPrincipal queryByExample)
        {
            QueryByExample = queryByExample;
        }

        public GroupPrincipal QueryByExample { get; }
    }
}
