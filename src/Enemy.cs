/*
 * Drives one enemy opponent through a frame-based state machine: Awake parses per-level stats from
 * a JSON text asset, and each Update refreshes the health, rage, aggression and flinch displays
 * before running the handler for the current state. Handlers act once on entry through
 * isEnterState and otherwise tick timers. A transition is only requested by writing stateNext,
 * which Update applies after the handler, so an entry block runs on the frame after the request.
 * Other components steer the enemy through TakeHit and the public Enter methods. Calls scheduled
 * with Invoke, such as EnterAttack and EnterIdle, are dropped by CancelInvoke in states that must
 * not be interrupted.
 */
using UnityEngine;
using UnityEngine.UI;


public class Enemy : MonoBehaviour {

	/// <summary>
	/// Levels above this are played with a randomly chosen one of the last three data rows; see
	/// PrepareStats.
	/// </summary>
	const int levelMax=20;

	[SerializeField]
	SpriteChanger sprChngrBody;
	[SerializeField]
	SpriteChanger sprChngrHat;
	[SerializeField]
	EnemySprChanger EnSprChngrMouth;
	[SerializeField]
	EnemySprChanger EnSprChngrEyes;

	[SerializeField]
	EnemyInjury enemyInjury;

	[SerializeField]
	Text txtEnemyLvl;

	[SerializeField]
	GameObject enemyfistPrefab;

	[SerializeField]
	LootController lootContr;

	int level;

	[SerializeField]
	int healthPointsMax=20;
	[SerializeField]
	int healthPointsCurr;

	[SerializeField]
	int flinchThreshold=10;
	[SerializeField]
	float aggressiveness=1;

	int attackDamage=3;
	[SerializeField]
	float attackSpeed;
	[SerializeField]
	int superChargeTime=10;

	/// <summary>
	/// Seconds of Idle before each aggression roll. It is fixed here rather than read from the
	/// level data, so barAgro shows the fraction of this one second that has passed.
	/// </summary>
	float attackCountDownDur=1;
	float attackCountDownTimer;
	int weakSpotsCount;
	float weakSpotsOpening;
	/// <summary>
	/// Seconds left before the super attack. It counts down in Idle (only while the player is not
	/// super), in Priming and in Attack, and is refilled to superChargeTime by Appear, Reset and
	/// EnterIdleFromSuper.
	/// </summary>
	float rageTimer=1;

	/// <summary>
	/// stateCurr starts at the enum default None, which has no handler, so the first Update only
	/// switches into Appear and Appear's entry block runs on the second frame.
	/// </summary>
	State stateNext=State.Appear;
	public Text txtWarningSec, txtWarningMilSec;
	public Text txtHealth;
	int flinchCurr;

	public Image img_hpBar;
	public Image img_rageBar;
	public Animator animator;
	public Player player;
	public GameObject hurtSparkPrefab;
	Vector2 attackPos;
	[SerializeField]
	GameButtonController gbcContr;

	[SerializeField]
	UiBar barAgro;
	[SerializeField]
	UiBar barFlinch;
	[SerializeField]
	UiBar barHp;
	State stateCurr;
	bool isEnterState;

	[SerializeField]
	AudioRandom audioFlinch;
	[SerializeField]
	AudioRandom audioDeath;

	[SerializeField]
	TextAsset jsonEnemy;//JSON files added as TextAsset,and referenced in JSONClass
	bool isBoss;

	[SerializeField]
	EnemyData[] enemyDataCont;//levels are not count but int
	int enemyDataLength;

	int handPriming;
	int superPunchCount;
	LootDropInfo lootDropInfo;
	[SerializeField]
	GameObject[] goImgBossIndicCont;

	void Awake(){
		
		LoadEnemyDataJson();

	}

