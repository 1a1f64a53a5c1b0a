/*
 * Swaps the character pose to match the element being dragged. changeSonnyImage hides the standing
 * pose and shows one of five variants; SonnyStandingImage hides that variant and shows the
 * standing pose again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SonnyImagesManager : MonoBehaviour {
	private Image mActiveElementSonny;
	public Image sonny1,sonny2,sonny3,sonny4,sonny5,sonnyStanding;

	/// <summary>
	/// The standing pose is the only pose left visible at start.
	/// </summary>
	void Start(){
		sonny1.gameObject.SetActive (false);
		sonny2.gameObject.SetActive (false);
		sonny3.gameObject.SetActive (false);
		sonny4.gameObject.SetActive (false);
		sonny5.gameObject.SetActive (false);
	}

	public void changeSonnyImage(int elementDragged){
		sonnyStanding.gameObject.SetActive (false);
		// Values 1 to 5 pick sonny1 to sonny5; any other value keeps the variant chosen on the
		// previous call.
		switch (elementDragged) {
			case 1:
				mActiveElementSonny = sonny1;
				break;
			case 2:
				mActiveElementSonny = sonny2;
				break;
			case 3:
				mActiveElementSonny = sonny3;
				break;
			case 4:
				mActiveElementSonny = sonny4;
				break;
			case 5:
				mActiveElementSonny = sonny5;
				break;
		}
		mActiveElementSonny.gameObject.SetActive (true);
	}

	public void SonnyStandingImage(){
		mActiveElementSonny.gameObject.SetActive (false);
		sonnyStanding.gameObject.SetActive (true);
	}
}
