/*
 * MediatR request whose example group acts as the search filter; the handler returns every
 * matching group as a list.
 */
using MediatR;

using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;

namespace Quatemex.ActiveDirectory.Requests
{
    public class GetGroupsRequest : IRequest<List<GroupPrincipal>>
    {
        public GetGroupsRequest(GroupPrincipal queryByExample)
        {
            QueryByExample = queryByExample;
        }
        
        public GroupPrincipal QueryByExample { get; }
    }
}
