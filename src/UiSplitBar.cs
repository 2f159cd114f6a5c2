using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar split into equal segments, so each full segment is one uppercut paid for.
/// </summary>
public class UiSplitBar : MonoBehaviour {
	[SerializeField] Image[] imgSegments;

	/// <summary>
	/// 0 to 1; of n segments, segment i is filled by ratio*n - i, held between 0 and 1.
	/// </summary>
	public void SetVal(float ratio){
		int n = imgSegments.Length;
		for(int i=0; i<n; i++){
			float fill = ratio * n - i;
			imgSegments[i].fillAmount = fill < 0f ? 0f : (fill > 1f ? 1f : fill);
		}
	}
}
