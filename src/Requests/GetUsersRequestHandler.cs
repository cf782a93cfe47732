/*
 * Runs a query-by-example search and returns all matching users; Cast throws if any result is not
 * a UserPrincipal.
 */
using MediatR;

using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Quatemex.ActiveDirectory.Requests
{
    public class GetUsersRequestHandler : IRequestHandler<GetUsersRequest, List<UserPrincipal>>
    {
        public Task<List<UserPrincipal>> Handle(GetUsersRequest request, CancellationToken token)
        {
            // ToList runs inside the using block, so every result is read before the searcher is
            // disposed.
            using (var ps = new PrincipalSearcher(request.QueryByExample))
                return Task.FromResult(ps.FindAll().Cast<UserPrincipal>().ToList());
        }
    }
}
