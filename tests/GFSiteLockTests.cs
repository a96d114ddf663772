using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SiteLockStrings;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's state is static (the page's address, standard output), so every test stays in
// this one class and none runs beside another.
public class GFSiteLockTests
{
    private static GFSiteLock NewSiteLock()
    {
        return new GameObject("SiteLock").AddComponent<GFSiteLock>();
    }

    private static string Output(Action action)
    {
        // The old writer is kept so the finally can put it back even if the action throws; without
        // that, later tests would write into a dropped StringWriter.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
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
        // The same local address must fail once allowLocalHost is turned off.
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

    [Fact]
    public void UnknownHostIsBlockedBehindOverlay()
    {
        Application.absoluteURL = "https://unknown.example/game/";
        GFSiteLock siteLock = NewSiteLock();
        bool passed = true;
        string log = Output(() => passed = siteLock.CheckSiteLock());

        Assert.False(passed);
        Assert.Contains(StringTable.SiteLockBlockedMessage(), log);
        Canvas canvas = Object.FindObjectsOfType<Canvas>().Last();
        Assert.Equal(RenderMode.ScreenSpaceOverlay, canvas.renderMode);
        Assert.Equal(1000, canvas.sortingOrder);
        // The button has its own Image, but the search looks at an object before its children, so
        // the first Image found is the panel that sits above the button.
        Image panel = canvas.gameObject.GetComponentInChildren<Image>();
        Assert.Equal(StringTable.PanelObjectName(), panel.gameObject.name);
        Assert.Equal(Color.red, panel.color);
        Button button = panel.gameObject.GetComponentInChildren<Button>();
        Assert.Same(panel.gameObject.transform, button.gameObject.transform.parent);
        Assert.Equal(StringTable.ButtonLabel(), button.gameObject.GetComponentInChildren<Text>().text);
        // Taking the last Text depends on the message being made after the button's label.
        Text message = Object.FindObjectsOfType<Text>().Last();
        Assert.Same(panel.gameObject.transform, message.gameObject.transform.parent);
        Assert.Equal(StringTable.MessageText(), message.text);
    }

    [Fact]
    public void OverlayButtonOpensRedirectAddress()
    {
        Application.absoluteURL = "https://unknown.example/";
        NewSiteLock().CheckSiteLock();
        Button button = Object.FindObjectsOfType<Button>().Last();
        // Trim removes the newline that WriteLine adds after the address.
        Assert.Equal("OpenURL " + StringTable.RedirectUrl(), Output(button.onClick.Invoke).Trim());
    }

    [Fact]
    public void ExampleOnUnknownAddressIsBlockedAndClickOpensHomeSite()
    {
        string example = Path.Combine(AppContext.BaseDirectory, "Example.dll");
        string[] arguments = { "exec", example, "https://unknown.example/", "click" };
        Process player = Process.Start(new ProcessStartInfo("dotnet", arguments) { RedirectStandardOutput = true });
        // All the output is read before WaitForExit, so the child never blocks on a full pipe.
        string printed = player.StandardOutput.ReadToEnd();
        player.WaitForExit();

        // The lines must come in this order: what the lock printed while being added, then each
        // Text in the order it was made, then the click.
        string[] expected =
        {
            StringTable.LockInitializedMessage(),
            StringTable.SiteLockBlockedMessage(),
            "Redirect " + NewSiteLock().redirectUrl,
            StringTable.ButtonLabel(),
            StringTable.MessageText(),
            "OpenURL " + StringTable.RedirectUrl(),
        };
        Assert.Equal(0, player.ExitCode);
        // Each line was written with WriteLine, so there is a final newline as well.
        Assert.Equal(string.Join(Environment.NewLine, expected) + Environment.NewLine, printed);
    }
}
