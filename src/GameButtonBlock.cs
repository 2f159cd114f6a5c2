/*
 * A timed block target shown while the enemy primes. A touch before SetIsGood runs counts as
 * early, a touch after it counts as a success, and Late handles a missed block. All three outcomes
 * ask the enemy to attack half a second later at this button's position. Success also blocks on
 * this side and clears that side's attack buttons.
 */
using UnityEngine;

[RequireComponent(typeof(MultiTouchInput))]

public class GameButtonBlock : MonoBehaviour {

	Animator animator;
	MultiTouchInput mti;
	public float animDur;
	public Enemy enemy;
	public Transform transCanvas;

	[SerializeField]
	Player player;
	[SerializeField]
	bool isLeft;

	public GameObject prefabEarly;
	public GameObject prefabLate;

	[SerializeField]
	GameButtonController gbc;

	[SerializeField]
	AudioSource audioBlueBlock;

	bool isGood;

	// Use this for initialization
	void Start () {

		animator=GetComponent<Animator>();
		mti=GetComponent<MultiTouchInput>();

		mti.enabled=false;
	}

	void Update () {
		
		if(mti.GetIsTouched()){
			
			if(isGood){
				Success();
			}else{
				Early();
			}

		}

	}

	public void Appear(float spd){
		
		// Appear can run before Start on an object that has never been active, so both components
		// are fetched on demand.
		if(animator==null){
			animator=GetComponent<Animator>();
		}

		gameObject.SetActive(true);
		animator.Play("Appear");
		// Scales playback, so a speed of 2 plays the Appear clip in half its length.
		animator.speed=spd;

		if(mti==null){
			mti=GetComponent<MultiTouchInput>();
		}

		mti.enabled=true;

		// Reset on each appearance, so a touch counts as early until SetIsGood runs.
		isGood=false;//for early block detection
		
	}

	void SetIsGood(){
		isGood=true;
	}

	public void Hide(){
		mti.DisableTouchable();
		CancelInvoke();//cancel late
		animator.Play("BlockHide");
	}//will not be able to trigger late because of canceled in touch

	void EnableMti(){
		mti.enabled=true;
	}

	void Late(){

		mti.DisableTouchable();

		Vector3 _posTemp=Camera.main.WorldToScreenPoint(transform.position);
		GameObject go=Instantiate(prefabLate,_posTemp,Quaternion.identity) as GameObject;
		go.transform.SetParent(transCanvas);
		go.transform.localScale=new Vector3(1,1,1);

		enemy.EnterAttackDelayed(0.5f,transform.position);

	}

	void Early(){
		mti.DisableTouchable();
		Vector3 _posTemp=Camera.main.WorldToScreenPoint(transform.position);
		GameObject go=Instantiate(prefabEarly,_posTemp,Quaternion.identity) as GameObject;
		go.transform.SetParent(transCanvas);
		go.transform.localScale=new Vector3(1,1,1);
		animator.Play("BlockHide");
		enemy.EnterAttackDelayed(0.5f,transform.position);

	}

	void Success(){
		animator.Play("BlockHide");
		enemy.EnterAttackDelayed(0.5f,transform.position);
		player.Block(isLeft);

		if(isLeft){
			gbc.StopAllAttackButtonsL();
		}else{
			gbc.StopAllAttackButtonsR();
		}

		mti.DisableTouchable();
		audioBlueBlock.Play();

		player.BuildEx(2);//lvl2 build exp

	}

}
