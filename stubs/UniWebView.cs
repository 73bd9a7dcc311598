// Stand-in for the UniWebView plug-in: Load fetches the page (through WWW_BASE when set) and
// follows its HTTP redirects; currentUrl is the last address reached. A non-HTTP address, such
// as the game's quizapp:// callback, is not fetched. Nothing is drawn.
using System;
using System.Net.Http;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
    public string currentUrl;

    public void Load(string url)
    {
        currentUrl = url;
        while (currentUrl.StartsWith("http"))
        {
            HttpResponseMessage response = client.GetAsync(WWW.Address(currentUrl)).GetAwaiter().GetResult();
            if (response.Headers.Location == null) return;
            currentUrl = new Uri(new Uri(currentUrl), response.Headers.Location).ToString();
        }
    }

    public void Show() { }

    public void Hide() { }
}
