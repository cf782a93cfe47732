/*
 * Shared connection defaults: a domain context type, and options asking for negotiated
 * authentication with signing and sealing.
 */
using System.DirectoryServices.AccountManagement;

namespace Quatemex.ActiveDirectory
{
    public static class Ldap
    {
        public static ContextOptions DefaultContextOptions { get; } =
            ContextOptions.Negotiate | ContextOptions.Signing | ContextOptions.Sealing;

        public static ContextType DefaultContextType { get; } = ContextType.Domain;
    }
}
