// Plays the WebGL player's part around GFSiteLock, and no more: the page's address is the first
// argument, a scene object holds the lock, and what the screen shows (each Text) is printed.
// With a second argument "click" the overlay's button is pressed, as a player would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Application.absoluteURL = args[0];
new GameObject("SiteLock").AddComponent<GFSiteLock>();
foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
{
    Console.WriteLine(text.text);
}
if (args.Length > 1 && args[1] == "click")
{
    UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault()?.onClick.Invoke();
}
