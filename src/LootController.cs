/*
 * Rolls item drops for each loot entry, spawning prefabs and adding their value to a running total
 * shown in txtAmount. Entries with HealthRecov also heal the player. Tutorial mode skips all
 * drops. SetDropInfo overwrites the chance and count range of each tier, and SpawnTimeBonus places
 * a time-bonus object under transParent with transTarget as its target.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class LootController : MonoBehaviour 
{
	[SerializeField] private Text txtAmount;
	[SerializeField] private Player player;
	[SerializeField] private int amount;
	[SerializeField] private Loot[] lootCont;
	[SerializeField] private GameObject prefabTimerBonus;
	[SerializeField] private Transform transParent;
	[SerializeField] private Transform transTarget;
	[SerializeField] private bool isTutorial;

	private int lootsNum;

	[Serializable]
	private struct Loot 
	{
		[SerializeField] private string name;
		public GameObject prefab;
		public float chance;
		public float amountMax;
		public float amountMin;
		public int value;
		public int HealthRecov;
	}

	void Awake()
	{
		lootsNum = lootCont.Length;
	}

	void Update () 
	{
		// Holding D spawns a time bonus every frame.
		if(Input.GetKey(KeyCode.D))
		{
			SpawnTimeBonus();
		}
	}

	public void Spawn()
	{
		if(isTutorial)
			return;

		for(int i = 0; i < lootsNum; i++)
		{
			float randChance = UnityEngine.Random.Range(0f, 1f);

			// An entry drops when the roll is at or below its chance, so chance 0.3 drops about
			// 30% of the time.
			if(randChance > lootCont[i].chance)
				continue;

			float randAmount = UnityEngine.Random.Range(lootCont[i].amountMin, lootCont[i].amountMax);
			
			// randAmount is a float, so the loop count rounds up: 2.3 spawns three items.
			for(int ii = 0; ii < randAmount; ii++)
			{
				Instantiate(lootCont[i].prefab);
				amount += lootCont[i].value;

				if(lootCont[i].HealthRecov > 0)
					player.RecoverHealth(lootCont[i].HealthRecov);

				audio.Play();
			}
		}
		
		txtAmount.text = amount.ToString();
	}

	public void SpawnTimeBonus()
	{
		if(isTutorial)
			return;
		
		GameObject temp = (GameObject) Instantiate(prefabTimerBonus);	
		temp.transform.SetParent(transParent, false);
		temp.GetComponent<TimeBonusDrop>().SetTarget(transTarget);
	}

	public int GetAmount()
	{
		return amount;
	}

	public void SetDropInfo(LootDropInfo inLootDropInfo)
	{
		// Index 0 is bronze, 1 silver, 2 gold and 3 health, so lootCont needs at least four
		// entries in that order.
		lootCont[0].chance = inLootDropInfo.bronzeDropRate;
		lootCont[0].amountMax = inLootDropInfo.bronzeDropMax;
		lootCont[0].amountMin = inLootDropInfo.bronzeDropMin;

		lootCont[1].chance = inLootDropInfo.silverDropRate;
		lootCont[1].amountMax = inLootDropInfo.silverDropMax;
		lootCont[1].amountMin = inLootDropInfo.silverDropMin;

		lootCont[2].chance = inLootDropInfo.goldDropRate;
		lootCont[2].amountMax = inLootDropInfo.goldDropMax;
		lootCont[2].amountMin = inLootDropInfo.goldDropMin;

		lootCont[3].chance = inLootDropInfo.healthDropRate;
		lootCont[3].amountMax = inLootDropInfo.healthDropMax;
		lootCont[3].amountMin = inLootDropInfo.healthDropMin;
	}
}
