/*
 * The race's on-screen controls: the player's car controller, the nitro bar and the NOS button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIButtons : MonoBehaviour
{
    [HideInInspector]
    public RCC_CarControllerV3 CarController;
    public Image nitroFill;
    public UIButtonInput NOSButton;
}

/// <summary>
/// An on-screen button held by the pointer: input is 1 while it is held down and 0 otherwise.
/// </summary>
public class UIButtonInput : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [HideInInspector]
    public float input;

    public void OnPointerDown(PointerEventData eventData)
    {
        input = 1f;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        input = 0f;
    }
}
