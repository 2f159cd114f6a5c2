/*
 * Routes each punch to one hand, picking the unblocked hand or alternating hands when neither
 * blocks.
 */
using UnityEngine;

public class PlayerHandContr : MonoBehaviour {

	[SerializeField]
	PlayerHand plyrHndR,plyrHndL;
	[SerializeField]
	Player plyr;

	int i=0;

	#region punch stuff
	public void Punch(Vector3 pos,bool isCrit)
	{
		if (plyr.GetIsBlockingL ()) {
			plyrHndR.Go (pos,isCrit);
		} else if (plyr.GetIsBlockingR ()) {
			plyrHndL.Go (pos,isCrit);
		} else {
			// Starting at 0, the first alternating punch goes right.
			i = (i + 1) % 2;
			if (i == 0) {
				plyrHndL.Go (pos,isCrit);
			}
			if (i == 1) {
				plyrHndR.Go (pos,isCrit);
			}
		}
	}
	#endregion

}
