/*
 * Fluent contract: chained With calls collect distinguished-name parts, then Build joins them into
 * one string.
 */
namespace Quatemex.ActiveDirectory
{
    public interface ILdapStringBuilder
    {
        string Build();
        ILdapStringBuilder WithDomain(string domain);
        ILdapStringBuilder WithCommonName(string cn);
        ILdapStringBuilder WithOrganizationalUnit(string ou);
    }
}
