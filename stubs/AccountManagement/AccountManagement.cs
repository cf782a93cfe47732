// Stand-in: an in-memory replacement for Windows' System.DirectoryServices.AccountManagement and
// the domain controller behind it, used when building anywhere but Windows. Each PrincipalContext
// holds its own directory of saved principals; only the members that this project calls are here.

using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Domain
    }

    [Flags]
    public enum ContextOptions
    {
        Negotiate = 1,
        Signing = 2,
        Sealing = 4
    }

    public class PrincipalContext : IDisposable
    {
        /// <summary>
        /// All four arguments are ignored and no server is contacted, whereas the library binds to
        /// the named domain and container; each context here starts with an empty in-memory
        /// directory.
        /// </summary>
        public PrincipalContext(ContextType contextType, string name, string container, ContextOptions options) { }

        public bool ValidateCredentials(string userName, string password)
        {
            // With neither a name nor a password, the context's own identity (the process's, as no
            // credentials are given to this constructor) is validated, and this stand-in takes it as valid.
            if (userName == null && password == null)
                return true;

            return Directory.OfType<UserPrincipal>().Any(user => user.Enabled == true &&
                string.Equals(user.SamAccountName, userName, StringComparison.OrdinalIgnoreCase) &&
                user.Password == password);
        }

        public void Dispose() { }

        internal List<Principal> Directory { get; } = new List<Principal>();
    }

    public abstract class Principal
    {
        protected Principal(PrincipalContext context)
        {
            Context = context;
        }

        public PrincipalContext Context { get; }
        public string SamAccountName { get; set; }

        public void Save()
        {
            Context.Directory.Remove(this);
            Context.Directory.Add(Copy());
        }

        internal virtual Principal Copy()
        {
            return (Principal) MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            return obj is Principal other && other.GetType() == GetType() &&
                   string.Equals(other.SamAccountName, SamAccountName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(SamAccountName ?? string.Empty);
        }
    }

    public class UserPrincipal : Principal
    {
        public UserPrincipal(PrincipalContext context) : base(context) { }

        public UserPrincipal(PrincipalContext context, string samAccountName, string password, bool enabled)
            : base(context)
        {
            SamAccountName = samAccountName;
            Password = password;
            Enabled = enabled;
        }

        public bool? Enabled { get; set; }

        internal string Password { get; }
    }

    public class GroupPrincipal : Principal
    {
        public GroupPrincipal(PrincipalContext context) : base(context) { }

        public GroupPrincipal(PrincipalContext context, string samAccountName) : base(context)
        {
            SamAccountName = samAccountName;
        }

        public PrincipalCollection Members { get; private set; } = new PrincipalCollection();

        internal override Principal Copy()
        {
            var copy = (GroupPrincipal) base.Copy();
            copy.Members = new PrincipalCollection();
            foreach (var member in Members)
                copy.Members.Add(member);

            return copy;
        }
    }

    public class PrincipalCollection : IEnumerable<Principal>
    {
        public void Add(Principal principal)
        {
            _principals.Add(principal);
        }

        public bool Remove(Principal principal)
        {
            return _principals.Remove(principal);
        }

        public bool Contains(Principal principal)
        {
            return _principals.Contains(principal);
        }

        public IEnumerator<Principal> GetEnumerator()
        {
            return _principals.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private readonly List<Principal> _principals = new List<Principal>();
    }

    public class PrincipalSearcher : IDisposable
    {
        public PrincipalSearcher(Principal queryFilter)
        {
            _queryFilter = queryFilter;
        }

        public IEnumerable<Principal> FindAll()
        {
            // Only the type and SamAccountName take part in the match, unlike the library, which
            // filters on every property set on the query principal; each hit is a copy, so changes
            // to it reach the directory only through Save.
            return _queryFilter.Context.Directory
                .Where(principal => principal.GetType() == _queryFilter.GetType() &&
                                    (_queryFilter.SamAccountName == null || principal.Equals(_queryFilter)))
                .Select(principal => principal.Copy())
                .ToList();
        }

        public Principal FindOne()
        {
            return FindAll().FirstOrDefault();
        }

        public void Dispose() { }

        private readonly Principal _queryFilter;
    }
}
