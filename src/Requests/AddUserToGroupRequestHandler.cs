/*
 * Adds the user to the group and saves it, unless the user is already a member, in which case
 * nothing is written.
 */
using MediatR;

using System.Threading;
using System.Threading.Tasks;

namespace Quatemex.ActiveDirectory.Requests
{
    public class AddUserToGroupRequestHandler : IRequestHandler<AddUserToGroupRequest>
    {
        public Task<Unit> Handle(AddUserToGroupRequest request, CancellationToken token)
        {
            if (request.Group.Members.Contains(request.User))
                return Unit.Task;

            request.Group.Members.Add(request.User);
            request.Group.Save();

            return Unit.Task;
        }
    }
}
