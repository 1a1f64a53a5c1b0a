/*
 * Runs a 4x4 placement puzzle. OnGameStart collects the sixteen MCBlockManager children, clears
 * them, resets the 300-second timer and three hints, and starts timerTick once a second. Each drop
 * from MCTouchHandlerScript sets correctBlock and calls checkGrid. checkGrid has checkRow and
 * checkColumn collect full lines that hold a repeated id, paints those red, and calls checkWin
 * only when none are found. Blocks are addressed as row * 4 + column, so the child order must run
 * row by row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class MCGridManager : MonoBehaviour {

	/// <summary>
	/// Set in Start; MCTouchHandlerScript and MCWinScoreManager reach the grid through it.
	/// </summary>
	public static MCGridManager mGridInstance;

	[HideInInspector]
	public MCBlockManager[] mBlockArr;
	/// <summary>
	/// Indices of the rows and columns that checkGrid found full but holding a repeated id; rebuilt
	/// on every check.
	/// </summary>
	List<int> rowsToMark;
	List<int> columnsToMark;

	public Text mTimeTxt;
	public Text mHintsLeftTxt;
	/// <summary>
	/// Seconds left; timerTick shows it and counts it down, and MCWinScoreManager divides by it for
	/// the score.
	/// </summary>
	public int mTime;

	public int mHintsLeft;
	public Image mPlayerOne;
	public Image mPlayerTwo;
	public bool mHintImageOn;

	public Animator mPopup;
	public Animator mWinPopup;

	void Start (){
		mGridInstance = this;
		// The lists are created here, so OnGameStart, which clears them, must run after Start.
		rowsToMark = new List<int> ();
		columnsToMark = new List<int> ();
	}

	public void OnGameStart(){
		mTime = 300;
		mHintsLeft = 3;
		mHintImageOn = false;
		rowsToMark.Clear ();
		columnsToMark.Clear ();
		mBlockArr = this.GetComponentsInChildren<MCBlockManager> ();
		for (int i = 0; i < mBlockArr.Count (); ++i) {
			mBlockArr [i].setImage (0);
			mBlockArr [i].image.color = Color.white;
		}
		mHintsLeftTxt.text = "HINTS LEFT : " + mHintsLeft;
		mPopup.gameObject.SetActive(true);
		// Cancelling first keeps a restarted game from running two timers; the first tick fires at
		// once and shows 05:00.
		CancelInvoke ("timerTick");
		InvokeRepeating ("timerTick", 0f, 1f);
		// mHintImageOn was set false above, so the first player image is the one shown here.
		if (mHintImageOn) {
			mPlayerOne.gameObject.SetActive (false);
			mPlayerTwo.gameObject.SetActive (true);
		} else {
			mPlayerOne.gameObject.SetActive (true);
			mPlayerTwo.gameObject.SetActive (false);
		}
	}

	public void checkGrid(){
		// Every block is reset to white first, so a line that no longer breaks the rules loses its
		// red.
		rowsToMark.Clear ();
		columnsToMark.Clear ();
		for (int i = 0; i < 4; ++i) {
			for (int j = 0; j < 4; ++j) {
				mBlockArr [i * 4 + j].image.color = Color.white;
			}
		}
		for (int i = 0; i < 4; ++i) {
			checkRow (i);
			checkColumn (i);
		}
		if (rowsToMark.Count == 0 && columnsToMark.Count == 0) {
			checkWin ();
		} else {
			for (int rows = 0; rows < rowsToMark.Count; ++rows) {
				for (int j = 0; j < 4; ++j) {
					mBlockArr [rowsToMark [rows] * 4 + j].image.color = Color.red;
				}
			}
			for (int i = 0; i < columnsToMark.Count; ++i) {
				for (int j = 0; j < 4; ++j) {
					mBlockArr [j * 4 + columnsToMark [i]].image.color = Color.red;
				}
			}
		}
	}

	/// <summary>
	/// A row is faulty only when all four ids are nonzero and one repeats, for example 1, 2, 2, 4.
	/// A full row with four different ids is not marked; if it holds the last dropped block, the
	/// popup animator is triggered. A faulty row that holds that block turns on the dialogue image
	/// instead.
	/// </summary>
	void checkRow(int row){
		bool isFilled = true;
		List <int> eleList = new List<int> ();
		for (int i = 0; i < 4; ++i) {
			int val = mBlockArr [row * 4 + i].mElementId;
			if (val == 0) {
				isFilled = false;
				break;
			}
			eleList.Add (val);
		}
		if (isFilled && eleList.Count == 4) {
			List <int> duplicates = eleList.GroupBy (x =>x).Where (g => g.Count () > 1).Select (y => y.Key).ToList ();
			if (duplicates.Count == 0) {
				isFilled = false;
				if (correctBlock.row == row) {
					mPopup.SetTrigger ("trig");
				}
			} 
			else if(correctBlock.row == row){
				MCDilogueManager.mDialogue.imageOn ();
			}
		} 
		if(isFilled) {
			rowsToMark.Add (row);
		}
	}
	/// <summary>
	/// Same rules as checkRow, applied down column col with index i * 4 + col.
	/// </summary>
	void checkColumn(int col){
		bool isFilled = true;
		List <int> eleList = new List<int> ();
		for (int i = 0; i < 4; ++i) {
			int val = mBlockArr [i * 4 + col].mElementId;
			if (val == 0) {
				isFilled = false;
				break;
			}
			eleList.Add (val);
		}
		if (isFilled && eleList.Count == 4) {
			List <int> duplicates = eleList.GroupBy (x =>x).Where (g => g.Count () > 1).Select (y => y.Key).ToList ();
			if (duplicates.Count == 0) {
				isFilled = false;
				if (correctBlock.column == col) {
					mPopup.SetTrigger ("trig");
				}
			} 
			else if(correctBlock.column == col){
				MCDilogueManager.mDialogue.imageOn ();
			}
		} 
		if(isFilled) {
			columnsToMark.Add (col);
		}
	}

	/// <summary>
	/// Formats the remaining seconds as mm:ss before counting down, e.g. mTime 125 gives 02:05;
	/// when the count reaches zero the game-over panel opens.
	/// </summary>
	void timerTick() {		
		string mins = Mathf.Floor (mTime / 60).ToString ("00");
		string secs = Mathf.Floor (mTime % 60).ToString ("00");
		mTimeTxt.text = "Time : " + mins + ":" + secs;
		--mTime;
		if (mTime == 0) {
			MCButtonManager.mBtnManager.gameoverPanel ();
		}
	}

	/// <summary>
	/// Shows the second player image for one second; when no hints are left, the first image comes
	/// back at once. Otherwise the empty blocks are shuffled so the hint lands on a random one. The
	/// first block with a viable id is filled, a hint is spent and checkWin runs. If no empty block
	/// has a viable id, no hint is spent.
	/// </summary>
	public void hint(){
		mHintImageOn = true;
		mPlayerOne.gameObject.SetActive (false);
		mPlayerTwo.gameObject.SetActive (true);
		Invoke ("resetCharImg", 1f);

		if (mHintsLeft <= 0) {
			mPlayerOne.gameObject.SetActive (true);
			mPlayerTwo.gameObject.SetActive (false);
			return;
		}
		List <int> emptyBlocks = new List<int> ();
		for (int i = 0; i < mBlockArr.Length; ++i) {
			if (mBlockArr [i].mElementId == 0) {
				emptyBlocks.Add (i);
			}
		}
		for (int i = 0; i < emptyBlocks.Count; ++i) {
			var temp = emptyBlocks [i];
			int randomIndex = Random.Range(i, emptyBlocks.Count);
			emptyBlocks [i] = emptyBlocks [randomIndex];
			emptyBlocks [randomIndex] = temp;
		}
		for (int i = 0; i < emptyBlocks.Count; ++i) {
			int viableId = isViable (mBlockArr[emptyBlocks [i]]);
			if (viableId != 0) {
				mBlockArr [emptyBlocks [i]].setImage (viableId);
				--mHintsLeft;
				mHintsLeftTxt.text = "HINTS LEFT : " + mHintsLeft;
				checkWin ();
				break;
			}
		}
	}

	/// <summary>
	/// Tries ids 1 to 4 in order and returns the first that repeats nothing in the block's row and
	/// column, or 0 when all four clash.
	/// </summary>
	int isViable(MCBlockManager block){
		for (int i = 1; i <= 4; ++i) {
			if (checkViableRow (block, i) && checkViableCol (block,i)) {
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Puts id at the block's column, skips empty cells and returns true when no nonzero id
	/// repeats; e.g. row 1, 0, 3, 0 with id 3 at column 1 becomes 1, 3, 3, 0 and returns false.
	/// </summary>
	bool checkViableRow(MCBlockManager block,int id){
		bool isFilled = true;
		List <int> eleList = new List<int> ();
		for (int i = 0; i < 4; ++i) {
			int val = mBlockArr [block.row * 4 + i].mElementId;
			if (i == block.column) {
				val = id;
			}
			if (val != 0) {
				eleList.Add (val);
			}
		}
		if (isFilled) {
			List <int> duplicates = eleList.GroupBy (x =>x).Where (g => g.Count () > 1).Select (y => y.Key).ToList ();
			if (duplicates.Count == 0) {
				isFilled = false;
			} 
		} 
		if(!isFilled) {
			return true;
		}
		return false;
	}

	bool checkViableCol(MCBlockManager block, int id){
		bool isFilled = true;
		List <int> eleList = new List<int> ();
		for (int i = 0; i < 4; ++i) {
			int val = mBlockArr [i * 4 + block.column].mElementId;
			if (i == block.row) {
				val = id;
			}
			if (val != 0) {
				eleList.Add (val);
			}
		}
		if (isFilled) {
			List <int> duplicates = eleList.GroupBy (x =>x).Where (g => g.Count () > 1).Select (y => y.Key).ToList ();
			if (duplicates.Count == 0) {
				isFilled = false;
			} 
		} 
		if(!isFilled) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Once every block is nonzero, hides the popup, plays the win animation and calls win two
	/// seconds later.
	/// </summary>
	void checkWin(){
		bool isFilled = true;
		for (int i = 0; i < mBlockArr.Length; ++i) {
			if (mBlockArr [i].mElementId == 0){
				isFilled = false;
				break;
			}
		}
		if (isFilled) {
			mPopup.gameObject.SetActive (false);
			mWinPopup.SetTrigger ("trig");
			Invoke ("win",2f);
		}
	}

	void win(){
		MCButtonManager.mBtnManager.win ();
	}

	void resetCharImg() {
		mHintImageOn = false;
		mPlayerOne.gameObject.SetActive (true);
		mPlayerTwo.gameObject.SetActive (false);
	}

	[HideInInspector]
	public MCBlockManager correctBlock;
}
