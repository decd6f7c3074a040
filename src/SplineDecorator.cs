using UnityEngine;

public class SplineDecorator : MonoBehaviour {

	public BezierSpline spline;

	/* We need a frequency value so we can decorate the spline with more than one set of objects.*/
	public int frequency;

	public bool lookForward;

	/* Let us add the items to decorate our spline with, in an array.
	 * We can then customize the length of our array within the inspector.
	 */
	public Transform[] items;
	
	void Awake () {

		/* If the frequency value is  less than or equal to 0 or our items array is null of empty,
		 * then we are going to retur nout of the method straight away, 
		 * and won't decorate the spline.
		 */
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}

		//Space items along the spline evenly
		float stepSpacing = frequency * items.Length;

		// On a loop, the end coincides with the start, so items divide the full length. On an open
		// spline, the first item sits at 0 and the last at 1. Example: frequency 2 with 3 items
		// gives steps of 1/6 looped and 1/5 open. A single item uses 1 to avoid dividing by zero.
		if (spline.Loop || stepSpacing == 1f) {
			stepSpacing = 1f / stepSpacing;
		} else {
			stepSpacing = 1f / (stepSpacing - 1f);
		}

		/* stepSize determines the distance between decorators on the trajectory.
		 * Loop stepSize = 1 / (frequency * items.length)
		 * Max = 1 / (frequency * items.length - 1)
		 */

		//*******************************************************************************************************
		/* We use the int position to count the number of objects, 
		 * as this is a more accurate representation than our progress float.
		 */
		int position = 0;

		/* Fill the spline. For each frquency value, we loop through the length of our objecs array*/
		for (int freq = 0; freq < frequency; freq++) {
			for (int i = 0; i < items.Length; i++) {
				//Create a position variable for our item
				Transform item = Instantiate(items[i]);
				Vector3 itemPos = spline.GetPoint(position * stepSpacing);
				//Position our items on the spline
				item.transform.localPosition = itemPos;
				if (lookForward) {
					item.transform.LookAt(itemPos + spline.GetDirection(position * stepSpacing));
				}
				//Parent the decorator gameobject to the spline gameobject
				item.transform.parent = transform;
				// Counts placed items across all frequency passes, so each pass continues along
				// the spline.
				position++;
			}
		}
		//*******************************************************************************************************
	}
	
}
