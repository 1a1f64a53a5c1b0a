/*
 * Controls the runner. It holds the shared score, speed and health bar, and drains health over
 * time. A tap or the space key starts a jump, which goes up to a fixed height and comes back down.
 * The floors read mSpeed each frame to scroll, and MMRbtnManager resets these fields when a game
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MMRPlayerManager : MonoBehaviour {
	public static MMRPlayerManager mPlayerManager;

	private float mPlayerY;
		[HideInInspector]
	public bool isJumpOn;

	public Text mScoreText;
	public int mScore;

	public RuntimeAnimatorController runAnim;
	public RuntimeAnimatorController jumpAnim;

	public Image mHealthImage;

	public Text mPopupText;
	public Animator mPopup;

		[HideInInspector]
	public float mSpeed = 0.2f;
		[HideInInspector]
	public float mJumpSpeed = 0.3f;
	private float mJumpHeight = 160.0f;

	void Awake(){
		Application.targetFrameRate = 30;
		mPlayerManager = this;
	}

	// Use this for initialization
	void Start () {
		mPlayerY = transform.localPosition.y;
		// The peak of the jump is 160 units above the resting y taken at Start.
		mJumpHeight = mJumpHeight + mPlayerY;
		GetComponent<Animator>().runtimeAnimatorController = runAnim;
	}
	
	// Update is called once per frame
	void Update () {
		if(MMRbtnManager.mbtn.mGamePaused){
			return;
		}else{
		// The bar drains 0.2 per second, so a full bar runs out in 5 seconds if no milk is picked
		// up.
		mHealthImage.fillAmount-=Time.deltaTime * 0.2f;
		if(mHealthImage.fillAmount == 0){
			MMRbtnManager.mbtn.gameOverScreen();
			Debug.Log ("GameOver");
		}

		// && binds tighter than ||, so either input starts a jump, but only while the player is
		// not already jumping.
		if (!isJumpOn && Input.GetKeyDown (KeyCode.Space) || !isJumpOn && Input.GetButton("Fire1")) {
			isJumpOn=true;
			GetComponent<Animator>().runtimeAnimatorController = jumpAnim;
		}

		if (isJumpOn) {
			transform.Translate(Vector3.up * mJumpSpeed);
			
			if(transform.localPosition.y >= mJumpHeight)
			{
				transform.localPosition = new Vector3(transform.localPosition.x, mJumpHeight, transform.localPosition.z);
				// Flipping the sign turns the rise into a fall; the second flip at the ground
				// makes it positive again for the next jump.
				mJumpSpeed *= -1f;
				Debug.Log ("Jump Up");
			}else if(transform.localPosition.y <= mPlayerY){
				transform.localPosition = new Vector3(transform.localPosition.x, mPlayerY, transform.localPosition.z);
				mJumpSpeed *= -1f;
				isJumpOn =false;
				Debug.Log ("Jump Down");
				GetComponent<Animator>().runtimeAnimatorController = runAnim;
			}
		}
		}
	}


	public void boost(){
		mSpeed = 0.3f;
	}

	public void resetSpeed(){
		mSpeed = 0.2f;
	}

	/// <summary>
	/// Shows the current score in the popup and fires its "pop" animation trigger.
	/// </summary>
	public void PopUp()
	{
		mPlayerManager.mPopupText.text = "Your Score\n"+ mPlayerManager.mScore;
		mPlayerManager.mPopup.gameObject.SetActive(true);
		mPlayerManager.mPopup.SetTrigger("pop");

	}

}
