/*
 * Turns a base GameObject on and off and hides it at Start; when no base is set, both calls do
 * nothing.
 */
using UnityEngine;

public class UiPanel : MonoBehaviour
{
    [SerializeField]
    GameObject goBase;

	void Start ()
    {
        Hide();
    }

    public void Show()
    {
        if (goBase)
            goBase.SetActive(true);
    }

    public void Hide()
    {
        if(goBase)
            goBase.SetActive(false);
    }

    
}
