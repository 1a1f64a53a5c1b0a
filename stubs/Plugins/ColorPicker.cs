// Stand-in for the colour picker plug-in: a press on its area (its RectTransform, in 960 x 600 screen pixels) picks
// the hue from x and the saturation from y at full brightness, and sends "OnColorChange" with that HSBColor to
// the receiver, as the picker does.
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
	public GameObject receiver;

	void Update()
	{
		RectTransform area = transform as RectTransform;
		if (area == null || !Input.GetMouseButtonDown(0)) return;
		Vector3 p = Input.mousePosition;
		float h = (p.x - area.anchoredPosition.x) / area.sizeDelta.x, s = (p.y - area.anchoredPosition.y) / area.sizeDelta.y;
		if (h < 0 || h > 1 || s < 0 || s > 1) return;
		receiver.SendMessage("OnColorChange", new HSBColor(h, s, 1f));
	}
}
