using UnityEngine;
using UnityEngine.UI;

public class BorderDistance : MonoBehaviour
{
    public float distanceX(GameObject obj)
    {
        float minDistanceS;
	    float screenDistance;
        Vector3 screenPos;
        float screenWidth;

	    screenPos = Camera.main.WorldToScreenPoint (transform.position);
	    minDistanceS = screenPos.x;
	    screenWidth = Screen.width;
	    screenDistance = screenWidth - minDistanceS;
        // The smaller of the distances to the left and right edges, in pixels. Uses this object's
        // position; obj is not read.
        return minDistanceS <= screenDistance ? minDistanceS : screenDistance;
    }

    public float distanceY(GameObject obj)
    {
        float minDistanceS;
	    float screenDistance;
        Vector3 screenPos;
        float screenHeight;

	    screenPos = Camera.main.WorldToScreenPoint (transform.position);
	    minDistanceS = screenPos.y;
	    screenHeight = Screen.height;
	    screenDistance = screenHeight - minDistanceS;
        // Same as distanceX, against the bottom and top edges.
        return minDistanceS <= screenDistance ? minDistanceS : screenDistance;
    }
}
