using MediatR;

using System.Threading;
using System.Threading.Tasks;

namespace Quatemex.ActiveDirectory.Requests
{
    public class IsUserAuthenticatedRequestHandler : IRequestHandler<IsUserAuthenticatedRequest, bool>
    {
        /// <summary>
        /// This runs synchronously. False means the credentials were rejected or a name or password
        /// is missing. Connection failures surface as exceptions.
        /// </summary>
        public Task<bool> Handle(IsUserAuthenticatedRequest request, CancellationToken token)
        {
            // With neither, ValidateCredentials checks the context's own identity; with a blank password,
            // a bind can succeed without checking anyone's credentials.
            if (string.IsNullOrEmpty(request.Username) || string.IsNullOrEmpty(request.Password))
                return Task.FromResult(false);

            return Task.FromResult(
                request.Context.ValidateCredentials(request.Username, request.Password));
        }
    }
}
