/*
 * Holds the player's combat state: stats built from bought shop items, health, combo, and an EX
 * meter that powers uppercuts and super mode. A block absorbs exactly one hit. BuildEx fills the
 * meter, and reaching its maximum switches GameButtonController to its fast spawn loop until
 * Update drains the meter to zero. Combo length sets the extra attack-button count and double
 * damage. LootDropInfo carries per-tier drop rates and count ranges for
 * LootController.SetDropInfo.
 */
using SimpleJSON;
using UnityEngine;

public struct LootDropInfo
{
	public float 	goldDropRate;
	public int		goldDropMax;
	public int 		goldDropMin;
	public float 	silverDropRate;
	public int		silverDropMax;
	public int 		silverDropMin;
	public float 	bronzeDropRate;
	public int		bronzeDropMax;
	public int 		bronzeDropMin;
	public float 	healthDropRate;
	public int		healthDropMax;
	public int 		healthDropMin;
}

public class Player : MonoBehaviour
{
	public UnityEngine.UI.Image imgHealth;
	[SerializeField] private int healthMax = 100;
	[SerializeField] private int attackDamage = 1;
	[SerializeField] private int criticalVal;
	private float critChance;
	[SerializeField] private TextAsset jsonShop;
	[SerializeField] private int healthCurr;
	[SerializeField] private int exFill = 1;
	private int exMeterUsage = 25;
	private int exMeterMax = 100;
	[SerializeField] private float superDepleteRate;
	private float exMeter;
	private bool isFirstUpper;
	private int combo;
	private Vector3 mousePosPrev = Vector3.zero;

	[SerializeField] private PlayerHurt playerHurt;
	[SerializeField] private ComboText comboText;
	[SerializeField] private PlayerBlock plyBlockL;
	[SerializeField] private PlayerBlock plyBlockR;
	[SerializeField] private UnityEngine.UI.Text txtPlayerHpMax;
	[SerializeField] private UnityEngine.UI.Text txtPlayerHpCurr;
	[SerializeField] private Shaker shakerCamera;
	[SerializeField] private GameObject blockSparkPrefab;
	[SerializeField] private Game game;
	[SerializeField] private AudioSource audioDamaged;
	[SerializeField] private AudioSource audioBlock;
	[SerializeField] private UiSplitBar uiSplBarSuper;
	[SerializeField] private Uppercut upperCut;
	[SerializeField] GameButtonController gbContr;
	[SerializeField] private SuperText superText;
	[SerializeField] private Fever fever;
	[SerializeField] private bool isTutorial;
	[SerializeField] private Tutorial tutorial;
	[SerializeField] private UiPlayerBoost uiPlayerBoost;
	[SerializeField] private Animator animUiHealth;

	private PlayerData playerData;
	private bool isBlockingR;
	private bool isBlockingL;
	private bool isSuper;
	private int superCount;

	/// <summary>
	/// Adds the Attack, Health, Critical and ExBuild of every shop item for which
	/// PlayerData.IsFlagged is true. Critical is a percentage, so 15 gives critChance 0.15.
	/// </summary>
	private void LoadStats()
	{
		playerData = FindObjectOfType<PlayerData>();
		int flag = playerData.GetBoughtFlag();

		string rawData = jsonShop.text;
		JSONNode deTable = JSON.Parse(rawData);
		JSONNode items = deTable["Shop Items"];

		int loopNum = items.Count;

		for(int i = 0; i < loopNum; i++)
		{
			if(PlayerData.IsFlagged(flag, i))
			{
				attackDamage += items[i]["Attack"].AsInt;
				healthMax += items[i]["Health"].AsInt;
				criticalVal += items[i]["Critical"].AsInt;
				exFill += items[i]["ExBuild"].AsInt;
			}
		}
		
		critChance = criticalVal / 100f;
	}

	void Start()
	{
		// Stats load before healthCurr is set, so bought health is included; the tutorial keeps
		// the inspector values.
		if(!isTutorial)
			LoadStats();
		
		healthCurr = healthMax;
		UpdateHealthText();
	}

	void Update()
	{
		if(game.isPlay())
		{
			if(isSuper)
			{
				// Super mode drains superDepleteRate per second; at zero it ends and clears all
				// attack buttons.
				exMeter -= Time.deltaTime * superDepleteRate;
				
				if(exMeter <= 0f)
				{
					exMeter = 0f;
					isSuper = false;
					superText.ChangeToEmpty();
					gbContr.StopAllAttackButtons();
					fever.Hide();
				}
				
				RefreshSuperBar();
			}
			else
			{
				// An uppercut costs exMeterUsage (25). From 60 it leaves 35 and the prompt stays;
				// from 30 it leaves 5 and the prompt empties.
				if(isSwipeUp() && exMeter >= exMeterUsage && upperCut.IsReady())
				{
					upperCut.Go();
					exMeter -= exMeterUsage;
					
					if(exMeter < exMeterUsage)
						superText.ChangeToEmpty();
					
					RefreshSuperBar();
					// superCount counts uppercuts used.
					superCount++;
				}
			}
		}

		// Holding Space fills the meter every frame outside the tutorial.
		if(!isTutorial && Input.GetKey(KeyCode.Space))
			BuildEx(1);
	}

	private bool isSwipeUp()
	{
		int swipeThreshold = 32;
		return isTapSwipeUp(swipeThreshold);
	}

