/*
 * Each time a Player-tagged collider enters the trigger, it toggles the particle object and the
 * flare layer together.
 */
using UnityEngine;

public class ParticleDecable : MonoBehaviour
{
    /// <summary>
    /// The counter is static, so one toggle state is shared by all instances; an entry at one
    /// trigger decides what the next entry at any other trigger does.
    /// </summary>
    static int counter = 0;
    public GameObject partical;
    public FlareLayer flayer;
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.tag);
        if(other.gameObject.tag.Equals("Player"))
        {
            if(counter == 0)
            {
                partical.SetActive(false);
                flayer.enabled = false;
                counter = 1;
            }else if(counter == 1)
            {
                partical.SetActive(true);
                flayer.enabled = true;
                counter = 0;
            }
        }
    }

    void Start()
    {
        
    }
}
