/*
 * Request the root page with module settings JSON escaped into the m query parameter, then compare
 * the record ids linked from the returned HTML, in page order, with the expected lists.
 */
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

public class ModuleTests(WebApplicationFactory<Program> factory) : IClassFixture<WebApplicationFactory<Program>>
{
    private async Task<string[]> LinkedRecords(string moduleSettings)
    {
        string page = await factory.CreateClient().GetStringAsync("/?m=" + Uri.EscapeDataString(moduleSettings));
        // Group 1 holds only the word characters after /filenet-record/, so an id with other
        // characters is not captured.
        return Regex.Matches(page, "href=\"/filenet-record/(\\w+)\"").Select(match => match.Groups[1].Value).ToArray();
    }

    [Fact]
    public async Task LinksOldestSixDocumentsOfTheCollections() =>
        Assert.Equal(["1", "2", "4", "5", "6", "7"], await LinkedRecords("{\"ModuleConfig\":{\"CollectionCodes\":\" Maps;photos,,\"}}"));

    [Fact]
    public async Task FiltersOnlyOnCollectionsThatAreSet()
    {
        Assert.Equal(["1", "2", "3", "4", "5", "6"], await LinkedRecords("{}"));
        Assert.Empty(await LinkedRecords("{\"ModuleConfig\":{\"CollectionCodes\":\"none\"}}"));
    }
}
