/*
 * Caches the object's direct children in index order into childArray when the game starts, then
 * deactivates the object.
 */
using UnityEngine;

public class CIAGetObjectChildren : MonoBehaviour {

	[HideInInspector]
	public GameObject[] childArray;

	public void OnGameStart(){
		childArray = new GameObject [transform.childCount];
		for (int i = 0; i < transform.childCount; i++) {
			childArray [i] = transform.GetChild (i).gameObject;
		}
		gameObject.SetActive (false);
	}
}
