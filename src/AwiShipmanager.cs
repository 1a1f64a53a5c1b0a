/*
 * Moves the player's ship each frame: it drifts downward at the current speed, is held at the
 * lower screen edge, and is nudged up, left or right while the arrow keys are held, unless the
 * game is paused, over or won. Other scripts use the static mAwiManager to change the drift speed
 * through AwiShipboost, AwiShipNormal, resetVariables and WinSpeed, and each of these only
 * overwrites mSpeed.
 */
using UnityEngine;

public class AwiShipmanager : MonoBehaviour {

	public static AwiShipmanager mAwiManager;


	/// <summary>
	/// AwiShipboost copies this value into mSpeed.
	/// </summary>
	private float mBoostSpeed;//represents the Boost speed value
	 private float mSpeed;//represents the Speed of the ship
	 private float mAwiTranslateSpeed = 2;//represents the speed of the ship when getting translated
	 private float mBackwardSpeed = 0.2f;// represents the backward speed of the ship

	void Awake()
	{
		// Set in Awake so the static reference exists before other scripts' Start or Update
		// methods use it.
		mAwiManager = this;
	}

	void Update ()
	{

		if(MPGameScript.mGameScript.isGamePaused || MPGameScript.mGameScript.isGameOver)
		{
				return;
		}
		// A positive mSpeed drifts the ship down, and the -1 set by WinSpeed moves it up instead.
		// For example, mSpeed 0.2 at 60 frames per second moves the ship about 0.0033 units per
		// frame.
		transform.Translate(Vector3.down * Time.deltaTime * mSpeed);

		// Stops the ship sinking below minus half the screen height in local space.
		// Screen.height/2 is integer division, so a height of 601 gives 300.
		if (transform.localPosition.y <= -Screen.height/2) 
		{
				transform.localPosition = new Vector3 (transform.localPosition.x, -Screen.height/2, transform.localPosition.z);
		}
		if(Input.GetKey("up") && !MPObstclesManager.mObstclesManager.getIsWin() 
		   && !MPGameScript.mGameScript.isGameOver)
		{
				forwadButton();
		}
		if(Input.GetKey("left") && !MPObstclesManager.mObstclesManager.getIsWin() && !MPGameScript.mGameScript.isGameOver)
		{
				leftbutton();
		}
		if(Input.GetKey("right") && !MPObstclesManager.mObstclesManager.getIsWin()  
		   && !MPGameScript.mGameScript.isGameOver)
		{
				rightbutton();
		}

	}
	//*********Function to Speed up the drive*************//
	public void AwiShipboost()
	{
		mSpeed=mBoostSpeed;
	}
	//********Function to maintain Normal speed**********//
	public void AwiShipNormal()
	{
		mSpeed=mBackwardSpeed;
		
	}
	//*************Function to move the ship forward********//
	public void forwadButton()
	{
			// Upward moves are allowed only while local y is at most half the screen height, so
			// the ship can pass that limit by one frame's step at most.
			if (transform.localPosition.y <= Screen.height/2)
			{
					transform.position += new Vector3 (0, mAwiTranslateSpeed * Time.deltaTime, 0);
			}
	}
	//*******************Function to move ship Left***********************//
	public void leftbutton()
	
	{ 
				// The left limit is local x 0, while rightbutton uses half the screen width as the
				// right limit.
				if (transform.localPosition.x >= 0) {
						transform.position -= new Vector3 (mAwiTranslateSpeed * Time.deltaTime, 0, 0);
				}


	}
	//****************Function to move the ship Right*******************//
	public void rightbutton()
	{

				if (transform.localPosition.x <= Screen.width/2) {
						transform.position += new Vector3 (mAwiTranslateSpeed * Time.deltaTime, 0, 0);
				} 

	}
//***********Function to reset all variables***********//
	public void resetVariables()
	{
		mSpeed=mBackwardSpeed;
	}

	//**********Function to call when game is won***********//

	public void WinSpeed()
	{
		mSpeed=-1.0f;
	}
}
