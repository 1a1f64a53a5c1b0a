using UnityEngine;


public class MCDraggableElement : MonoBehaviour {

	public enum elementId
	{
		None = 0,
		Item1=1,
		Item2=2,
		Item3=3,
		Item4=4
	};
	public static MCDraggableElement mInstance;
	public UnityEngine.UI.Image mElementImg;

	public Sprite defaultSpr;
	public Sprite item1;
	public Sprite item2;
	public Sprite item3;
	public Sprite item4;



	public bool isDragOn=false;
	public int mElementId;

	// Use this for initialization
	void Awake(){
		mInstance = this;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reads the flag from the static instance, the last one to run Awake, not from this
		// object.
		if (mInstance.isDragOn) {
			TouchMoved ();
		} else {

			// Runs every frame while not dragging, so the image stays invisible.
			TouchEnded ();
		}
	}
	void TouchMoved()
	{
		mElementImg.color = Color.white;
		// Screen Position of Touch Input
		Vector3 touchScreenPosition = Input.mousePosition;
		// Sets the depth to the camera's distance. With the camera at z = -10, the depth is 10 and
		// the point lands on the z = 0 plane.
		touchScreenPosition.z = -Camera.main.transform.position.z;
		// Get New Position of the Object by Changing the touch input from Screen Space to World Space
		Vector3 objectWorldPosition = Camera.main.ScreenToWorldPoint(touchScreenPosition);
		Vector3 newObjPos = transform.position;
		// Only x and y follow the pointer, so the object keeps its own z.
		newObjPos.x = objectWorldPosition.x;	
		newObjPos.y = objectWorldPosition.y;	
		transform.position = newObjPos;
	}
	void TouchEnded(){
		mElementImg.color = Color.clear;
	}
	public void setSprite(int elemId){
		mElementId=elemId;
		// The id is always stored, but the sprite changes only during a drag. None and unknown ids
		// keep the previous sprite.
		if (mInstance.isDragOn) {
			switch (mElementId) {
			case (int)elementId.None:
				break;
			case (int)elementId.Item1:
				mElementImg.sprite = item1;
				break;
			case (int)elementId.Item2:
				mElementImg.sprite = item2;
				break;
			case (int)elementId.Item3:
				mElementImg.sprite = item3;
				break;
			case (int)elementId.Item4:
				mElementImg.sprite = item4;
				break;
			}
		}
	}
}