	/// <summary>
	/// Fills enemyDataCont with one entry per element of the top-level Enemy array, in array order.
	/// Rows are later indexed directly by level number, and Appear raises level to 1 before the
	/// first lookup, so PrepareStats never reads row 0.
	/// </summary>
	void LoadEnemyDataJson(){
		
		string file=jsonEnemy.text;
		SimpleJSON.JSONNode node=SimpleJSON.JSON.Parse(file);
		SimpleJSON.JSONNode nodeEnemy=node["Enemy"];
		enemyDataLength=nodeEnemy.Count;

		enemyDataCont=new EnemyData[enemyDataLength];

		for(int i=0;i<enemyDataLength;i++){

			enemyDataCont[i].level=nodeEnemy[i]["Level"].AsInt;
			enemyDataCont[i].healthPoints=nodeEnemy[i]["HealthPoints"].AsInt;
			enemyDataCont[i].flinch=nodeEnemy[i]["Flinch"].AsInt;
			enemyDataCont[i].aggressiveness=nodeEnemy[i]["Aggressiveness"].AsFloat;
			enemyDataCont[i].damage=nodeEnemy[i]["Damage"].AsInt;
			enemyDataCont[i].attackSpeed=nodeEnemy[i]["Attack Speed"].AsFloat;
			enemyDataCont[i].attackCount=nodeEnemy[i]["Attack Count"].AsInt;
			enemyDataCont[i].superChargeTime=nodeEnemy[i]["Super Charge Time"].AsInt;
			enemyDataCont[i].weakSpotsCount=nodeEnemy[i]["Weak Spots Count"].AsInt;
			enemyDataCont[i].weakSpotsOpening=nodeEnemy[i]["Weak Spots Opening"].AsFloat;
			enemyDataCont[i].isBoss=nodeEnemy[i]["Boss"].AsBool;
		
			enemyDataCont[i].goldDropRate=nodeEnemy[i]["Gold Drop Rate"].AsFloat;
			enemyDataCont[i].goldDropMax=nodeEnemy[i]["Gold Max Drop"].AsInt;
			enemyDataCont[i].goldDropMin=nodeEnemy[i]["Gold Min Drop"].AsInt;
			enemyDataCont[i].silverDropRate=nodeEnemy[i]["Silver Drop Rate"].AsFloat;
			enemyDataCont[i].silverDropMax=nodeEnemy[i]["Silver Max Drop"].AsInt;
			enemyDataCont[i].silverDropMin=nodeEnemy[i]["Silver Min Drop"].AsInt;
			enemyDataCont[i].bronzeDropRate=nodeEnemy[i]["Bronze Drop Rate"].AsFloat;
			enemyDataCont[i].bronzeDropMax=nodeEnemy[i]["Bronze Max Drop"].AsInt;
			enemyDataCont[i].bronzeDropMin=nodeEnemy[i]["Bronze Min Drop"].AsInt;
			enemyDataCont[i].healthDropRate=nodeEnemy[i]["Health Drop Rate"].AsFloat;
			enemyDataCont[i].healthDropMax=nodeEnemy[i]["Health Max Drop"].AsInt;
			enemyDataCont[i].healthDropMin=nodeEnemy[i]["Health Min Drop"].AsInt;

		}
	}

	/// <summary>
	/// Copies the stats and loot rates of the current level into the live fields and hands the loot
	/// part to lootContr. Level 5 reads enemyDataCont[5]. Level 25 exceeds levelMax and reads a
	/// random row from 21 to 23, because int Random.Range excludes its upper bound, so the data
	/// must hold at least 24 rows.
	/// </summary>
	void PrepareStats(){

		int levelTemp=level;

		if(levelTemp>levelMax){
			levelTemp=Random.Range(20+1,20+4);//1-3 latest enemy
		}

		healthPointsMax=enemyDataCont[levelTemp].healthPoints;
		flinchThreshold=enemyDataCont[levelTemp].flinch;
		aggressiveness=enemyDataCont[levelTemp].aggressiveness;
		attackDamage=enemyDataCont[levelTemp].damage;
		attackSpeed=enemyDataCont[levelTemp].attackSpeed;
		superChargeTime=enemyDataCont[levelTemp].superChargeTime;
		weakSpotsCount=enemyDataCont[levelTemp].weakSpotsCount;
		weakSpotsOpening=enemyDataCont[levelTemp].weakSpotsOpening;
		isBoss=enemyDataCont[levelTemp].isBoss;

		// Both boss indicators follow isBoss, so goImgBossIndicCont needs at least two entries.
		goImgBossIndicCont[0].SetActive(isBoss);
		goImgBossIndicCont[1].SetActive(isBoss);

		//loot
		lootDropInfo.goldDropRate=enemyDataCont[levelTemp].goldDropRate;
		lootDropInfo.goldDropMax=enemyDataCont[levelTemp].goldDropMax;
		lootDropInfo.goldDropMin=enemyDataCont[levelTemp].goldDropMin;

		lootDropInfo.silverDropRate=enemyDataCont[levelTemp].silverDropRate;
		lootDropInfo.silverDropMax=enemyDataCont[levelTemp].silverDropMax;
		lootDropInfo.silverDropMin=enemyDataCont[levelTemp].silverDropMin;

		lootDropInfo.bronzeDropRate=enemyDataCont[levelTemp].bronzeDropRate;
		lootDropInfo.bronzeDropMax=enemyDataCont[levelTemp].bronzeDropMax;
		lootDropInfo.bronzeDropMin=enemyDataCont[levelTemp].bronzeDropMin;

		lootDropInfo.healthDropRate=enemyDataCont[levelTemp].healthDropRate;
		lootDropInfo.healthDropMax=enemyDataCont[levelTemp].healthDropMax;
		lootDropInfo.healthDropMin=enemyDataCont[levelTemp].healthDropMin;
		lootContr.SetDropInfo(lootDropInfo);

	}

