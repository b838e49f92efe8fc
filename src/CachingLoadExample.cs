/*
 * Loads a prefab from an AssetBundle. It waits until Unity's cache is ready, then takes the bundle
 * from the cache when the same version is stored there and downloads it otherwise. An empty
 * AssetName instantiates the bundle's main asset; otherwise the named asset is placed at objTrans
 * and instantiated under it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CachingLoadExample : MonoBehaviour
{
    public string BundleURL;
    public string AssetName;
    public int version;
    public Transform objTrans;
    
    private bool tDone = false;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(DownloadAndCache());
    }
    IEnumerator DownloadAndCache()
    { 
        while (!Caching.ready)
            yield return null;
        Debug.Log("out from Caching");

        using (WWW www = WWW.LoadFromCacheOrDownload(BundleURL, version))
        { 
            yield return www;
            Debug.Log("out from www");

            // A download error throws here, which ends the coroutine before any object is created.
            if (www.error != null)
                throw new System.Exception("WWW download had an error:" + www.error);
            AssetBundle bundle = www.assetBundle;

            Debug.Log(bundle.GetAllAssetNames()[0]);
            if (AssetName == string.Empty)
                Instantiate(bundle.mainAsset);
            else
            { 
                GameObject temp = (GameObject)bundle.LoadAsset(AssetName);
                temp.transform.position = objTrans.position;
                Instantiate(temp, objTrans, true);
            }

            // Unload the AssetBundles compressed contents to conserve memory
            bundle.Unload(false);

        } // memory is freed from the web stream (www.Dispose() gets called implicitly) 

    }
}
