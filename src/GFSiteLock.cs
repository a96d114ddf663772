/*
 * Restricts where the component keeps running by checking the page URL it was loaded from against
 * two host lists. Start calls CheckSiteLock, which tries the local list (only when allowLocalHost
 * is set) and then the network list. FromArrayOfHost pulls the host out with a regex, and
 * IsAllowedHost matches it by suffix, segment by segment. On failure the component logs, builds a
 * red overlay with a button and passes redirectUrl to the external Redirect function. All literal
 * text comes from StringTable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using SiteLockStrings;

public class GFSiteLock : MonoBehaviour
{
    public string redirectUrl = StringTable.RedirectUrl();
    public bool allowLocalHost;
    public string[] networkHosts;
    public string[] localHosts;

    /// <summary>
    /// Bound through DllImport("__Internal"), so its implementation is not managed code and is
    /// resolved when first called.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void Redirect(string url);

    /// <summary>
    /// Sets defaults at construction; Unity may replace them afterwards with serialized inspector
    /// values.
    /// </summary>
    public GFSiteLock() {
        allowLocalHost = true;
        localHosts = new string[] { StringTable.LocalHostName() };
        networkHosts = new string[] { StringTable.NetworkHostPrimary(), StringTable.NetworkHostSecondary(), StringTable.NetworkHostTertiary(), StringTable.NetworkHostQuaternary() };
        Debug.Log(StringTable.LockInitializedMessage());
    }
    private void Start()
    {
        CheckSiteLock();
    }
    public bool CheckSiteLock()
    {
        if (!IsOnValidHost())
        {
            Debug.Log(StringTable.SiteLockBlockedMessage());
            ShowWarningOverlay();
            // Redirect gets the serialized field, while the overlay button opens the table value,
            // so editing redirectUrl changes only this target.
            Redirect(redirectUrl);
            return false;
        }
        return true;
    }

    public bool IsOnValidHost()
    {
        return CheckForLocalHosts() || CheckForNetworkHosts();
    }

    private bool FromArrayOfHost(string[] arrayOfHosts)
    {
        string url = Application.absoluteURL;
        string pattern = StringTable.HostPattern();
        Regex regex = new Regex(pattern);
        Match match = regex.Match(url);
        // With no regex match no host can be extracted, and both lists reject the URL.
        if (!match.Success)
        {
            return false;
        }
        string host = match.Groups[StringTable.HostGroupName()].Value;
        string[] hostSegments = host.Split(new char[]{ StringTable.HostSeparator()[0] });

        foreach (var arrayHost in arrayOfHosts)
        {
            if (IsAllowedHost(arrayHost, hostSegments))
            {
                return true;
            }
        }
        return false;
    }

    private bool IsAllowedHost(string allowedHost, string[] hostSegments)
    {
        string[] allowedPattern = allowedHost.Split(new char[]{ StringTable.HostSeparator()[0] });
        // Matching is by suffix. With allowed segments [p, q] and host segments [x, p, q], p is
        // compared with index 3-2+0=1 and q with index 2. Any longer host ending in the allowed
        // segments passes, and a host with fewer segments fails here. Each comparison is exact and
        // case-sensitive.
        if (hostSegments.Length < allowedPattern.Length)
        {
            return false;
        }
        for (int i = 0; i < allowedPattern.Length; i++)
        {
            string allowed = allowedPattern[i];
            string actual = hostSegments[hostSegments.Length - allowedPattern.Length + i];
            if (!allowed.Equals(actual))
            {
                return false;
            }
        }
        return true;
    }

    private bool CheckForLocalHosts()
    {
        return allowLocalHost && FromArrayOfHost(localHosts);
    }

    private bool CheckForNetworkHosts()
    {
        return FromArrayOfHost(networkHosts);
    }
    private void ShowWarningOverlay()
    {

        GameObject canvasObj = new GameObject(StringTable.OverlayObjectName());
        // Kept across scene loads so that a scene change does not remove the warning.
        DontDestroyOnLoad(canvasObj);

        Canvas canvas = canvasObj.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        // Draws above overlay canvases that have a lower sort order.
        canvas.sortingOrder = 1000;
        canvasObj.AddComponent<CanvasScaler>();
        canvasObj.AddComponent<GraphicRaycaster>();
        GameObject panel = new GameObject(StringTable.PanelObjectName());
        panel.transform.SetParent(canvasObj.transform, false);
        Image panelImage = panel.AddComponent<Image>();
        panelImage.color = Color.red;
        // The panel is 300x150 and centred, spanning y -75 to 75. The button at y -35 with height
        // 40 covers -55 to -15, and the text at y 30 with height 70 covers -5 to 65, so both fit
        // inside without overlapping.
        panel.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 150);
        DefaultControls.Resources uiResources = new DefaultControls.Resources();

        GameObject button = DefaultControls.CreateButton(uiResources);
        button.transform.SetParent(panel.transform, false);
        button.GetComponent<Button>().onClick.AddListener(() => Application.OpenURL(StringTable.RedirectUrl()));
        button.GetComponentInChildren<Text>().text = StringTable.ButtonLabel();
        RectTransform buttonRect = button.GetComponent<RectTransform>();
        buttonRect.anchoredPosition = new Vector2(0, -35);
        buttonRect.sizeDelta = new Vector2(200, 40);
        GameObject textObj = DefaultControls.CreateText(uiResources);
        textObj.transform.SetParent(panel.transform, false);
        RectTransform textRect = textObj.GetComponent<RectTransform>();
        textRect.anchoredPosition = new Vector2(0, 30);
        textRect.sizeDelta = new Vector2(300, 70);

        // Configure Text
        Text textComponent = textObj.GetComponent<Text>();
        textComponent.color = Color.white;
        textComponent.text = StringTable.MessageText();
        textComponent.alignment = TextAnchor.MiddleCenter;
        textComponent.fontSize = 18;
    }
}
