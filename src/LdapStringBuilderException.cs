/*
 * Exception the LDAP string builder throws when it is misused, such as a second domain or Build
 * before WithDomain.
 */
using System;

namespace Quatemex.ActiveDirectory
{
    public class LdapStringBuilderException : Exception
    {
        public LdapStringBuilderException() { }

        public LdapStringBuilderException(string message) : base(message) { }

        public LdapStringBuilderException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}
