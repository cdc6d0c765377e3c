/*
 * Holds the scene references and coroutines for the post-run screen: reward coin showers, the
 * prize box, the achievement and Kubok pop-ups, the share buttons and the replay button's fade-in.
 * The class is not a MonoBehaviour, so its IEnumerator methods run only when a MonoBehaviour
 * starts them as coroutines. While they run, the coroutines set flags such as
 * isPrizeOrVideoEnabled, isLinePulsing and isInterstitialVisible. They reach sound, ads, gameplay
 * and save data through Collector.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Rebriefing{

	public bool isLinePulsing = true;
	public TextMesh timeForPrizeText;
	public bool isLineVisible = false;
	public GameObject prizeButton;
	public GameObject videoButton;

	public bool isPrizeOrVideoEnabled=true;

	public bool isVideoPressed = false;
	public GameObject transitionCoin;
	public Transform rewardCoinEmitter;
	public Transform prizeCoinEmitter;
	public Transform rewardCoinsDestination;

	public GameObject AchievementIcon;
	public GameObject BigAchievementIcon;
	public GameObject KubokIcon;

	public GameObject StarShineObject;
	public GameObject starPivot;
	public GameObject confettiParticles;
	public GameObject eventRepeater;

	public float coinRndX, coinRndY;

	public GameObject prizeCoin;
	public GameObject coinsInBox;
	public Transform prizeCoinCreationPoint;

	public SpriteRenderer prizeModelStarshine;

	public Animation prizeHandsAnimation;
	public Animation prizeAnimation;

	/// <summary>
	/// Prize_Init sets this to coinsPerPrize (20); coinsPerPrizeTouch is exposed only through
	/// CoinsPerPrizeTouch.
	/// </summary>
	public int prizeCoinsLeft = 0;
	int coinsPerPrize = 20;
	int coinsPerPrizeTouch = 15;
	public bool isPrizeOpened = false;

	public int CoinsPerPrizeTouch() {
		return coinsPerPrizeTouch;
	}

	public bool  isInterstitialVisible = false;
	public Transform noAdsButtonTextPivot;
	public Transform noAdsOfferTextPivot;
	public Transform rateusTextPivot;
	public Button2D replayButton;
	public SpriteRenderer ads_black_screen;

	public bool  isRateUsVisible = false;
	public SpriteRenderer rate_black_screen;
	public SpriteRenderer rate_image;
	public SpriteRenderer rate_accept;
	public SpriteRenderer rate_decline;

	[Header("Sharing")]
	public SpriteRenderer shareButton;
	public SpriteRenderer shareMinimizeButton;
	public SpriteRenderer nativeShareButton;
	public SpriteRenderer ios_share_facebook;
	public SpriteRenderer ios_share_twitter;
	public SpriteRenderer android_share_twitter;
	public SpriteRenderer android_share_instagram;

	public GameObject[] characters;
	public int indexOfCharacters = 0;
	public int timerOfCharacters = 0;

	public GameObject noAdsButtonPivot;

	public Animation noAdsAnimationComponent;
	public Animation noAdsPopupAnimationComponent;

	public TextMesh noAdsPriseText;

	public void NoAds_Button_Popdown() {
		noAdsAnimationComponent.Play("popdown");
	}

	//-----------------------------------------Prize Cave & Rewards

	public void Prize_Init(){
		// Resets the box to full and closed; Show_Prize_Coroutine calls this before anything else.
		prizeCoinsLeft = coinsPerPrize;
		isPrizeOpened = false;
		coinsInBox.SetActive (true);
	}

	//--------- Rewards
	public void Create_Reward_Coin(){
		// Both coin creators spawn the same transitionCoin prefab and differ only in the emitter
		// used.
		MonoBehaviour.Instantiate(transitionCoin, rewardCoinEmitter.position, Quaternion.identity);
	}

	public void Create_Prize_Coin(){
		MonoBehaviour.Instantiate(transitionCoin, prizeCoinEmitter.position, Quaternion.identity);
	}

	public IEnumerator Show_NoAds_Button_Coroutine () {

		yield return new WaitForSeconds(.3f);

		noAdsButtonPivot.SetActive(true);

	}

	public IEnumerator Activate_Replay_Button_Coroutine ( float delay) {

		yield return new WaitForSeconds(delay);

		replayButton.isInactive = false;
		isInterstitialVisible = false;

		Color col = ads_black_screen.color;
		// Alpha drops by 10 per second, so a fully opaque screen fades in about 0.1 s; it may end
		// slightly below zero before the object is deactivated.
		while ( col.a > 0.0f ) {
			col.a -= Time.deltaTime * 10.0f;
			ads_black_screen.color = col;
			yield return null;
		}

		ads_black_screen.gameObject.SetActive (false);
	}

	public IEnumerator Force_Activate_Replay_Button_Coroutine () {

		// Same as Activate_Replay_Button_Coroutine, without the initial delay.
		replayButton.isInactive = false;
		isInterstitialVisible = false;

		Color col = ads_black_screen.color;
		while ( col.a > 0.0f ) {
			col.a -= Time.deltaTime * 10.0f;
			ads_black_screen.color = col;
			yield return null;
		}

		ads_black_screen.gameObject.SetActive (false);
	}

	public IEnumerator Share_Buttons_Show_Coroutine () {

		//--- Share Button Machine
		shareButton.gameObject.SetActive(false);
		shareMinimizeButton.gameObject.SetActive(true);

		// Buttons appear 0.04 s apart, and Share_Buttons_Hide_Coroutine removes them in reverse
		// order.
		float interval = .04f;

		nativeShareButton.gameObject.SetActive(true);
		yield return new WaitForSeconds(interval);

		android_share_instagram.gameObject.SetActive(true);
		yield return new WaitForSeconds(interval);

		android_share_twitter.gameObject.SetActive(true);
		yield return null;
	}

	public IEnumerator Share_Buttons_Hide_Coroutine () {

		//--- Share Button Machine
		shareButton.gameObject.SetActive(true);
		shareMinimizeButton.gameObject.SetActive(false);

		float interval = .04f;

		android_share_twitter.gameObject.SetActive(false);
		yield return new WaitForSeconds(interval);

		android_share_instagram.gameObject.SetActive(false);
		yield return new WaitForSeconds(interval);

		nativeShareButton.gameObject.SetActive(false);
		yield return null;
	}

	public IEnumerator RewardCoins_Coroutine(int _coins) {

		Debug.Log ((Collector.GameComponent.amountOfCoinsForVideo).ToString());

		isLinePulsing = false;

		int coinsLeft = _coins;
		float interval = 0.05f;

		float timer = interval;

		// Spawns one coin every 0.05 s, plus the frame yielded after each spawn, so 10 coins take
		// at least 0.5 s. Zero or negative input skips straight to the tail below.
		while (coinsLeft > 0) {

			while ( timer > 0 ){

				timer -= Time.deltaTime;

				yield return null;
			}

			Create_Reward_Coin();

			timer = interval;
			coinsLeft--;

			yield return null;
		}

		// Waits 0.2 s after the last coin before the line hides and the data is saved and backed
		// up.
		timer = .2f;

		while ( timer > 0 ){
			timer -= Time.deltaTime;
			yield return null;
		}

		Collector.GameplayComponent.Rebriefing_Present_Line_Hide();

		Collector.soundComponent.Play_Coin_Get();

		Collector.GameComponent.GameData_SaveGameData();
		Collector.GameComponent.GameData_BackupGameData();
	}

	public IEnumerator ShowAchievement_Coroutine( bool showStar ) {
		
		// Blocks prize and video actions until the star pop finishes at the end of this coroutine.
		isPrizeOrVideoEnabled=false;

		confettiParticles.SetActive(true);
		StarShineObject.SetActive(true);
		starPivot.transform.localScale = Vector3.zero;

		if (showStar) {	AchievementIcon.SetActive(true);
		} else {		BigAchievementIcon.SetActive(true);		}

		float scale = 0;

		yield return new WaitForSeconds(.5f);

		Collector.soundComponent.Play_Achievement();

		// Grows at 10 per second until the scale reaches 1.24 or more, overshooting by up to one
		// frame's step; at 60 fps it ends at about 1.33.
		while ( scale < 1.24f ){
			if ( scale > 1.3f)	{
				scale = 0;
				starPivot.transform.localScale = new Vector3(scale, scale, scale);}
			scale += Time.deltaTime*10f;
			starPivot.transform.localScale = new Vector3(scale, scale, scale);
			yield return null;
		}

		// Clamps the overshoot to 1.24, then shrinks at 2 per second until the scale is 1 or less,
		// never below 0.9; at 60 fps this takes about 8 frames.
		while ( scale > 1f ){
			if ( scale > 1.24f ) {
				scale = 1.24f;
				starPivot.transform.localScale = new Vector3(scale, scale, scale);
			}
			scale -= Time.deltaTime*2f;

			if (scale < .9f)	scale = .9f;

			starPivot.transform.localScale = new Vector3(scale, scale,scale);
			yield return null;
		}

		isPrizeOrVideoEnabled=true;

		Debug.Log ("Star icon");
	}

	/// <summary>
	/// Same pop as ShowAchievement_Coroutine but with the Kubok icon, and it leaves
	/// isPrizeOrVideoEnabled untouched.
	/// </summary>
	public IEnumerator ShowKubok_Coroutine() {
		
		confettiParticles.SetActive(true);
		StarShineObject.SetActive(true);
		KubokIcon.SetActive(true);
		starPivot.transform.localScale = Vector3.zero;
		
		
		float scale = 0;
		
		yield return new WaitForSeconds(.5f);
		
		Collector.soundComponent.Play_Achievement();
		scale = 0;
		while ( scale < 1.24f ){
			if ( scale > 1.3f)	{
				scale = 0;
				starPivot.transform.localScale = new Vector3(scale, scale, scale);}
			scale += Time.deltaTime*10f;
			starPivot.transform.localScale = new Vector3(scale, scale, scale);
			yield return null;
		}
		
		while ( scale > 1f ){
			if ( scale > 1.24f ) {
				scale = 1.24f;
				starPivot.transform.localScale = new Vector3(scale, scale, scale);
			}
			scale -= Time.deltaTime*2f;
			
			if (scale < .9f)	scale = .9f;
			
			starPivot.transform.localScale = new Vector3(scale, scale,scale);
			yield return null;
		}

	}

	//----prize
	public IEnumerator Show_Prize_Coroutine(){

		// Timeline: confetti and refill start at once, the falling sound and box at 0.3 s, the
		// half-visible starshine at 0.5 s, the hands popup at 0.8 s and the "poping" clip at 1.1
		// s.
		confettiParticles.SetActive( true );

		Prize_Init();
		yield return new WaitForSeconds(.3f);

		Collector.soundComponent.Play_Prize_Falling();
		prizeAnimation.gameObject.SetActive(true);

		prizeModelStarshine.color = new Color(1f,1f,1f,0);

		yield return new WaitForSeconds(.2f);

		prizeModelStarshine.color = new Color(1f,1f,1f,.5f);

		yield return new WaitForSeconds(.3f);

		prizeHandsAnimation.gameObject.SetActive(true);
		prizeHandsAnimation.Play("popup");

		yield return new WaitForSeconds(.3f);

		prizeHandsAnimation.Play("poping");
	}

	public bool Line_Show() {

		// The video button shows only when both ad checks pass; the return value reports this, and
		// isLineVisible is left unchanged.
		if (  Collector.adsServiceComponent.Check_Timer_For_Video() && Collector.adsServiceComponent.Is_Rewarded_Video_Ready()
		   ) {
			videoButton.SetActive(true);
			return true;
		}
		return false;
	}

	public void Hide_Buttons() {
		prizeButton.SetActive(false);
		videoButton.SetActive(false);
		isLineVisible = false;
	}

	public void Add_Coin() {
		// Adds one coin to the stored total and refreshes the UI without saving;
		// RewardCoins_Coroutine saves at its end.
		Collector.GameComponent.gameData.coins++;
		Collector.GameComponent.Refresh_Coins_UI();

		Collector.soundComponent.Play_Coin_Counting();
	}
}
