/*
 * Scrolls the renderer's main texture sideways by time multiplied by scrollSpeed, so 0.5 shifts it
 * half a texture width per second.
 */
using UnityEngine;

public class TextureScroll : MonoBehaviour {
	public Renderer rend;
	public float scrollSpeed = 0.5f;

	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
	}

	// Update is called once per frame
	void Update () {
		float offset = Time.time * scrollSpeed;
		rend.material.SetTextureOffset("_MainTex", new Vector2(offset,0));
	}
}
