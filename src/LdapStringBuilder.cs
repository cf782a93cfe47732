/*
 * Builds an LDAP distinguished name by keeping CN and OU parts in a queue and DC parts in a stack,
 * then folding both into one comma-separated string. Each With method checks and trims its input
 * and returns the same builder for chaining. WithDomain may run once per builder, and Build throws
 * until it has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quatemex.ActiveDirectory
{
    public sealed class LdapStringBuilder : ILdapStringBuilder
    {
        public ILdapStringBuilder WithOrganizationalUnit(string ou)
        {
            // Whitespace-only input counts as missing and throws ArgumentNullException.
            if (string.IsNullOrWhiteSpace(ou))
                throw new ArgumentNullException(nameof(ou));

            _components.Enqueue(new OrganizationalUnit(ou.Trim()));

            return this;
        }

        public ILdapStringBuilder WithCommonName(string cn)
        {
            if (string.IsNullOrWhiteSpace(cn))
                throw new ArgumentNullException(nameof(cn));

            _components.Enqueue(new CommonName(cn.Trim()));

            return this;
        }

        public ILdapStringBuilder WithDomain(string domain)
        {
            if (string.IsNullOrWhiteSpace(domain))
                throw new ArgumentNullException(nameof(domain));
            // A second domain would add more DC parts to the same stack, so it throws instead.
            if (_domainComponents.Count > 0)
                throw new LdapStringBuilderException("There is already a domain specified.");

            // Each dot-separated label becomes one DC part; the stack lets Build fold them back in
            // their given order.
            foreach (var domainPart in domain.Split('.'))
                _domainComponents.Push(new DomainComponent(domainPart.Trim()));

            return this;
        }

        public string Build()
        {
            if (_domainComponents.Count <= 0)
                throw new LdapStringBuilderException("You must first configure the domain name for this LDAP connection. Use function WithDomain(string domain) first.");

            // The stack yields the last label first and each step prepends, so "example.com" gives
            // "DC=example,DC=com," with a trailing comma.
            var ldapString = _domainComponents.Aggregate(string.Empty,
                (current, domainComponent) => $"{domainComponent},{current}");

            // The queue yields the oldest part first and each step prepends, so OU=Staff then
            // CN=Ann gives "CN=Ann,OU=Staff,DC=example,DC=com,".
            ldapString = _components.Aggregate(ldapString,
                (current, component) => $"{component},{current}");

            // Removes the trailing comma left by the folds.
            return ldapString.Trim(',').Trim();
        }

        private class CommonName : LdapComponent
        {
            public CommonName(string value) : base("CN", value) { }
        }

        private class OrganizationalUnit : LdapComponent
        {
            public OrganizationalUnit(string value) : base("OU", value) { }
        }

        private class DomainComponent : LdapComponent
        {
            public DomainComponent(string value) : base("DC", value) { }
        }

        private class LdapComponent
        {
            protected LdapComponent(string componentType, string value)
            {
                ComponentType = componentType;
                Value = value;
            }

            public string ComponentType { get; }
            public string Value { get; }

            public override string ToString()
            {
                return ComponentType + "=" + Value;
            }
        }

        private readonly Queue<LdapComponent> _components = new Queue<LdapComponent>();
        private readonly Stack<DomainComponent> _domainComponents = new Stack<DomainComponent>();
    }
}
