/*
 * Handles the player marker in the maze. onGameStart sizes and places the marker for the current
 * level, resets the flags and starts a one-second countdown. Each frame, Update starts a drag when
 * the left button is pressed over the marker, snaps it back to the start on release, and declares
 * a win when the dragged rect overlaps the level's goal. OnGUI moves the marker with the mouse and
 * draws the start and finish images. Both timer expiry and a win are reported to MMZButtonManager,
 * and MMZWinScore reads mCounterTime to compute the score.
 */
using UnityEngine;
using UnityEngine.UI;

public class MMZPlayerManager : MonoBehaviour 
{
/*
 *Public Variables
 *
 */
		public static MMZPlayerManager mPlayerManager;
		public GUIStyle mStyleOne;
		public GUIStyle mStyleTwo;
		/// <summary>
		/// MMZMazeManager also reads this flag to decide when to test maze pixels.
		/// </summary>
		public bool mDragging = false;
		public Text mTimeLeft;
		/// <summary>
		/// Seconds left: set to 60 at start and lowered by one on each mDecrease tick.
		/// </summary>
		public int mCounterTime;

		public Image mDialogueImage;
		public Text mDialogText;
		public Animator mPopup;
		/// <summary>
		/// Once set, Update, OnGUI, the countdown and the maze pixel test all stop.
		/// </summary>
		public bool mWin = false;
		public Texture finishImage;
		public Texture startImage;

/*
 *Private Variables
 */

		
		private float mLeftMargine;
		/// <summary>
		/// Together with mLeftMargine, these hold the marker's current rect in GUI coordinates,
		/// with y measured from the top.
		/// </summary>
		private float mUpMargine;
		private float mWidth;
		private float mHeight;
		[HideInInspector]
		public Rect maze1End;
		/// <summary>
		/// Holds the marker's start rect. SetPlayerPosition fills in its position, and Reset
		/// returns the marker to it.
		/// </summary>
		private Rect mOGrect = new Rect(0, 0, Screen.width * 22/ 960, Screen.height * 50 / 600);
		private Texture buttonimage;
		
		private void Awake()
		{
				mPlayerManager = this;
		}

