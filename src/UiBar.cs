/*
 * Sets an image's fill and writes the same label to every text, either as a percentage or as a
 * current/max count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiBar : MonoBehaviour
{
    [SerializeField]
    Text[] textVal;

    [SerializeField]
    Image fill;

    /// <summary>
    /// 0 to 1
    /// </summary>
    public void SetVal(float f)
    {
        foreach (var t in textVal)
        {
            // With the "f0" format, 0.456 shows as 46%.
            t.text = (f * 100).ToString("f0");
            t.text += "%";
        }

        fill.fillAmount = f;
    }

    public void SetCurrMax(int curr, int max)
    {
        foreach (var t in textVal)
        {
            t.text = curr.ToString();
            t.text += "/";
            t.text += max.ToString();
        }

        // This is float division, so 3 of 4 gives 0.75 where integer division would give 0.
        fill.fillAmount = (float)curr/(float)max;
    }
}
