/*
 * Owns the letter grid, score, countdown and hints. shuffleGrid picks one of the fixed words and
 * lays its letters along a path of adjacent blocks on a 4 by 4 grid. It fills every other block
 * from a shuffled alphabet and keeps the path's blocks so that hints can highlight them. StartGame
 * resets the state and starts a once-per-second tick that calls the button manager when time
 * reaches zero. The static instance is set in Awake and is used by the draw handler and the score
 * screens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class MRGridManager : MonoBehaviour {

	public static MRGridManager mGridInstance;

	[HideInInspector]
	public MRBlockManager[] mBlockArr;
	[HideInInspector]
	public List<char> mConsonent = new List<char>() {'A','B','C','D','E','F','G','H','I','J','K','L','M','N','O','P','Q','R','S','T','U','V','W','X','Y','Z'};
	[HideInInspector]
	public List<string> FixedWords = new List<string>() {"CALRORIA","KESAR","BADAM","MILK"};
	[HideInInspector]
	public int Score;
	[HideInInspector]
	public int mTime = 120;
	private List<MRBlockManager> mAwesomeBlockArr;

	public Text mTimeTxt;
	public Text mScoreTxt;
	public Text mWordDisplay;
	public Text mFixedWordDisplay;
	public Text mAwesomeWordDisplay;
	public Image Bubble;
	public Text mHintsLeftTxt;
	public GameObject mCharImg;
	public GameObject mCHarHintImg;
	private int mHintsLeft = 3;

	public Animator mPopup;

	void Awake(){
		mGridInstance = this;
		// Child order fixes each block's index; GetNextWordNum treats indices as rows of 4 across
		// 16 blocks.
		mBlockArr = GetComponentsInChildren<MRBlockManager> ();
		mAwesomeBlockArr = new List<MRBlockManager>();
	}
	public void StartGame(){
		MRButtonManager.btnManager.gamePanel.SetActive (true);
		MRButtonManager.btnManager.PausePanel.SetActive (false);
		Bubble.gameObject.SetActive (false);
		
		mWordDisplay.text = string.Empty;

		shuffleGrid ();
		Score = 0;
		mTime = 120;
		mHintsLeft = 3;
		HideHint ();
		mHintsLeftTxt.text = "HINTS LEFT : " + mHintsLeft;
		mScoreTxt.text = "AWESOME SCORE : " + Score.ToString ();
		InvokeRepeating ("timerTick", 0, 1);
	}


	public void shuffleGrid(){

		mAwesomeBlockArr.Clear ();

		// The upper bound is exclusive, so the index is 0 to 3, covering the four fixed words.
		string AwesomeWord = FixedWords [UnityEngine.Random.Range (0, 4)];
		mAwesomeWordDisplay.text = AwesomeWord;

		char[] ArrAwesomeWord = AwesomeWord.ToCharArray ();

		foreach (MRBlockManager block in mBlockArr) {
			block.character.text = string.Empty;		
		}

		int lastChar = UnityEngine.Random.Range (0, mBlockArr.Length);

		mBlockArr [lastChar].character.text = ArrAwesomeWord [0].ToString ();
		mAwesomeBlockArr.Add (mBlockArr [lastChar]);

		// Each following letter goes to an empty neighbour of the previous one, so the word can be
		// traced as one connected drag.
		for (int i=1; i<AwesomeWord.Length; i++) {
			int nextChar = GetNextWordNum (lastChar);
			mBlockArr [nextChar].character.text = ArrAwesomeWord [i].ToString ();
			mAwesomeBlockArr.Add (mBlockArr [nextChar]);
			lastChar = nextChar;
		}

		shuffle (mConsonent);

		// Filler uses the alphabet entry at the block's own index, so the list must hold at least
		// as many letters as there are blocks; it holds 26 for 16 blocks.
		for (int j=0; j<mBlockArr.Length; j++) {
			if (mBlockArr [j].character.text == string.Empty) {
				mBlockArr [j].character.text = mConsonent [j].ToString ();
			}
		}
	}

	/// <summary>
	/// Tries right, down, left, then up. Right is refused when the next index is a multiple of 4,
	/// for example 3 to 4, because that would wrap onto the next row. If no neighbour is empty it
	/// returns 0.
	/// </summary>
	private int GetNextWordNum(int currentNum){

		if ((currentNum + 1) % 4 != 0 && mBlockArr[(currentNum+1)].character.text == string.Empty) {
			return currentNum+1;
		}else if( (currentNum+4) <=15 && mBlockArr[(currentNum+4)].character.text == string.Empty){
			return (currentNum+4);
		}else if( currentNum%4 !=0 && mBlockArr[(currentNum-1)].character.text == string.Empty){
			return (currentNum-1);
		}else if( (currentNum-4) >= 0 && mBlockArr[(currentNum-4)].character.text == string.Empty){
			return (currentNum-4);
		}
		Debug.Log ("I failed Maths");
		return 0;
	}

	/// <summary>
	/// In-place Fisher–Yates shuffle; the integer Random.Range excludes its upper bound, so each
	/// swap partner comes from i to Count-1.
	/// </summary>
	public static void shuffle(List<char> ids) {
		for (var i = 0; i < ids.Count; i++) {
			var temp = ids[i];
			var randomIndex = UnityEngine.Random.Range(i, ids.Count);
			ids[i] = ids[randomIndex];
			ids[randomIndex] = temp;
		}
	}
	/// <summary>
	/// The time is shown before it is decremented, so with mTime at 120 the first tick shows 02:00,
	/// and 65 shows 01:05.
	/// </summary>
	void timerTick(){
		string minutes = Mathf.Floor (mTime / 60).ToString ("00");
		string seconds = Mathf.Floor (mTime % 60).ToString ("00");
		mTimeTxt.text = "TIME  LEFT: " + minutes + ":" + seconds;
		mTime--;
		if (mTime == 0) {
			MRButtonManager.btnManager.gameOverScreen ();
		}
	}

	public void hintClicked(){

		if (mHintsLeft <=0) {
			return;		
		}
			
		mHintsLeft--;
		mCharImg.SetActive (false);
		mCHarHintImg.SetActive (true);
		mHintsLeftTxt.text = "HINTS LEFT : " + mHintsLeft;
		foreach (MRBlockManager block in mAwesomeBlockArr) {
			block.image.color = new Color(1,1,0,0.5f);		
		}
		// HideHint cancels any pending call, so an early hide from a new press doesn't leave a
		// stale timer behind.
		Invoke ("HideHint",2);
	}

	public void HideHint(){

		CancelInvoke ("HideHint");
		foreach (MRBlockManager block in mAwesomeBlockArr) {
			block.image.color = Color.white;		
		}
		mCharImg.SetActive (true);
		mCHarHintImg.SetActive (false);
	}


}
