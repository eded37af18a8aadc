/*
 * Tests PortalLauncherService against a TestHost whose Requests records each call as its path, a
 * space and the JSON body. They check the camelCase field names and the exact fields each call
 * posts, the parsing of the character list, and that a refusal still yields the portal's message.
 * They also check that an unreachable portal throws.
 */
using System.Net.Http;
using LauncherCore;

public class PortalTests
{
    [Fact]
    public async Task LoginSendsTheAccountAndReadsTheCharacters()
    {
        using var host = new TestHost((_, _) => TestHost.Json("""
            {"ok":true,"message":"Welcome.","characters":[{"index":3,"name":"Aldric","class":"Wizard","level":22}]}
            """));

        // PortalUrl has its trailing slash trimmed here; PostAsync adds it back, so the request
        // still reaches "/launcher/login".
        PortalLoginResult login = await new PortalLauncherService(new LauncherSettings { PortalUrl = host.Url.TrimEnd('/') }).LoginAsync("tester", "secret");

        Assert.True(login.Ok);
        Assert.Equal("Welcome.", login.Message);
        Assert.Equal(new LauncherCharacter(3, "Aldric", "Wizard", 22), Assert.Single(login.Characters));
        // Web serializer defaults turn the anonymous object into camelCase JSON with fields in
        // declaration order.
        Assert.Equal("""/launcher/login {"accountId":"tester","password":"secret"}""", Assert.Single(host.Requests));
    }

    [Fact]
    public async Task ARefusedLoginReturnsThePortalsMessage()
    {
        // A 401 status does not throw, because PostAsync reads the JSON body without checking the
        // status code.
        using var host = new TestHost((_, _) => (401, "{\"ok\":false,\"message\":\"Wrong password.\"}"u8.ToArray()));

        PortalLoginResult login = await new PortalLauncherService(new LauncherSettings { PortalUrl = host.Url }).LoginAsync("tester", "nope");

        Assert.False(login.Ok);
        Assert.Equal("Wrong password.", login.Message);
        // The answer has no characters field, so Characters keeps its empty-list default.
        Assert.Empty(login.Characters);
    }

    [Fact]
    public async Task CreateAndDeletePostTheCharacter()
    {
        using var host = new TestHost((request, _) => TestHost.Json($"{{\"ok\":true,\"message\":\"done {request.Url!.AbsolutePath}\"}}"));
        var portal = new PortalLauncherService(new LauncherSettings { PortalUrl = host.Url });

        PortalResult created = await portal.CreateCharacterAsync("tester", "secret", "Brea", 2, 1);
        PortalResult deleted = await portal.DeleteCharacterAsync("tester", "secret", new LauncherCharacter(4, "Brea", "Taoist", 1));

        Assert.Equal((true, "done /launcher/characters/create"), (created.Ok, created.Message));
        Assert.Equal((true, "done /launcher/characters/delete"), (deleted.Ok, deleted.Message));
        Assert.Equal(
        [
            """/launcher/characters/create {"accountId":"tester","password":"secret","name":"Brea","class":2,"gender":1}""",
            """/launcher/characters/delete {"accountId":"tester","password":"secret","index":4,"name":"Brea"}""",
        ], host.Requests);
    }

    [Fact]
    public async Task APortalThatCannotBeReachedThrows()
    {
        var portal = new PortalLauncherService(new LauncherSettings { PortalUrl = $"http://127.0.0.1:{TestHost.FreePort()}/" });

        // A refused connection surfaces as HttpRequestException rather than a PortalResult.
        await Assert.ThrowsAsync<HttpRequestException>(() => portal.LoginAsync("tester", "secret"));
    }
}