	// Update is called once per frame
	void Update () {

		// Shows the fractional part of rageTimer as two digits of hundredths: 7.384 gives 38, and
		// 7.05 gives 5, padded to 05. The next line shows the whole seconds, 7.
		txtWarningMilSec.text=((int)((rageTimer-(int)rageTimer)*100)).ToString().PadLeft(2,'0');
		txtWarningSec.text=((int)rageTimer).ToString();

		img_hpBar.fillAmount=(float)healthPointsCurr/healthPointsMax;
		img_rageBar.fillAmount=rageTimer/superChargeTime;

		barAgro.SetVal(attackCountDownTimer/attackCountDownDur);
		barFlinch.SetVal((float)flinchCurr/flinchThreshold);

		switch(stateCurr){
		case State.Appear:
			Appear();
			break;
		case State.Idle:
			Idle();
			break;
		case State.Priming:
			Priming();
			break;
		case State.Flinch:
			Flinch();
			break;
		case State.Attack:
			Attack();
			break;
		case State.Super:
			Super();
			break;
		case State.Dead:
			Dead();
			break;
		case State.Laugh:
			Laugh();
			break;
		}//end state machine funcs

		isEnterState=false;

		// Only the last value written to stateNext during a frame counts, so a later request in
		// the same frame overrides an earlier one.
		if(stateNext!=stateCurr){
			stateCurr=stateNext;
			isEnterState=true;
		}

	}//loop

	/// <summary>
	/// Entered through EnterLaugh. This state sets no stateNext of its own.
	/// </summary>
	void Laugh(){
		
		if(isEnterState){

			animator.Play("enemyLaugh");

			EnSprChngrMouth.Prime();
			EnSprChngrEyes.Prime();

			CancelInvoke();//turn off flinch recovery

		}

	}

	/// <summary>
	/// Sets up the next opponent: it raises level, loads the new stats, restores health and timers
	/// through Reset, and picks a boss or regular look. It then parks in Wait, which has no
	/// handler, until WaitToIdle or another Enter call moves it on.
	/// </summary>
	void Appear(){

		if(isEnterState){

			// level starts at 0, so the first opponent is level 1.
			level++;
			txtEnemyLvl.text=level.ToString();
			PrepareStats();
			Reset();
			
			animator.Play("Appear");
			stateNext=State.Wait;

			rageTimer=superChargeTime;

			if(isBoss==true){
				sprChngrBody.RandomizeBoss();
				sprChngrHat.RandomizeBoss();
			}else{
				sprChngrBody.Randomize();
				sprChngrHat.Randomize();
			}
			enemyInjury.Reset();

			EnSprChngrMouth.Randomize();
			EnSprChngrEyes.Randomize();
			EnSprChngrMouth.Revert();
			EnSprChngrEyes.Revert();
			// Item 0 stays in place until Flinch switches to item 1 once health is under 75%.
			EnSprChngrMouth.ChangeItem(0);
			EnSprChngrEyes.ChangeItem(0);//healthy
		}
	}

	void Idle(){
		
		if(isEnterState){
			animator.Play("Alive");
			EnSprChngrMouth.Revert();
			EnSprChngrEyes.Revert();
		}

		//animation event cancels when lands on hurt frame
		//so need to track in script

		if(player.IsNotSuper()){				
			// Both timers stop while player.IsNotSuper() returns false.
			rageTimer-=Time.deltaTime;
			attackCountDownTimer+=Time.deltaTime;
		}//rage

		// Once the countdown passes its duration, it is clamped there and a roll against
		// aggressiveness is made every frame until one succeeds. Aggressiveness 0.3 gives about a
		// 30% chance each frame, and 1 or more primes almost at once.
		if(attackCountDownTimer>attackCountDownDur){
			attackCountDownTimer=attackCountDownDur;
			float randTemp=Random.Range(0f,1f);
			if(randTemp<aggressiveness){
				stateNext=State.Priming;
			}
		}//if timer runs out

		// This is checked after the aggression roll, so when both fire in the same frame, Super
		// overwrites Priming.
		if(rageTimer<0){
			rageTimer=0;
			stateNext=State.Super;
		}//rage timer

	}

