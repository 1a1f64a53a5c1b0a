/*
 * Component whose Awake and Start hooks are both empty, so it does no work.
 */
using UnityEngine;


public class DialogueManager : MonoBehaviour {
	
	
	
	void Awake()
	{

	}
	
	
	// Use this for initialization
	void Start () 
	{		

	}
	
}
