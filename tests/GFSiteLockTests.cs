using UnityEngine;
using Xunit;

// The stand-in's state is static (the page's address, standard output), so every test stays in
// this one class and none runs beside another.
public class GFSiteLockTests
{
    private static GFSiteLock NewSiteLock()
    {
        return new GameObject("SiteLock").AddComponent<GFSiteLock>();
    }

    [Fact]
    public void GameOnSubdomainOfNetworkHostRuns()
    {
        GFSiteLock siteLock = NewSiteLock();
        Application.absoluteURL = "https://games." + siteLock.networkHosts[0] + ":8443/play/index.html";
        Assert.True(siteLock.CheckSiteLock());
    }

    [Fact]
    public void LocalHostPassesOnlyWhileAllowed()
    {
        GFSiteLock siteLock = NewSiteLock();
        Application.absoluteURL = "http://" + siteLock.localHosts[0] + ":8080/";
        Assert.True(siteLock.CheckSiteLock());
        siteLock.allowLocalHost = false;
        Assert.False(siteLock.IsOnValidHost());
    }

    [Fact]
    public void HostRulesRefuseLookalikes()
    {
        GFSiteLock siteLock = NewSiteLock();
        string host = siteLock.networkHosts[0];
        string[] pages =
        {
            "https://" + host + ".other.example/",
            "https://" + host.Substring(host.LastIndexOf('.') + 1) + "/",
            "https://" + host,
        };
        foreach (string page in pages)
        {
            Application.absoluteURL = page;
            Assert.False(siteLock.IsOnValidHost());
        }
    }
}
