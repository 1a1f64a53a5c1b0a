/*
 * Holds one block's Image and Text, which are set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class MRBlockManager : MonoBehaviour {
	public Image image;
	public Text character;
}
