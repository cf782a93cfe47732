/*
 * Removes the user from the group's members, saves the group, and returns whether the member was
 * found; Save runs even when nothing was removed.
 */
using MediatR;

using System.Threading;
using System.Threading.Tasks;

namespace Quatemex.ActiveDirectory.Requests
{
    public class RemoveUserFromGroupRequestHandler : IRequestHandler<RemoveUserFromGroupRequest, bool>
    {
        public Task<bool> Handle(RemoveUserFromGroupRequest request, CancellationToken token)
        {
            var removed = request.Group.Members.Remove(request.User);
            request.Group.Save();

            return Task.FromResult(removed);
        }
    }
}
