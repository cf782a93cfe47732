using MediatR;

using System.Threading;
using System.Threading.Tasks;

namespace Quatemex.ActiveDirectory.Requests
{
    public class IsUserAuthenticatedRequestHandler : IRequestHandler<IsUserAuthenticatedRequest, bool>
    {
        /// <summary>
        /// This runs synchronously. False means the credentials were rejected. Connection failures
        /// surface as exceptions.
        /// </summary>
        public Task<bool> Handle(IsUserAuthenticatedRequest request, CancellationToken token)
        {
            return Task.FromResult(
                request.Context.ValidateCredentials(request.Username, request.Password));
        }
    }
}
