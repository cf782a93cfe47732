/*
 * Sends each request through MediatR against a stubbed in-memory directory. It checks the
 * add-or-get, membership, search and password behaviour that callers rely on. Each test starts
 * with an empty context, and AddGroupAndUser seeds the group Admins and the user alice for the
 * tests that need both.
 */
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Quatemex.ActiveDirectory.Requests;
using Xunit;

namespace Quatemex.ActiveDirectory.Tests
{
    public class RequestTests
    {
        private readonly IMediator _mediator = new ServiceCollection().AddMediatR(typeof(Ldap))
            .BuildServiceProvider().GetRequiredService<IMediator>();

        /// <summary>
        /// xUnit builds a new RequestTests for every test, so this context and its directory start
        /// empty each time and no test sees another's principals.
        /// </summary>
        private readonly PrincipalContext _context = new PrincipalContext(Ldap.DefaultContextType, "corp.local",
            new LdapStringBuilder().WithDomain("corp.local").Build(), Ldap.DefaultContextOptions);

        [Fact]
        public void DefaultsNegotiateWithSigningAndSealingOnADomain()
        {
            Assert.Equal(ContextType.Domain, Ldap.DefaultContextType);
            Assert.Equal(ContextOptions.Negotiate | ContextOptions.Signing | ContextOptions.Sealing, Ldap.DefaultContextOptions);
        }

        [Fact]
        public async Task AddOrGetGroup_SavesOnceThenGivesBackTheSavedGroup()
        {
            var example = new GroupPrincipal(_context, "Admins");
            // When nothing matches, the very object passed in is expected back, not a copy.
            Assert.Same(example, await _mediator.Send(new AddOrGetGroupRequest(example)));

            // Names compare without regard to case, so admins finds Admins and no second group is
            // saved.
            var again = await _mediator.Send(new AddOrGetGroupRequest(new GroupPrincipal(_context, "admins")));

            Assert.Equal("Admins", again.SamAccountName);
            // A group with no name set works as a filter that matches every group.
            Assert.Single(await _mediator.Send(new GetGroupsRequest(new GroupPrincipal(_context))));
        }

        [Fact]
        public async Task AddOrGetUser_SavesOnceThenGivesBackTheSavedUser()
        {
            await _mediator.Send(new AddOrGetUserRequest(new UserPrincipal(_context, "alice", "Secret1!", true)));

            // The different password does not matter here: the stored alice comes back.
            var again = await _mediator.Send(new AddOrGetUserRequest(new UserPrincipal(_context, "ALICE", "other", true)));

            Assert.Equal("alice", again.SamAccountName);
            Assert.Single(await _mediator.Send(new GetUsersRequest(new UserPrincipal(_context))));
        }

        [Fact]
        public async Task AddUserToGroup_TwiceKeepsOneMember()
        {
            var (group, user) = await AddGroupAndUser();

            await _mediator.Send(new AddUserToGroupRequest(group, user));
            await _mediator.Send(new AddUserToGroupRequest(group, user));

            // The search returns a copy of the saved group, so this reads the members as stored
            // rather than the local object.
            var saved = (await _mediator.Send(new GetGroupsRequest(new GroupPrincipal(_context, "Admins")))).Single();
            Assert.Equal("alice", saved.Members.Single().SamAccountName);
        }

        [Fact]
        public async Task RemoveUserFromGroup_IsTrueOnlyForAMember()
        {
            var (group, user) = await AddGroupAndUser();
            await _mediator.Send(new AddUserToGroupRequest(group, user));

            Assert.True(await _mediator.Send(new RemoveUserFromGroupRequest(group, user)));
            // The second removal finds no member and has to report false rather than throw.
            Assert.False(await _mediator.Send(new RemoveUserFromGroupRequest(group, user)));

            var saved = (await _mediator.Send(new GetGroupsRequest(new GroupPrincipal(_context, "Admins")))).Single();
            Assert.Empty(saved.Members);
        }

        [Fact]
        public async Task GetGroups_FindsByExample()
        {
            await _mediator.Send(new AddOrGetGroupRequest(new GroupPrincipal(_context, "Admins")));
            await _mediator.Send(new AddOrGetGroupRequest(new GroupPrincipal(_context, "Staff")));

            var found = await _mediator.Send(new GetGroupsRequest(new GroupPrincipal(_context, "Staff")));

            Assert.Equal("Staff", found.Single().SamAccountName);
        }

        [Fact]
        public async Task GetUsers_FindsByExample()
        {
            await _mediator.Send(new AddOrGetUserRequest(new UserPrincipal(_context, "alice", "Secret1!", true)));
            await _mediator.Send(new AddOrGetUserRequest(new UserPrincipal(_context, "bob", "Secret2!", true)));

            // Setting only the name narrows the search to that user.
            var found = await _mediator.Send(new GetUsersRequest(new UserPrincipal(_context) { SamAccountName = "bob" }));

            Assert.Equal("bob", found.Single().SamAccountName);
        }

        [Fact]
        public async Task IsUserAuthenticated_OnlyWithTheRightPassword()
        {
            await AddGroupAndUser();

            Assert.True(await _mediator.Send(new IsUserAuthenticatedRequest("alice", "Secret1!", _context)));
            Assert.False(await _mediator.Send(new IsUserAuthenticatedRequest("alice", "wrong", _context)));
            // The stub's ValidateCredentials treats a null name and password as valid, so false
            // here has to come from the request's own handling.
            Assert.False(await _mediator.Send(new IsUserAuthenticatedRequest(null, null, _context)));
        }

        /// <summary>
        /// Both calls are add-or-get, so a test that already created Admins or alice gets the saved
        /// ones back.
        /// </summary>
        private async Task<(GroupPrincipal, UserPrincipal)> AddGroupAndUser()
        {
            return (await _mediator.Send(new AddOrGetGroupRequest(new GroupPrincipal(_context, "Admins"))),
                await _mediator.Send(new AddOrGetUserRequest(new UserPrincipal(_context, "alice", "Secret1!", true))));
        }
    }
}