	/// <summary>
	/// Entered when rage runs out. It leaves only through a public Enter call, and
	/// EnterIdleFromSuper is the one that also refills rageTimer.
	/// </summary>
	void Super(){
		
		if(isEnterState){
			animator.Play("enemySuper");
			superPunchCount=0;
			gbcContr.StopAllAttackButtons();
			gbcContr.StopAllBlockButtons();

			player.StopBlocking();

			audioDeath.Play();
		}

	}

	void Dead(){

		if(isEnterState){
			// Drops any pending EnterAttack or EnterIdle, so a queued call cannot pull the enemy
			// out of Dead.
			CancelInvoke();
			animator.Play("enemyDead");
			EnSprChngrMouth.Flinch();
			EnSprChngrEyes.Flinch();
			gbcContr.StopAllAttackButtons();
			gbcContr.StopAllBlockButtons();
			audioDeath.Play();

			lootContr.Spawn();
		}

	}

	/// <summary>
	/// Entered from Idle after a successful aggression roll. It spawns the block buttons and picks
	/// a hand, then waits for a block outcome to call EnterAttackDelayed. Unlike Idle, rage keeps
	/// draining here even while the player is super.
	/// </summary>
	void Priming(){
		if(isEnterState){
			gbcContr.SpawnBlockButtons(attackSpeed);
			EnSprChngrMouth.Prime();
			EnSprChngrEyes.Prime();

			// Int Random.Range excludes its maximum, so this gives 0 or 1 with equal odds.
			handPriming=Random.Range(0,2);

			if(handPriming==0){
				animator.Play("enemyPrimingR");
			}else{
				animator.Play("enemyPrimingL");
			}

		}//last enter state only runs once

		rageTimer-=Time.deltaTime;

		if(rageTimer<0){
			rageTimer=0;
			stateNext=State.Super;
			// Removes an attack queued by a block outcome, so it cannot replace Super half a
			// second later.
			CancelInvoke("EnterAttack");
		}

	}

	void Flinch(){

		if(isEnterState){
			// This stops an attack queued by a block outcome, or the attack's recovery (EnterIdle),
			// from ending the flinch.
			CancelInvoke();
			animator.Play("Flinch");
			attackCountDownTimer=0;
			gbcContr.StopAllBlockButtons();
			player.StopBlocking();//cancel defense effect

			//gradual face change
			if((float)healthPointsCurr/healthPointsMax<0.75f){
				EnSprChngrMouth.ChangeItem(1);
				EnSprChngrEyes.ChangeItem(1);
			}
			EnSprChngrMouth.Flinch();
			EnSprChngrEyes.Flinch();

			enemyInjury.TurnOnRandom();

			audioFlinch.Play();

			lootContr.Spawn();
			lootContr.SpawnTimeBonus();
		}//last enter state only runs once

	}

	/// <summary>
	/// Lands one punch at the attackPos stored by EnterAttackDelayed, then returns to Idle through
	/// Invoke after 0.5 seconds.
	/// </summary>
	void Attack(){

		if(isEnterState){

			Instantiate(enemyfistPrefab,attackPos,Quaternion.identity);
			player.LoseHealth(attackDamage,attackPos);

			animator.Play("Attack");
			attackCountDownTimer=0;

			//let player see punch
			Invoke("EnterIdle",0.5f);

		}

		// Rage drains here but is not checked. If it drops below zero, Idle clamps it and requests
		// Super on its first frame back.
		rageTimer-=Time.deltaTime;

	}

	/// <summary>
	/// Attack buttons call this with the final damage and a flinch amount. Health is floored at 0,
	/// so 2 HP taking 5 damage gives 0, and Dead takes priority over Flinch. Otherwise flinch
	/// points add up to flinchThreshold. For example, a threshold of 10 is reached by ten normal
	/// hits or five crits worth 2 each, after which the counter restarts at 0.
	/// </summary>
	public void TakeHit(int dmg,int flinch){

		healthPointsCurr=(healthPointsCurr-dmg)<0 ? 0:healthPointsCurr-dmg;
		barHp.SetCurrMax(healthPointsCurr,healthPointsMax);
		flinchCurr+=flinch;

		if(healthPointsCurr<1){
			stateNext=State.Dead;
		}else if(flinchCurr>=flinchThreshold){
			flinchCurr=0;
			stateNext=State.Flinch;
		}

		// Mixing int and float arguments selects the float overload, so x spans -2 to 2 and y
		// spans 8 to 9, relative to the enemy's position.
		Vector3 _randPos=new Vector3(Random.Range(-2,2f),Random.Range(8f,9f),0);

		Instantiate(hurtSparkPrefab,transform.position + _randPos,Quaternion.identity);

	}

