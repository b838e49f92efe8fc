/*
 * Slides this object at constant speed toward z = -160 over 15 seconds, then restarts and repeats
 * forever.
 */
using UnityEngine;

public class GaradgeMover : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("z", -160, "time", 15, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
	}
	
	// Update is called once per frame
	void Update ()
    {
       
    }
}
