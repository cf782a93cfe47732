/*
 * Wires MediatR to the request handlers and walks one directory through a full round. It builds a
 * container name, opens a context on it, adds or fetches a group and two users, and puts both
 * users in the group. It then searches, checks passwords and takes one user out again. Every
 * request shares the same context, so each step sees what the earlier ones saved.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Quatemex.ActiveDirectory;
using Quatemex.ActiveDirectory.Requests;

// AddMediatR scans the assembly that holds Ldap, so every handler for the requests below has to
// live there.
var mediator = new ServiceCollection()
    .AddMediatR(typeof(Ldap))
    .BuildServiceProvider()
    .GetRequiredService<IMediator>();

// Following the order shown in LdapStringBuilderTests, the unit comes first and the domain last,
// as OU=Staff,DC=corp,DC=local.
var container = new LdapStringBuilder().WithDomain("corp.local").WithOrganizationalUnit("Staff").Build();
Console.WriteLine($"Container: {container}");

using var context = new PrincipalContext(Ldap.DefaultContextType, "corp.local", container, Ldap.DefaultContextOptions);

var group = await mediator.Send(new AddOrGetGroupRequest(new GroupPrincipal(context, "Admins")));
// The lower-case name still finds the group saved just above, so the print shows Admins twice.
var again = await mediator.Send(new AddOrGetGroupRequest(new GroupPrincipal(context, "admins")));
Console.WriteLine($"Group: {group.SamAccountName}; second AddOrGet gives back: {again.SamAccountName}");

var alice = await mediator.Send(new AddOrGetUserRequest(new UserPrincipal(context, "alice", "Secret1!", true)));
var bob = await mediator.Send(new AddOrGetUserRequest(new UserPrincipal(context, "bob", "Secret2!", true)));
Console.WriteLine($"Users: {alice.SamAccountName}, {bob.SamAccountName}");

await mediator.Send(new AddUserToGroupRequest(group, alice));
await mediator.Send(new AddUserToGroupRequest(group, bob));

var groups = await mediator.Send(new GetGroupsRequest(new GroupPrincipal(context, "Admins")));
Console.WriteLine($"Groups named Admins: {string.Join(", ", groups.Select(g => $"{g.SamAccountName} ({string.Join(", ", g.Members.Select(m => m.SamAccountName))})"))}");

// A user with no name set acts as a filter for every user in the context.
var users = await mediator.Send(new GetUsersRequest(new UserPrincipal(context)));
Console.WriteLine($"All users: {string.Join(", ", users.Select(u => u.SamAccountName))}");

Console.WriteLine($"alice with the right password: {await mediator.Send(new IsUserAuthenticatedRequest("alice", "Secret1!", context))}");
Console.WriteLine($"alice with a wrong password: {await mediator.Send(new IsUserAuthenticatedRequest("alice", "wrong", context))}");

Console.WriteLine($"Remove bob from Admins: {await mediator.Send(new RemoveUserFromGroupRequest(group, bob))}");
// bob is no longer a member at this point, so this prints False.
Console.WriteLine($"Remove bob again: {await mediator.Send(new RemoveUserFromGroupRequest(group, bob))}");
