/*
 * Each frame, resizes this UI element to realwidth and realheight multiplied by a fit factor taken
 * from the parent's size.
 */
using UnityEngine;

public class BTScale : MonoBehaviour {

	public RectTransform parentsize;
	public float realwidth;
	public float realheight;

	// Update is called once per frame
	void Update () {

		float widthScale = parentsize.rect.width / 1032f;
		float heightScale = parentsize.rect.height / 600f;

		float size = 0f;

		// The smaller ratio wins. A parent of 2064 by 900 gives ratios of 2 and 1.5, so 1.5 is
		// used.
		if (widthScale < heightScale) {

			size = widthScale;
		} else {

			size = heightScale;
		}

		GetComponent<RectTransform> ().sizeDelta = new Vector2 (realwidth*size , realheight*size);
	}
}