	public void onGameStart()
	{
			mCounterTime = 60;
			mTimeLeft.text = "Time left: " + mCounterTime.ToString();

			if(MMZMazeManager.mLevel == 1)
			{
				// Marker size depends on the level; at 960x600, level 1 is 17.6 by 40 and other
				// levels are 30 by 30.
				mOGrect = new Rect(0, 0, Screen.width * 17.6f/ 960,Screen.height* 40/600);
			}
			else
			{
				mOGrect = new Rect(0, 0, Screen.width * 30/ 960, Screen.height * 30 / 600);
			}
			mWin = false;
			mDragging = false;
			// The maze rect must be current before SetPlayerPosition uses it as the offset for the
			// start position.
			MMZMazeManager.setMazeRect();
			SetPlayerPosition();
			mLeftMargine = mOGrect.x;
			mUpMargine = mOGrect.y;
			mWidth = mOGrect.width;
			mHeight = mOGrect.height;
			// Cancelling first keeps a restart from stacking a second repeating countdown.
			CancelInvoke("mDecrease");
			// First tick comes after half a second, then one tick every second.
			InvokeRepeating("mDecrease",0.5f,1f);
			mTimeLeft.gameObject.SetActive(true);
			


	}
		void OnGUI()
		{
				if(!MMZButtonManager.btnManager.gameScene.activeSelf || mWin)
				{
						return;
				}
				GUIStyle style = null;
				if(MMZMazeManager.mLevel == 1)
				{
					 style = mStyleOne;
				}
				else if(MMZMazeManager.mLevel == 2)
				{
						style = mStyleTwo;
				}
				
				// A repeat press or any drag event moves the marker while mDragging is set,
				// centring it on the mouse.
				if ((GUI.RepeatButton (new Rect (mLeftMargine, mUpMargine, mWidth, mHeight), buttonimage,style) || Event.current.type == EventType.MouseDrag)) 
				{
						if (mDragging) 
						{
								mLeftMargine = Input.mousePosition.x - (mWidth/2.0f);
								// Input.mousePosition counts y up from the bottom, so y is flipped
								// and then raised by a sixth of the screen height. For example,
								// with height 600, mouse y 400 and marker height 40: 600 - 420 -
								// 100 = 80.
								mUpMargine = Screen.height -  (Input.mousePosition.y + (mHeight/2.0f)) - (Screen.height/6);
						}
			
				}
				GUI.DrawTexture (new Rect { x = MMZMazeManager.mazeRect.x + MMZMazeManager.mazeRect.width+10, y = MMZMazeManager.mazeRect.y + MMZMazeManager.mazeRect.height-70, width =70, height = 70}, finishImage);
				GUI.DrawTexture (new Rect { x = MMZMazeManager.mazeRect.x, y = MMZMazeManager.mazeRect.y - 30, width = 60, height = 21}, startImage);
				
		}
		void Update()
		{
				if(!MMZButtonManager.btnManager.gameScene.activeSelf || mWin)
				{
						return;
				}
			// Converts the marker rect back to bottom-origin screen coordinates so it can be
			// tested against Input.mousePosition.
			Rect mButton = new Rect(mLeftMargine, Screen.height - mUpMargine - mHeight, mWidth, mHeight);
			if (mButton.Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
			{
				mDragging = true;

			}
			if (mDragging && Input.GetMouseButtonUp(0))
			{

				mDragging = false;
				// Releasing the button anywhere sends the marker back to its start.
				Reset();

			}
			// The level 1 goal is the bottom-right area, one tenth of the maze width wide and one
			// fifth of its height tall. The level 2 goal uses the same offset that
			// SetPlayerPosition uses for the level 2 start.
			maze1End = new Rect(MMZMazeManager.mazeRect.x + MMZMazeManager.mazeRect.width - MMZMazeManager.mazeRect.width/10, MMZMazeManager.mazeRect.y + MMZMazeManager.mazeRect.height - MMZMazeManager.mazeRect.width/5, MMZMazeManager.mazeRect.width/10, MMZMazeManager.mazeRect.height/5);
			Rect maze2End = new Rect(MMZMazeManager.mazeRect.x + (Screen.width *260 ) / 960,MMZMazeManager.mazeRect.y + (Screen.height *80)/600,Screen.width *40/960 , Screen.height *35/600);
			Rect playerRect = new Rect(mLeftMargine,mUpMargine,mWidth,mHeight);
			if(mDragging )
			{
					// The goal only counts while the marker is being dragged.
					if((MMZMazeManager.mLevel == 1 && maze1End.Overlaps(playerRect)) ||( MMZMazeManager.mLevel == 2 && maze2End.Overlaps(playerRect)))
					{
						mWin = true;
						mTimeLeft.gameObject.SetActive(false);
							mPopup.SetTrigger("trig");
							// The win handler runs two seconds later, which leaves time for the
							// popup animation.
							Invoke("win",2.0f);
					}
			}

		}
		void win()
		{
				MMZButtonManager.btnManager.gameWinClicked();
		}
		public void Reset()
		{
			Debug.Log("Game Reset");

			mLeftMargine = mOGrect.x;
			mUpMargine = mOGrect.y;
		}
		void mDecrease()
		{

				if(mWin)
				{
						return;
				}
				mCounterTime--;
				mTimeLeft.text = "Time left: "+mCounterTime.ToString();
				// A count of exactly 0 ends the game. Counts of 30 and 10 show a warning that
				// imageOff hides two seconds later.
				if(mCounterTime == 0)
				{
						MMZButtonManager.btnManager.gameOverClicked ();
						
				}
				else if(mCounterTime == 30)
				{
						mDialogueImage.gameObject.SetActive(true);
						mDialogText.text = "Time Left 30 Secs";
						Invoke("imageOff",2.0f);
				}
				else if(mCounterTime == 10)
				{
						mDialogueImage.gameObject.SetActive(true);
						mDialogText.text = "Hurry up!\nTime Left 10 Secs";
						Invoke("imageOff",2.0f);
				}
				
				
		}
		public void SetPlayerPosition()
		{
				if(MMZMazeManager.mLevel == 1)
				{
					mOGrect.x = MMZMazeManager.mazeRect.x + (Screen.width * 25 )/ 960;
					mOGrect.y = MMZMazeManager.mazeRect.y + (Screen.height *10)/600; 
				}
				else if( MMZMazeManager.mLevel == 2)
				{
						mOGrect.x = MMZMazeManager.mazeRect.x + (Screen.width *260 ) / 960;
						mOGrect.y = MMZMazeManager.mazeRect.y + (Screen.height *80)/600; 
				}
		}
		public void imageOff()
		{
				mDialogueImage.gameObject.SetActive(false);
				mDialogText.text = string.Empty;
		}
}
