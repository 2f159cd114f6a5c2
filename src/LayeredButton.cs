/*
 * Forwards clicks to the shop's Action and moves a chosen layer's RectTransform to the last
 * sibling slot, so it draws above the other children of its parent.
 */
using UnityEngine;
using System;

public class LayeredButton : MonoBehaviour
{
    [Serializable]
    class LayerInfo
    {
        [SerializeField]
        string name;

        public RectTransform rectTrans;
    }


    [SerializeField]
    Shop shop;

    [SerializeField]
    LayerInfo[] layerInfoCont;


    public void Clicked()
    {
        shop.Action();
    }


    public void ChangeLayer(int layer)
    {
        if (layer >= layerInfoCont.Length)
        {
            return;
        }

        layerInfoCont[layer].rectTrans.SetAsLastSibling();
    }

}
