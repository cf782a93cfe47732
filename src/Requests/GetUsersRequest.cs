/*
 * MediatR request whose example user acts as the search filter; the handler returns every matching
 * user as a list.
 */
using MediatR;

using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;

namespace Quatemex.ActiveDirectory.Requests
{
    public class GetUsersRequest : IRequest<List<UserPrincipal>>
    {
        public GetUsersRequest(UserPrincipal queryByExample)
        {
            QueryByExample = queryByExample;
        }
        
        public UserPrincipal QueryByExample { get; }
    }
}
