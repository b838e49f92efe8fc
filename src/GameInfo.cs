/*
 * The ad server's answer that AdsLoader reads: the promoted game's image and package.
 */
[System.Serializable]
public class GameInfo
{
    public string image;
    public string pkg;
}
