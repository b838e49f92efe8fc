/*
 * Keeps one car's settings in public fields that Unity serializes, so they can be edited per
 * component and read by other code.
 */
using UnityEngine;

public class CarUpgradeData : MonoBehaviour
{
    public int carIndex;
    public Material BodyMaterial;
    public float[] AcclerationUpgrades;
    public float[] TopSpeedUpgrades;
    public float[] HandlingUpgrades;
    public float[] NitroUpgrades;
    /// <summary>
    /// A value saved on the component in a scene or prefab overrides this 2000 default.
    /// </summary>
    public int price = 2000;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
