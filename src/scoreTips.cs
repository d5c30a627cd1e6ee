/*
 * Runs the end-of-level tally. startCalc turns the remaining time, checkpoints and damage into
 * target points and gold, then starts UpdateScore, which re-invokes itself to step score, gold and
 * a countdown toward those targets. Update watches for the score reaching its target, snaps every
 * value to it, and calls getStars once to pay the level bonus, set stars, report and save. Start
 * must have parsed levelId before startCalc runs, since both the multiplier and the bonus depend
 * on it.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.UI;

public class scoreTips : MonoBehaviour {

	public RectTransform score3DText;
	public RectTransform timer3DText;
	public RectTransform gold3DText;
	public RectTransform finishText;
	public Text buttons;
	public RectTransform bonusComp;
	public float timer;
	public int damageLeft;
	public int waypointCount;
	public MonoBehaviour deneme;


	/// <summary>
	/// Gold shown so far during the count; getStars reads it for the payout and the star thresholds
	/// after Update snaps it to totalGold.
	/// </summary>
	private float collectedGold;
	public int totalPoint;
	public int totalGold;
	public float score;
	/// <summary>
	/// Score added per UpdateScore tick; Update briefly makes it negative to pull back an
	/// overshoot, and it is zeroed at the end.
	/// </summary>
	public float secondDelay;
	public float secondGold;
	/// <summary>
	/// Phase flag: 0 while counting, 1 once the target is reached, 2 after getStars has run, so the
	/// payout happens only once.
	/// </summary>
	public int startGold;
	public float oldTTimer;
	public bool startCounter;
	/// <summary>
	/// Once true, UpdateScore stops rescheduling itself.
	/// </summary>
	public bool endCounter;

	private int stars;
	private int levelId;
	private string currentLevel = string.Empty;
	/// <summary>
	/// UpdateScore runs every time/10 seconds and lowers timer by oldTTimer*time per tick, capped
	/// at 1.
	/// </summary>
	public float time = 0.03f;
	/// <summary>
	/// Per-checkpoint cap; calcScore overwrites it with limit times checkpoints, so a second
	/// startCalc on the same instance passes the enlarged value.
	/// </summary>
	public int scoreLimit = 9000;

	void Update(){
		if (!startCounter)
			return;

		if (startCounter){
			if (score >= totalPoint){
				endCounter = true;
				if(score > totalPoint){
					// Example: with totalPoint 3000 and score 3040, secondDelay becomes -40 and
					// one tick lands on 3000; the next frame takes the equal branch.
					secondDelay = totalPoint-score;
					UpdateScore();
				}else if((int)score >= totalPoint){
					timer = 0;
					score = totalPoint;
					startGold = 1;
				}

			}else if(score < totalPoint){
				// If counting has stopped with the score still below target, one tick adds the
				// whole totalPoint.
				if(endCounter && startGold == 0){
					secondDelay = totalPoint;
					UpdateScore();
				}
			}else if(timer < 0.01f){
				timer = 0;
			}


			// Finishing runs in the same frame: the zeroed rates make this UpdateScore only
			// refresh the text, and endCounter keeps it from rescheduling.
			if (startGold == 1){
				secondGold = 0;
				secondDelay = 0;
				collectedGold = totalGold;
				score = totalPoint;
				UpdateScore();
				getStars();
				startGold = 2;
				startCounter = false;
			}else if(startGold == 2){
				startCounter = false;
				return;
			}


			// Rewritten every counting frame, including the finishing one; only "Level 100" gets
			// the back-to-first label.
			finishText.GetComponent<Text>().text = mainLang.gL("lvlSuccess","Congratulations! lvl Successfully Completed!").Replace("lvl",currentLevel);

			if(currentLevel == "Level 100"){
				buttons.text = mainLang.gL("backFirst","Back First"); 
			}else{
				buttons.text = mainLang.gL("nextLevel","Next Level"); 
			}

			timer3DText.GetComponent<Text>().text = mainLang.gL("scoreTime","Time : xx").Replace("xx",((int)timer).ToString());
		}
	}

	private void getStars(){
		// Bonus per band of levelId: up to 10 gives 10, 11–19 give 20, then +10 per decade up to
		// 100 from 90. Example: level 15 with 60 collected gold adds 80 gold and two stars.
		int goldForGame = PlayerPrefs.GetInt("PlayerGold");

		int gForLevels = 0;
		if(levelId <= 10){
			gForLevels = 10;
			goldForGame += 10;
		}else if(levelId > 10 && levelId < 20){
			gForLevels = 20;
			goldForGame += 20;
		}else if(levelId >= 20 && levelId < 30){
			gForLevels = 30;
			goldForGame += 30;
		}else if(levelId >= 30 && levelId < 40){
			gForLevels = 40;
			goldForGame += 40;
		}else if(levelId >= 40 && levelId < 50){
			gForLevels = 50;
			goldForGame += 50;
		}else if(levelId >= 50 && levelId < 60){
			gForLevels = 60;
			goldForGame += 60;
		}else if(levelId >= 60 && levelId < 70){
			gForLevels = 70;
			goldForGame += 70;
		}else if(levelId >= 70 && levelId < 80){
			gForLevels = 80;
			goldForGame += 80;
		}else if(levelId >= 80 && levelId < 90){
			gForLevels = 90;
			goldForGame += 90;
		}else if(levelId >= 90){
			gForLevels = 100;
			goldForGame += 100;
		}

		bonusComp.GetComponent<Text>().text = mainLang.gL("lvlBonus","Level Bonus xx Gold!").Replace("xx",gForLevels.ToString());

		goldForGame += (int)collectedGold;

		// stars starts at 0, so one call can fire several triggers in a row; only star_1 marks the
		// level completed.
		if (collectedGold > 25 && stars < 1){
			transform.GetComponentInParent<Animator>().SetTrigger("star_1");
			MadLevelManager.MadLevelProfile.SetCompleted(currentLevel,true);
			MadLevelManager.MadLevelProfile.SetLevelBoolean(currentLevel,"star_1",true);
			stars = 1;
		}

		if (collectedGold > 50 && stars < 2){
			transform.GetComponentInParent<Animator>().SetTrigger("star_2");
			MadLevelManager.MadLevelProfile.SetLevelBoolean(currentLevel,"star_2",true);
			stars = 2;
		}

		if (collectedGold > 75 && stars < 3){
			transform.GetComponentInParent<Animator>().SetTrigger("star_3");
			MadLevelManager.MadLevelProfile.SetLevelBoolean(currentLevel,"star_3",true);
			stars = 3;
		}

		if(collectedGold > 25){
			if(trackingService.Instance != null){
				trackingService.finishLevel(currentLevel,"success stars : " + stars);
			}
		}else{
			if(trackingService.Instance != null){
				trackingService.finishLevel(currentLevel,"no stars");
			}
		}

		OneSignal.SendTag(currentLevel,"true success stars : " + stars);

		transform.GetComponentInParent<Animator>().SetTrigger("getBonus");

		// Written once, after the bonus and collected gold are both added.
		// Saved at once, since on the next start a save file whose gold differs replaces it.
		PlayerPrefs.SetInt("PlayerGold",goldForGame);
		saveGame.Save(false);
	}

	public void nextLevel(){
		// After level 100 the next load is "Level 1".
		if(levelId == 100){
			levelId = 0;
		}

		saveGame.Save(false);
		MadLevelManager.MadLevel.LoadLevelByName("Level "+ (levelId+1).ToString());
		// Shows a cached Chartboost interstitial; otherwise it requests one for later and shows
		// the UM_AdManager ad instead.
		if(ChartboostSDK.CBExternal.checkInitialized() && ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.GameScreen)) {
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.GameScreen);
		}else{
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameScreen);
			UM_AdManager.ShowInterstitialAd();
		}
	}

	/// <summary>
	/// The level multiplier falls from 1.5 in early levels to 1.1 from level 70 on.
	/// </summary>
	public void startCalc(){
		// Within the fall: 11–29 use 1.4, 30s 1.3, 40s 1.24, 50–69 1.15.
		float levelMultiplier = 1;
		if (levelId <= 10){
			levelMultiplier = 1.50f;
		}else if(levelId > 10 && levelId < 20){
			levelMultiplier = 1.40f;
		}else if(levelId >= 20 && levelId < 30){
			levelMultiplier = 1.40f;
		}else if(levelId >= 30 && levelId < 40){
			levelMultiplier = 1.30f;
		}else if(levelId >= 40 && levelId < 50){
			levelMultiplier = 1.24f;
		}else if(levelId >= 50 && levelId < 60){
			levelMultiplier = 1.15f;
		}else if(levelId >= 60 && levelId < 70){
			levelMultiplier = 1.15f;
		}else{
			levelMultiplier = 1.10f;
		}

		if(ChartboostSDK.CBExternal.checkInitialized() && !ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.GameScreen)) {
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameScreen);
		}

		// Example: 40 s left, 5 checkpoints, 80 damage left, level 5 (1.5) give 3840 points.
		totalPoint = calcScore((int)timer,waypointCount,damageLeft,scoreLimit,levelMultiplier);
		// Integer division: 3840 / 25 = 153 gold.
		totalGold = totalPoint / 25;
		// Dividing by the starting timer makes the count last about that many ticks when each tick
		// lowers timer by 1. Example: 3840 / 40 = 96 points per tick.
		secondDelay = totalPoint / timer;
		secondGold = totalGold / timer;

		oldTTimer = timer;
		startCounter = true;
		transform.GetComponentInParent<Animator>().SetBool("finishedGame",true);

		Invoke("UpdateScore", time/10);
	    // The selected car is held still while the tally runs.
	    InGameCarChooser.selectedCar.GetComponent<EVP.RigidbodyPause>().pause = true;
	}
		
	/// <summary>
	/// Once called, it keeps re-invoking itself.
	/// </summary>
	void denemeci(){
		Invoke("denemeci",0.0001f);
	}

	void UpdateScore (){
		score += secondDelay;
		if (timer > 0.01f){		
			// Example: oldTTimer 20 gives a step of 0.6; 40 gives 1.2, capped to 1.
			float t = oldTTimer * time > 1 ? 1 : oldTTimer * time;
			timer -= t;
		}

		if(ChartboostSDK.CBExternal.checkInitialized() && !ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.GameScreen)) {
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameScreen);
		}

		collectedGold += secondGold;
		gold3DText.GetComponent<Text>().text = mainLang.gL("scoreGold","Gold : xx").Replace("xx",((int)collectedGold).ToString());
		score3DText.GetComponent<Text>().text = mainLang.gL("scorePoint","Score : xx").Replace("xx",((int)score).ToString());
		if(endCounter == false){
			Invoke("UpdateScore", time/10);
		}
	}

	/// <summary>
	/// Same refresh as UpdateScore, without moving the score or timer and without rescheduling.
	/// </summary>
	void UpdateGold(){
		collectedGold += secondGold;
		gold3DText.GetComponent<Text>().text = mainLang.gL("scoreGold","Gold : xx").Replace("xx",((int)collectedGold).ToString());
		score3DText.GetComponent<Text>().text = mainLang.gL("scorePoint","Score : xx").Replace("xx",((int)score).ToString());
	}

	void AddScoreForBonusArea(){
		score++;
	}

	/// <summary>
	/// Each second left is worth 3.3 and each damage point 4.75, all times checkpoints. Example:
	/// 40*3.3 + 80*4.75 = 512, times 5 is 2560, under the cap of 45000.
	/// </summary>
	public int calcScore(int seconds,int checkpoint,int damageleft,int limit,float level = 1){
		float damageWeight = 4.75f;
		float timeWeight = 3.3f;
		scoreLimit = limit * checkpoint;
		limit = scoreLimit;
		float skor = (seconds * timeWeight)+(damageleft * damageWeight);
		skor *= checkpoint;
		// The cap applies before the level multiplier, so the result can reach
		// limit*checkpoint*level.
		if ((int)skor >= limit){
			skor = limit;
		}
		skor *= level;
		return (int)skor;
	} 

	void GameOver (){
		// A missing highScore key reads as 0.
		if (score > PlayerPrefs.GetInt("highScore")){
			PlayerPrefs.SetInt("highScore",(int)score);
		}
	}

	void Awake (){
		if (MadLevelManager.MadLevel.arguments == "FreeModeActive"){
			// The disabled component gets no Start or Update in free mode.
			gameObject.GetComponent<scoreTips>().enabled = false;
		}
	}


	// Use this for initialization
	void Start () {
		currentLevel = MadLevelManager.MadLevel.currentLevelName;
		// int.Parse throws if the scene name is not "Level " followed by a number.
		levelId = int.Parse(currentLevel.Replace("Level ",string.Empty));
	}

	public void fakof(){
		Time.timeScale = 0.01f;
	}
}
