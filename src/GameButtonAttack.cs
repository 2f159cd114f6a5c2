/*
 * A touchable attack target. Activate shows it with a rolled critical chance. A touch or the space
 * key calls Success, which hides the button, computes damage, passes it to the enemy and plays the
 * punch effects.
 */
using UnityEngine;

[RequireComponent(typeof(MultiTouchInput))]

public class GameButtonAttack : MonoBehaviour {

	public float timer;
	public GameObject prefabEffect;
	public GameObject prefabEffectCrit;
	public Transform transCanvas;
	public LootController lootContr;

	[SerializeField]
	PlayerHandContr plyrHndContr;
	[SerializeField]
	GameData gameData;//stats

	public int id;	
	public GameButtonController gbContr;
	public Enemy enemy;
	public Player player;

	int dmg;
	int critChance;
	bool isCrit;
	SpriteRenderer sprRndr;

	[SerializeField]
	AudioSource audioRed;

	[SerializeField]
	Sprite spriteAttack;
	[SerializeField]
	Sprite spriteCritical;

	Transform transCached;

	Animator anim;
	MultiTouchInput mti;

	void Awake(){
		transCached=transform;
		mti=GetComponent<MultiTouchInput>();
		sprRndr=GetComponent<SpriteRenderer>();
		anim=GetComponent<Animator>();
	}

	void Start () {

	}

	void Update () {

		// Success deactivates the object, which stops Update, so a held key or touch scores each
		// shown button only once.
		if(mti.GetIsTouched()){
			Success();
		}

		if(Input.GetKey(KeyCode.Space)){
			Success();
		}

	}

	void Success(){
		
		Deactivate();

		// A critical doubles the damage and gives 2 flinch instead of 1. With double damage also
		// active, a base of 3 becomes 12 on a critical.
		int damageTemp=isCrit ? 2*dmg : dmg;
		int critTemp=isCrit ? 2 : 1;

		player.AddCombo();

		damageTemp=player.GetIsDoubleDamage() ? damageTemp*2 : damageTemp;//daily quest reward

		enemy.TakeHit(damageTemp,critTemp);

		if(isCrit){

			lootContr.Spawn();

		}

		player.BuildEx(0);//lvl2 build exp
		plyrHndContr.Punch(transCached.position,isCrit);

		Vector3 _vect3pos=Camera.main.WorldToScreenPoint(transform.position);

		GameObject effectTemp;

		if(isCrit){
			effectTemp=Instantiate(prefabEffectCrit,_vect3pos,Quaternion.identity) as GameObject;
		}else{
			effectTemp=Instantiate(prefabEffect,_vect3pos,Quaternion.identity) as GameObject;
		}
		effectTemp.transform.SetParent(transCanvas);

		gameData.AddPunchCount();

		audioRed.Play();

		CancelInvoke();//cancel fade
		
	}

	/// <summary>
	/// inCrit is a probability, so 0.25 makes about one button in four critical. dur is kept in
	/// timer for StartTimer, which schedules Late after that many seconds.
	/// </summary>
	public void Activate(float dur,int inDmg,float inCrit){
		
		gameObject.SetActive(true);
		anim.Play("AttackAppear");

		float temp=Random.Range(0,1f);
		if(temp<inCrit){
			sprRndr.sprite=spriteCritical;
			isCrit=true;
		}else{
			sprRndr.sprite=spriteAttack;	
			isCrit=false;
		}

		dmg=inDmg;
		
		timer=dur;

	}

	public void Deactivate(){
		Disable();

		// Awake runs only once the object has first been active, so a button deactivated before it
		// was ever shown has no cached component yet.
		if(mti==null){
			mti=GetComponent<MultiTouchInput>();
		}//fix null reference bug

		mti.DisableTouchable();

	}

	void Late(){
		
		anim.Play("AttackDisappear");
		mti.DisableTouchable();

	}

	void Disable(){
		
		gameObject.SetActive(false);
		gbContr.RemoveFromActiveList(id);

	}

	void StartTimer(){
		mti.enabled=true;
		Invoke("Late",timer);

	}

}
