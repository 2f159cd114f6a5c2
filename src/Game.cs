/*
 * Runs the round flow as a frame-based state machine. ReadyGo brings the enemy in, StartGame
 * starts the buttons, and Play watches both health values. EnemyDead, NextStage and GameOver
 * handle the outcomes. Handlers request changes through stateNext, which Update applies after the
 * handler, while other changes arrive through the public Enter, Pause and Resume methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game : MonoBehaviour {

	[SerializeField]
	Enemy enemy;
	[SerializeField]
	Player player;
	[SerializeField]
	GameButtonController gbContr;
	[SerializeField]
	ReadyGoComp rdyGoComp;
	[SerializeField]
	GameData gameData;
	[SerializeField]
	UiGameOver uiGameOver;
	[SerializeField]
	UiPanel uiPnlPaused;
	[SerializeField]
	Text txtKo;
	[SerializeField]
	Text txtGameState;

	[SerializeField]
	AudioSource audioBGM;
	[SerializeField]
	AudioSource audioReadyFight;
	[SerializeField]
	AudioRandom audioPlayerDeath;

	[SerializeField]
	NextStage nextStage;

	[SerializeField]
	LootController lootContr;

	[SerializeField]
	GoogleAds googleAds;

	[SerializeField]
	Tutorial tutorial;

	State stateCurr=State.ReadyGo;
	State stateNext=State.ReadyGo;
	// The states to go back to when the game resumes.
	State stateCurrPaused, stateNextPaused;

	int koCount;

	enum State{

		ReadyGo,
		StartGame,
		Play,
		Paused,
		EnemyDead,
		NextStage,
		GameOver,
		Fever

	}

	/// <summary>
	/// Starts true, so ReadyGo's entry block runs on the very first frame.
	/// </summary>
	bool isEnterState=true;

	// Update is called once per frame
	void Update () {

		if(txtGameState){
			txtGameState.text=stateCurr.ToString();
		}

		switch(stateCurr){
		case State.ReadyGo:
			ReadyGo();
			break;
		case State.StartGame:
			StartGame();
			break;
		case State.Play:
			Play();
			break;
		case State.Paused:
			Paused();
			break;
		case State.EnemyDead:
			EnemyDead();
			break;
		case State.NextStage:
			NextStage();
			break;
		case State.GameOver:
			GameOver();
			break;
		}//switch

		isEnterState=false;
		if(stateCurr!=stateNext){
			stateCurr=stateNext;
			isEnterState=true;
		}//state transition

	}//loop

	/// <summary>
	/// Has no entry check and sets stateNext itself, so it runs for exactly one frame.
	/// </summary>
	void StartGame(){
		
		gbContr.Begin();
		enemy.WaitToIdle();
		stateNext=State.Play;

	}

	void GameOver(){
		if(isEnterState){
			audioBGM.Stop();
			if(googleAds && tutorial==null){
				googleAds.ShowInterstitial();
			}
			gbContr.Stop();
			gbContr.StopAllBlockButtons();
			gbContr.StopAllAttackButtons();
			// Reports the number of enemies cleared: dying to the level 4 enemy reports 3.
			uiGameOver.Show(enemy.GetLevel()-1,lootContr.GetAmount());
			enemy.EnterLaugh();
			gameData.UpdatePlayerData();
		}
	}

	void NextStage(){
		if(isEnterState){
			nextStage.Show(enemy.GetLevel());

			if(tutorial){
				tutorial.Next();
			}
		}
		//enemy enters appear itself
	}

	void EnemyDead(){
		if(isEnterState){
			gbContr.Stop();
			gbContr.StopAllBlockButtons();
			// Invoke runs on scaled time, so a pause with timeScale 0 holds back the move to
			// NextStage.
			Invoke("EnterNextStage",1f);
			player.StopBlocking();

			koCount++;
			txtKo.text=koCount.ToString();
		}
	}

	void ReadyGo(){
		if(isEnterState){
			enemy.EnterAppear();
			rdyGoComp.BeginReadyGo();
			audioReadyFight.Play();
		}
	}

	void Paused(){

	}

	void Finish(){

		if(isEnterState){
			gbContr.Stop();
		}

	}

	void Play(){

		// Enemy death is checked first, so when both sides run out of health together, the round
		// counts as won.
		if(enemy.GetHealthPointCurr()<1){
			stateNext=State.EnemyDead;
		}else if(player.IsOutOfHealth()){
			stateNext=State.GameOver;
			audioPlayerDeath.Play();
		}

		// Runs every frame while in Play against the level 3 enemy of the tutorial.
		if(tutorial && enemy.GetLevel()==3){
			player.BuildEx(0);
		}

	}

	public void EnterReadyGo(){
		stateNext=State.ReadyGo;
	}
	void EnterNextStage(){
		stateNext=State.NextStage;
	}
	public void EnterStartGame(){
		stateNext=State.StartGame;
	}

	public void PauseGame(){
		
		Time.timeScale=0;
		// Only the first of repeated pause calls saves the states, so Paused is never saved as the
		// state to resume. A transition still pending at pause time stays pending and is applied
		// after resuming.
		if(stateNext!=State.Paused){
			stateCurrPaused=stateCurr;
			stateNextPaused=stateNext;
		}
		stateNext=State.Paused;
		uiPnlPaused.Show();

	}

	public void ResumeGame(){
		// Resuming returns to the state active before pausing, without entering it again.
		stateCurr=stateCurrPaused;
		stateNext=stateNextPaused;
		Time.timeScale=1;
	}

	public void ToMenu(){
		// GameOver has already recorded the round.
		if(stateCurr!=State.GameOver){
			gameData.UpdatePlayerData();
		}
		FindObjectOfType<SceneTransistor>().FadeToScene("menu",true);
	}

	//Helpers

	public bool isPlay(){
		return stateCurr==State.Play;
	}

	public int GetKoCount(){
		return koCount;
	}

}
