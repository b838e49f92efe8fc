/*
 * Deactivates its GameObject disableTime seconds after every enable, and the countdown starts
 * again each time.
 */
using UnityEngine;

public class autoDisabler : MonoBehaviour {
    public float disableTime=2f;


    private void OnEnable()
    {
        Invoke("autoDisable", disableTime);
    }

    // Update is called once per frame
    void Update () {

    }

    public void autoDisable()
    {
        gameObject.SetActive(false);
    }
}
