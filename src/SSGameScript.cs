/*
 * Runs a timed mental-arithmetic round: it builds a random four-operand equation, shows it, and
 * checks the typed answer against its evaluated value. Two repeating timers drive the round: one
 * counts down the whole round, the other gives the player a fixed time per equation. A correct
 * answer adds score and draws a new equation. A wrong answer or a per-equation timeout costs a
 * chance. The round ends through SSButtonManager.btnManager.gameOverClicked when either the
 * chances or the round time reach zero. The static instance is set in Start and read by the
 * leaderboard and win screen code for the score.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.IO;
using System.Text.RegularExpressions;

public class SSGameScript : MonoBehaviour {

    public static SSGameScript mGameScript;
    public InputField mInputField;
    public Text mEquationText;
    public Image mPlayerImageOne;
    public Image mPlayerImageTwo;
    public Text mHintText;
    public Text mTimeLeft;
    public Text mLifeTxt;
    /// <summary>
    /// Set only by mGenerateEquation; OnSubmitBtn checks the input text against this value's
    /// ToString form, so the player must type it exactly, including a leading minus for negative
    /// results.
    /// </summary>
    public double mAnswer;
    public string mHint;
    public bool mHintImageOn;
    public Text mOpponentTimeText;
    public Text mScoreText;
    public int mScore;
    public GameObject mHintBubbleImage;
    public GameObject mLeftChildGroup;
    public GameObject mRightAnimation;
    public GameObject meeyaPopUp;
    public Animator mPopup;
    public Animator mLeftChildrenAnim;
    public Animator mRightChildrenAnim;
    public Animator mThinking;
    public Image mDialogImage;
    public Text mDialogText;

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so every operand is 1 to 9 and always a
    /// single digit, which onHintClicked relies on when it cuts out three characters.
    /// </summary>
    int mMaxRange = 10;
    public int mLife = 3;
    public int mCounterTime = 120;
    public string mText = String.Empty;
    /// <summary>
    /// Seconds allowed per equation; it is reset to 20 on every answer and on timeout.
    /// </summary>
    public int mOpponentTime = 20;
    /// <summary>
    /// Holds the operator codes 0 (*), 1 (+) and 2 (-), each used once per equation in shuffled
    /// order.
    /// </summary>
    public List<int> mvalues = new List<int>();

	// Use this for initialization
	void Start () {
        mGameScript = this;
	}
    
    public void OnGameStart() {

        // An equation that already exists is kept, so the player sees the same one on re-entry.
        if (mText == String.Empty) {
            mGenerateEquation();
        }
        mHintText.text = mHint;
        mLifeTxt.text = "CHANCES LEFT  :  " + mLife.ToString();
        mScoreText.text = "Score :  " + mScore;
        mLeftChildGroup.gameObject.SetActive(false);
        mRightAnimation.gameObject.SetActive(false);
        meeyaPopUp.gameObject.SetActive(false);
        mDialogImage.gameObject.SetActive(false);
        InvokeRepeating("timerTick", 0f, 1f);
        // The half-second offset keeps the per-equation tick out of step with the round clock.
        InvokeRepeating("mOpponentTimeDecrease", 0.5f, 1f);
        
        if (mHintImageOn) {
            mPlayerImageOne.gameObject.SetActive(false);
            mPlayerImageTwo.gameObject.SetActive(true);
            mHintBubbleImage.SetActive(true);
        }
        else {
            mPlayerImageOne.gameObject.SetActive(true);
            mPlayerImageTwo.gameObject.SetActive(false);
            mHintBubbleImage.SetActive(false);
        }
    }

    void Update() {
        // Enter submits the answer and puts the focus back in the field so the player can keep
        // typing.
        if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown("return")) {
            
            mInputField.ActivateInputField();
            OnSubmitBtn();
        }
    }

    /// <summary>
    /// Swaps each slot with a random slot from i to the end (Range excludes Count), so every
    /// ordering is reachable.
    /// </summary>
    public static void shuffle(List<int> ids) {

        for (int i = 0; i < ids.Count; i++) {
            int temp = ids[i];
            int randomIndex = UnityEngine.Random.Range(i, ids.Count);
            ids[i] = ids[randomIndex];
            ids[randomIndex] = temp;
        }
    }

    /// <summary>
    /// The expression is evaluated as an XPath number expression against an empty document, which
    /// gives the usual precedence where * binds tighter than + and -.
    /// </summary>
    public static double Evaluate(string expression) {
        XPathDocument xdoc = new XPathDocument(new StringReader("<r/>"));
        XPathNavigator nav = xdoc.CreateNavigator();
        // Puts spaces around each operator so the XPath parser reads every operator and digit as a
        // separate token; for example, "4*7+2-5" becomes "4 * 7 + 2 - 5", which evaluates to 25.
        string exp = new Regex(@"([\+\-\*])").Replace(expression, " ${1} ");
        return (double)nav.Evaluate("number(" + exp + ")");
    }


    public void OnSubmitBtn() {
        if (mInputField.text == String.Empty) {
            return;
        }

        if (mInputField.text == mAnswer.ToString()) {
            mGenerateEquation();
            mInputField.text = String.Empty;
            mOpponentTime = 20;
            mOpponentTimeText.text = "Opponent Time : " + mOpponentTime.ToString();
            mScore += 20;
            mScoreText.text = "Score :  " + mScore;
            mLeftChildGroup.gameObject.SetActive(true);
            meeyaPopUp.gameObject.SetActive(true);
            mLeftChildrenAnim.SetTrigger("left");
            Invoke("mLeftAnimImageOff", 1.2f);
            mPopup.SetTrigger("correct");
            Invoke("popImageOff", 2f);

        }
        else {
            // A wrong answer keeps the current equation but restarts its per-equation time.
            decreaselife();            
            mOpponentTime = 20;
        }
    }

    public void mGenerateEquation() {

        mvalues.Clear();
        for (int i = 0; i < 3; i++)
            mvalues.Add(i);
        shuffle(mvalues);
        mText = String.Empty;

        // Each pass appends a digit and then one operator, so "7+2*3-" is followed at the end by a
        // final digit.
        for (int i = 0; i < mvalues.Count; i++) {
            int val = UnityEngine.Random.Range(1, mMaxRange);
            mText += val.ToString();
            switch (mvalues[i]) {
                case 0:
                    mText += "*";
                    break;
                case 1:
                    mText += "+";
                    break;
                case 2:
                    mText += "-";
                    break;
            }
        }
        mText += UnityEngine.Random.Range(1, mMaxRange);
        mAnswer = Evaluate(mText);
        mEquationText.text = mText;
        mThinking.SetTrigger("think");
        Debug.Log(mAnswer);
    }

    public void onHintClicked() {
        // The * always has a single digit on each side, so for "7+2*3-1" the index is 3 and
        // Substring(2, 3) gives "2*3", shown as "2*3 = 6".
        int index = mText.IndexOf("*");
        mHint = mText.Substring(index - 1, 3);
        mHint = mHint + " = " + Evaluate(mHint).ToString();
        // The character image switches back after 1 s, while the hint bubble stays up until
        // mHintTextNull runs at 3 s.
        Invoke("resetCharImg", 1f);
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(mInputField.gameObject, null);
        mHintText.text = mHint;
        mHintImageOn = true;
        mPlayerImageOne.gameObject.SetActive(false);
        mPlayerImageTwo.gameObject.SetActive(true);
        mHintBubbleImage.SetActive(true);
        Invoke("mHintTextNull", 3f);
    }

    void resetCharImg() {
        mHintImageOn = false;
        mPlayerImageOne.gameObject.SetActive(true);
        mPlayerImageTwo.gameObject.SetActive(false);
    }

    void mOpponentTimeDecrease() {
        mOpponentTime--;
        mOpponentTimeText.text = "Opponent Time : " + mOpponentTime.ToString();
        // When the per-equation time runs out, the player loses a chance and gets a new equation.
        if (mOpponentTime == 0) {
            mGenerateEquation();
            mOpponentTime = 20;
            decreaselife();
        }
    }

    void timerTick() {
        // The time is shown before it is decremented, so 120 is displayed as "02:00".
        var mMins = Mathf.Floor(mCounterTime / 60).ToString("00");
        var mSecs = Mathf.Floor(mCounterTime % 60).ToString("00");
        mTimeLeft.text = "TIME LEFT : " + mMins + ":" + mSecs;
        mCounterTime--;
        if (mCounterTime == 60) {
            mDialogImage.gameObject.SetActive(true);
            mDialogText.text = "Time Left 60 Secs";
            Invoke("dilogImageOff", 2f);
        }
        else if (mCounterTime == 30) {
            mDialogImage.gameObject.SetActive(true);
            mDialogText.text = "Time Left 30 Secs";
            Invoke("dilogImageOff", 2f);
        }
        // Reaching zero ends the round; the warnings above fire once each, as the count passes 60
        // and 30.
        if (mCounterTime == 0) {
            SSButtonManager.btnManager.gameOverClicked();
        }
    }

    void decreaselife() {
        mLife--;
        mLifeTxt.text = "CHANCES LEFT  : " + mLife.ToString();
        mInputField.text = String.Empty;
        mRightAnimation.gameObject.SetActive(true);
        mRightChildrenAnim.SetTrigger("right");
        Invoke("mRightAnimImageOff",1.3f);
        mDialogImage.gameObject.SetActive(true);
        mDialogText.text = "Oops! Wrong answer! -1 chance";
        Invoke("dilogImageOff", 2f);
        // The penalty feedback has already been scheduled before the game-over call at zero
        // chances.
        if (mLife == 0) {
            SSButtonManager.btnManager.gameOverClicked();
        }
    }

    void mHintTextNull()
    {
        mHintText.text = String.Empty;
        mHintBubbleImage.SetActive(false);
    }

    void mLeftAnimImageOff() {
        mLeftChildGroup.gameObject.SetActive(false);
    }

    void mRightAnimImageOff() {
        mRightAnimation.gameObject.SetActive(false);
    }

    public void dilogImageOff() {
        mDialogImage.gameObject.SetActive(false);
        mDialogText.text = String.Empty;
    }

    public void popImageOff() {
        meeyaPopUp.gameObject.SetActive(false);
    }

}
