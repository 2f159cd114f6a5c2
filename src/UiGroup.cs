/*
 * Shows or hides a UI group through its CanvasGroup. Hidden means fully transparent, not
 * interactable and letting raycasts pass through, while the object stays active.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class UiGroup : MonoBehaviour
{
    [SerializeField]
    CanvasGroup canvasGrp;


    public void Show()
    {
        canvasGrp.alpha = 1;
        canvasGrp.interactable = true;
        canvasGrp.blocksRaycasts = true;
    }

    public void Hide()
    {
        canvasGrp.alpha = 0;
        canvasGrp.interactable = false;
        canvasGrp.blocksRaycasts = false;
    }
}
