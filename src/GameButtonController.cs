/*
 * Spawns attack buttons on a four-by-four grid (indices 0 to 15, four per row) split into four
 * two-by-two quadrants, and shows one block button per quadrant. Begin starts an Invoke loop that
 * reschedules itself. On each tick, ShuffleDisabled picks the quadrants that are off,
 * SpawnAttackButtons chooses free cells outside them, and Flow activates those cells. The block
 * button's quadrant (flagActive) is fed into the next disabled set. In super mode no quadrant is
 * disabled and one button comes every 0.125 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameButtonController : MonoBehaviour
{
	public GameButtonAttack[] gbaCont;
	public GameButtonBlock[] gbbCont;
	public Enemy enemy;
	[SerializeField] private Player player;

	/// <summary>
	/// Bit mask of the quadrants where attack buttons may not spawn, built from the four quadrant
	/// flags below.
	/// </summary>
	private int flagDisabled;
	/// <summary>
	/// Quadrant bit of the last block button shown; ShuffleDisabled ORs it in so attack buttons
	/// keep out of that quadrant.
	/// </summary>
	private int flagActive;
	private List<int> listFinal = new List<int>();
	private List<int> listPool = new List<int>();
	/// <summary>
	/// Grid indices that have been activated and not yet handed to RemoveFromActiveList.
	/// </summary>
	private List<int> listActive = new List<int>();
	private float interval = 3f;
	/// <summary>
	/// One bit per quadrant, so several quadrants fit in one int mask.
	/// </summary>
	private int flagTopLft = 1;
	private int flagTopRgt = 2;
	private int flagBtmLft = 4;
	private int flagBtmRgt = 8;

	// Use this for initialization
	void Start ()
	{
		for(int i = 0; i < gbaCont.Length; i++)
		{
			gbaCont[i].Deactivate();
		}

		ShuffleDisabled();
	}

	private void ShuffleDisabled()
	{
		if(player.IsNotSuper())
		{
			// Outside super mode, one random quadrant is always disabled: rand 2 gives 4, the
			// bottom-left bit. A held block also disables that whole side.
			int rand = Random.Range(0, 4);
			flagDisabled = 1 << (rand);
			flagDisabled |= flagActive;

			// if left block button is being spammed
			if(player.GetIsBlockingL())
				flagDisabled |= flagTopLft | flagBtmLft;

			// if right block button is being spammed
			if(player.GetIsBlockingR())
				flagDisabled |= flagTopRgt | flagBtmRgt;
		}
		else
			flagDisabled = 0;
	}

	public void Begin()
	{
		if(player.IsNotSuper())
			Invoke("DoAttackSpawn", interval);
		else
			Invoke("DoAttackSpawn", 0.125f);
	}
	
	public void Stop()
	{
		CancelInvoke("DoAttackSpawn");
	}

	private void DoAttackSpawn()
	{
		ShuffleDisabled();
		
		SpawnAttackButtons();
		if(player.IsNotSuper())
			Invoke("DoAttackSpawn", interval);
		else
			Invoke("DoAttackSpawn", 0.125f);
	}

	private void RemoveFromList(ref List<int> listPoolRef, int[] toRemove)
	{
		for(int i = 0; i < toRemove.Length; i++)
		{
			listPoolRef.Remove(toRemove[i]);
		}
	}

	private Vector2 GetDefPos(int i)
	{
		Vector2 pos = Vector2.zero;
		pos.x = -1.666f + (i % 3) * 1.666f;
		pos.y = -1.666f + (i / 3) * 1.666f;
		return pos;
	}

	private void SpawnAttackButtons()
	{
		int amount = enemy.GetWeakSpotsCount();
		amount += player.GetIsRedCountBonus();

		// Super mode spawns a single button per tick; otherwise the count is weak spots plus the
		// combo bonus, e.g. 2 + 1 = 3.
		int limit = player.IsNotSuper()? amount : 1;

		if(listActive.Count > 15)
			return;

		listFinal.Clear();
		listPool.Clear();

		for(int i = 0; i < 16; i++)
		{
			// if disabled, continue
			if((flagDisabled & flagBtmLft) != 0 && (i == 0 || i == 1 || i == 4 || i == 5))
				continue;
			if((flagDisabled & flagBtmRgt) != 0 && (i == 2 || i == 3 || i == 6 || i == 7))
				continue;
			if((flagDisabled & flagTopLft) != 0 && (i == 8 || i == 9 || i == 12 || i == 13))
				continue;
			if((flagDisabled & flagTopRgt) != 0 && (i == 10 || i == 11 || i == 14 || i == 15))
				continue;

			// add to the list of possible spawns
			listPool.Add(i);
		}

		// Occupied cells are taken out of the pool, so a cell is never activated twice.
		for(int i = 0; i < listActive.Count; i++)
		{
			listPool.Remove(listActive[i]);
		}

		// get random places for this spawn
		for(int i = 0; i < limit; i++)
		{
			if(listPool.Count <= 0)
				break;

			// Removing each pick from the pool gives distinct cells; fewer than limit are chosen
			// if the pool runs out.
			int rand = Random.Range(0, listPool.Count);

			listFinal.Add(listPool[rand]);
			listPool.RemoveAt(rand);
		}

		StartCoroutine(Flow());
	}

	private IEnumerator Flow()
	{
		// One delay is drawn per run and used between every activation in that run.
		float rand = Random.Range(0.00f, 0.5f);

		for(int i = 0; i < listFinal.Count; i++)
		{
			float gbaLifeTime = enemy.GetWeakSpotsOpening();
			gbaCont[listFinal[i]].Activate(gbaLifeTime, player.GetDamage(), player.GetCritChance());
			listActive.Add(listFinal[i]);

			yield return new WaitForSeconds(rand);
		}
	}

	public void SpawnBlockButtons(float spd)
	{
		List<int> listDir = new List<int>();

		if((flagDisabled & flagBtmLft) != 0)
			listDir.Add(0);
		
		if((flagDisabled & flagBtmRgt) != 0)
			listDir.Add(1);
		
		if((flagDisabled & flagTopLft) != 0)
			listDir.Add(2);
		
		if((flagDisabled & flagTopRgt) != 0)
			listDir.Add(3);

		// Needs at least one bit set in flagDisabled, which ShuffleDisabled always sets outside
		// super mode; the listDir values 0 to 3 match the gbbCont index used below.
		int rand = Random.Range(0, listDir.Count);
		int val = listDir[rand];
		
		flagActive = 0;

		if(val == 0)
			flagActive |= flagBtmLft;
		
		if(val == 1)
			flagActive |= flagBtmRgt;
		
		if(val == 2)
			flagActive |= flagTopLft;
		
		if(val == 3)
			flagActive |= flagTopRgt;

		gbbCont[val].Appear(spd);
	}

	public void StopAllBlockButtons()
	{
		foreach(GameButtonBlock gbb in gbbCont)
			gbb.Hide();
	}

	public void StopAllAttackButtons()
	{
		StopAllCoroutines();
		
		foreach(GameButtonAttack gba in gbaCont)
			gba.Deactivate();
	}

    public void StopAllAttackButtonsL()
    {
        for (int i = 0; i < gbaCont.Length; i++)
        {
            // i % 4 is the column, so columns 0 and 1 form the left half.
            if (i % 4 < 2)
                gbaCont[i].Deactivate();
        }
    }

    public void StopAllAttackButtonsR()
    {
        for (int i = 0; i < gbaCont.Length; i++)
        {
            if (i % 4 > 1)
                gbaCont[i].Deactivate();
        }
    }

	public void RemoveFromActiveList(int id)
	{
		listActive.Remove(id);
	}
}
