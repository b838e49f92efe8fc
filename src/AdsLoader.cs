/*
 * Shows a banner that promotes another game. The RawImage is hidden at start while a coroutine
 * fetches ad data with a Basic authorization header and then downloads its image. The banner is
 * revealed only when the promoted package differs from this app's identifier. Clicking it opens
 * that package's Play Store page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class AdsLoader : MonoBehaviour
{

    string gamePkg;
    string pkg="com.example.zombiesurvival.freeactiongames";

    // Use this for initialization
    void Start()
    {
        gamePkg = Application.identifier;
        GetComponent<RawImage>().enabled = false;
        StartCoroutine(LoadGameAd());
    }


    private string authenticate(string username, string password)
    {
        string auth = username + ":" + password;
        // The header value is the Base64 of "username:password" in ISO-8859-1 with "Basic " in
        // front, as HTTP Basic authentication expects.
        auth = System.Convert.ToBase64String(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(auth));
        auth = "Basic " + auth;
        return auth;
    }

    private IEnumerator LoadGameAd()
    {
        string authorization = authenticate("ad_user", "YOUR_PASSWORD");

        string url = "https://ads.example/api/GameAds/getGameAds.php";
        UnityWebRequest www = UnityWebRequest.Get(url);
        www.SetRequestHeader("AUTHORIZATION", authorization);
        yield return www.Send();
        string result = www.downloadHandler.text;
        // JsonUtility cannot read a top-level array, so the brackets are stripped to leave a
        // single object.
        result = result.Replace("[", string.Empty);
        result = result.Replace("]", string.Empty);
        GameInfo gameInfo = JsonUtility.FromJson<GameInfo>(result);
        
        WWW imageRequest = new WWW(gameInfo.image);
        pkg = gameInfo.pkg;
        yield return imageRequest;
        RawImage image = GetComponent<RawImage>();
        image.texture = imageRequest.texture;
        if (!pkg.Equals(gamePkg))
        {
            image.enabled = true;
        }
    }

    public void onImageClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + System.Uri.EscapeDataString(pkg));
    }
}
