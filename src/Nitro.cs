/*
 * Nitro pickup trigger. When an AI car's child collider, a player collider, or a player's child
 * mesh collider enters, that car refills nitro from this position and the pickup is destroyed.
 */
using UnityEngine;

public class Nitro : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnTriggerEnter(Collider other) {
		if (other.transform.parent && other.transform.parent.GetComponent<AIControll>()) {
			other.transform.parent.GetComponent<AIControll>().RefilNitro(transform.position);
			Destroy(gameObject);
		}
		
		if (other.GetComponent<playerSetupControlls>()) {
			other.GetComponent<playerSetupControlls>().RefilNitro(transform.position);
			Destroy(gameObject);
		}
		
		
		// A mesh collider on a child of the player reaches the player's controls through its
		// parent.
		if(other.GetType() == typeof(MeshCollider))
		{
			if (other.transform.parent && other.transform.parent.GetComponent<playerSetupControlls>()) 
			{
				other.transform.parent.GetComponent<playerSetupControlls>().RefilNitro(transform.position);
				Destroy(gameObject);
			}
		}
	}
}
