/*
 * Checks the order in which LdapStringBuilder writes a distinguished name and the exceptions it
 * throws on misuse.
 */
using System;
using Xunit;

namespace Quatemex.ActiveDirectory.Tests
{
    public class LdapStringBuilderTests
    {
        [Fact]
        public void Build_PutsTheLastPartFirstAndTheDomainLast()
        {
            var dn = new LdapStringBuilder().WithDomain("corp.local").WithOrganizationalUnit("Staff")
                .WithCommonName("Admins").Build();

            // The domain is split at its dot into one DC part per label, placed after the unit and
            // the common name.
            Assert.Equal("CN=Admins,OU=Staff,DC=corp,DC=local", dn);
        }

        [Fact]
        public void MisuseThrows()
        {
            // Build needs a domain, a second domain is refused, and blank, empty or null parts
            // count as missing arguments.
            Assert.Throws<LdapStringBuilderException>(() => new LdapStringBuilder().WithOrganizationalUnit("Staff").Build());
            Assert.Throws<LdapStringBuilderException>(() => new LdapStringBuilder().WithDomain("corp.local").WithDomain("other.local"));
            Assert.Throws<ArgumentNullException>(() => new LdapStringBuilder().WithDomain(" "));
            Assert.Throws<ArgumentNullException>(() => new LdapStringBuilder().WithOrganizationalUnit(""));
            Assert.Throws<ArgumentNullException>(() => new LdapStringBuilder().WithCommonName(null));
        }
    }
}