	private bool isTapSwipeUp(int swipeThreshold)
	{
		if(Input.touchCount > 0)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				// deltaPosition is movement since the last frame, so only an upward drag of more
				// than 32 pixels within one frame counts.
				if(Input.touches[i].deltaPosition.y > swipeThreshold)
					return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Compares against the position from the previous call, so it must run every frame to measure
	/// per-frame movement.
	/// </summary>
	private bool IsMouseSwipeUp(int swipeThreshold)
	{
		Vector3 mousePos = Input.mousePosition;
		
		// if we are pressing the mouse (or hold)
		if(Input.GetMouseButton(0))
		{
			float deltaVal = 0f;
			deltaVal = mousePos.y - mousePosPrev.y;
			
			mousePosPrev = mousePos;
			return deltaVal > swipeThreshold;
		}
		else
			mousePosPrev = mousePos;
		
		return false;
	}

	public void LoseHealth(int val, Vector2 pos)
	{
		// Damage applies only when neither side is blocking, and health is floored at zero.
		if(!isBlockingL && !isBlockingR)
		{
			playerHurt.Show();
			shakerCamera.Shake();
			healthCurr = healthCurr - val < 0? 0 : healthCurr - val;
			UpdateHealthText();
			BreakCombo();

			audioDamaged.Play();
		}
		else
		{
			audioBlock.Play();
			Instantiate(blockSparkPrefab, pos, Quaternion.identity);
		}

		// Any hit, blocked or not, ends the block.
		StopBlocking();
	}

	public void RecoverHealth(int val)
	{
		healthCurr = healthCurr + val > healthMax? healthMax : healthCurr + val;
		UpdateHealthText();
	}

	private void UpdateHealthText()
	{
		if(animUiHealth)
		{
			// Integer products avoid division. With healthMax 100, 25 or less plays Critical and
			// 50 or less plays Warning.
			if(healthCurr * 4 <= healthMax)
				animUiHealth.Play("Critical");
			else if(healthCurr * 2 <= healthMax)
				animUiHealth.Play("Warning");
			else
				animUiHealth.Play("Normal");
		}

		txtPlayerHpCurr.text = healthCurr.ToString();
		txtPlayerHpMax.text = healthMax.ToString();
	}

	public void BuildEx(int val)
	{
		if(!isSuper)
			exMeter += val + (isTutorial? 1 : exFill);
		
		if(exMeter >= exMeterMax)
		{
			exMeter = exMeterMax;
			isSuper = true;
			superText.ChangeToSuperCombo();

			// Restarting makes Begin, which now sees super mode, schedule the next spawn in 0.125
			// s instead of after the normal interval.
			gbContr.Stop();
			gbContr.Begin();

			fever.Show();
		}
		else if(exMeter >= exMeterUsage)
		{
			if(!isFirstUpper && isTutorial)
			{
				isFirstUpper = true;
				tutorial.Next();
			}

			if(!isSuper)
				superText.ChangeToUppercut();
		}
		
		RefreshSuperBar();
	}

	private void RefreshSuperBar()
	{
		float ratio = exMeter / exMeterMax;
		uiSplBarSuper.SetVal(ratio);
	}

	public float GetCritChance()
	{
		return critChance;
	}

	public int GetDamage()
	{
		return attackDamage;
	}

	public void AddCombo()
	{
		combo ++;
		// The boost phase rises every ten hits and caps at 4, so combo 27 gives 2.
		int comboRatio = combo / 10;
		int comboAdjusted = comboRatio > 4? 4 : comboRatio;

		if(uiPlayerBoost)
			uiPlayerBoost.SetPhase(comboAdjusted);

		comboText.ChangeText(combo);
	}

	public void BreakCombo()
	{
		combo = 0;

		if(uiPlayerBoost)
			uiPlayerBoost.SetPhase(0);
		
		comboText.ChangeText(combo);
	}
	
	public void Block(bool isLeft)
	{
		if(isLeft)
		{
			isBlockingL = true;
			plyBlockL.Show();
		}
		else
		{
			isBlockingR = true;
			plyBlockR.Show();
		}
	}

	public void StopBlocking()
	{
		if(isBlockingR)
		{
			plyBlockR.Hide();
			isBlockingR = false;
		}

		if(isBlockingL)
		{
			plyBlockL.Hide();
			isBlockingL = false;
		}
	}

	public bool GetIsBlockingL()
	{
		return isBlockingL;
	}

	public bool GetIsBlockingR()
	{
		return isBlockingR;
	}

	public bool IsOutOfHealth()
	{
		return healthCurr < 1;
	}

	public bool IsNotSuper()
	{
		return !isSuper;
	}

	public bool GetIsDoubleDamage()
	{
		if(isTutorial)
			return false;
			
		// Double damage applies from 40 hits on.
		return combo > 39;
	}

	public int GetIsRedCountBonus()
	{
		if(isTutorial)
			return 0;

		int bonus = 0;

		// Extra attack buttons per spawn: one from 10 hits, two from 20, three from 30.
		if(combo > 29)
			bonus = 3;
		else if(combo > 19)
			bonus = 2;
		else if(combo > 9)
			bonus = 1;

		return bonus;
	}

	public int GetSuperCount()
	{
		return superCount;
	}
}