	void FlinchToIdle(){
		flinchCurr=0;
		stateNext=State.Idle;
	}

	public void EnterLaugh(){
		stateNext=State.Laugh;
	}

	/// <summary>
	/// Leaving Super this way restores a full rage timer, while plain EnterIdle keeps whatever rage
	/// is left.
	/// </summary>
	public void EnterIdleFromSuper(){
		stateNext=State.Idle;
		rageTimer=superChargeTime;
	}

	public void EnterIdle(){
		stateNext=State.Idle;
	}

	public void EnterFlinch(){
		stateNext=State.Flinch;
	}

	public void EnterAttack(){
		stateNext=State.Attack;
	}

	/// <summary>
	/// Stores where the punch lands and schedules EnterAttack by name. Flinch, Dead and Laugh
	/// cancel that pending call, and so does rage running out in Priming.
	/// </summary>
	public void EnterAttackDelayed(float waitTime,Vector2 pos){
		attackPos=pos;
		Invoke("EnterAttack",waitTime);
	}

	public void WaitToIdle(){
		stateNext=State.Idle;
	}

	public int GetHealthPointCurr(){
		return healthPointsCurr;
	}

	//Helpers

	public void EnterAppear(){
		stateNext=State.Appear;
	}

	/// <summary>
	/// Restores a fresh fight for the current stats. It must run after PrepareStats, so the maxima
	/// it copies are those of the new level.
	/// </summary>
	void Reset(){
		healthPointsCurr=healthPointsMax;
		rageTimer=superChargeTime;

		flinchCurr=0;

		barHp.SetCurrMax(healthPointsCurr,healthPointsMax);

		attackCountDownTimer=0;

	}

	/// <summary>
	/// Places super punches on four corners around a centre shifted down by 2.06. Count 0 lands at
	/// (1.66, -0.40), 1 at (-1.66, -0.40), 2 at (1.66, -3.72), and 3 or more at (-1.66, -3.72),
	/// each dealing attackDamage.
	/// </summary>
	void SuperAttackPunch(){
		
		float offset=-2.06f;
		Vector2 _pos;

		if(superPunchCount==0){
			_pos.x=1.66f;
			_pos.y=1.66f+offset;
		}else if(superPunchCount==1){
			_pos.x=-1.66f;
			_pos.y=1.66f+offset;
		}else if(superPunchCount==2){
			_pos.x=1.66f;
			_pos.y=-1.66f+offset;
		}else{
			_pos.x=-1.66f;
			_pos.y=-1.66f+offset;
		}

		Instantiate(enemyfistPrefab,_pos,Quaternion.identity);

		player.LoseHealth(attackDamage,_pos);

		superPunchCount++;

	}

	//helpers

	public bool GetIsPriming(){
		return stateCurr==State.Priming;
	}

	public int GetWeakSpotsCount(){
		return weakSpotsCount;
	}

	public float GetWeakSpotsOpening(){
		return weakSpotsOpening;
	}

	public int GetLevel(){
		return level;
	}

	/// <summary>
	/// Adds five seconds, capped at superChargeTime. With a cap of 10, 7 becomes 10 and 3 becomes
	/// 8.
	/// </summary>
	public void AddRageTimer(){
		float _tempRage=rageTimer+5;
		rageTimer=_tempRage>superChargeTime ? superChargeTime : _tempRage;
	}

	[System.Serializable]
	struct EnemyData{
		public int level;
		public int healthPoints;
		public int flinch;
		public float aggressiveness;
		public int damage;
		public float attackSpeed;
		public int attackCount;
		public int superChargeTime;
		public int weakSpotsCount;
		public float weakSpotsOpening;
		public bool isBoss;

		//loot
		public float goldDropRate;
		public int goldDropMax;
		public int goldDropMin;
		public float silverDropRate;
		public int silverDropMax;
		public int silverDropMin;
		public float bronzeDropRate;
		public int bronzeDropMax;
		public int bronzeDropMin;
		public float healthDropRate;
		public int healthDropMax;
		public int healthDropMin;
	}

	/// <summary>
	/// None is the default value of stateCurr and Wait has no handler, so both are holding states
	/// with no per-frame work.
	/// </summary>
	enum State{
		None,
		Appear,
		Wait,
		Idle,
		Priming,
		Flinch,
		Attack,
		Super,
		Dead,
		Laugh
	}// State

}
