/*
 * When enabled, places the object at one of four preset positions, picked from the screen's
 * width-to-height ratio, in local or world space.
 */
using UnityEngine;

public class MoveBasedOnAspect : MonoBehaviour {
    [SerializeField]
    private bool useLocalPos;
	[SerializeField]
	protected Vector3 fourByThreePos;
	[SerializeField]
	protected Vector3 threeByTwoPos;
	[SerializeField]
	protected Vector3 sixteenByTenPos;
	[SerializeField]
	protected Vector3 sixteenByNinePos;
	
	void OnEnable() {
		float ratio = (float)Screen.width/(float)Screen.height;
		
		float sixteenByNine = 16/9.0f;
        float sixteenByTen = 16/10.0f;
        float threeByTwo = 3/2.0f;
		float fourByThree = 4/3.0f;
        
        if(useLocalPos) {
            // Tests run from widest to narrowest with no else, so the narrowest bucket the ratio
            // fits wins. For example, 1.5 passes the 16:9, 16:10 and 3:2 tests but fails 4:3, so
            // it ends at threeByTwoPos. Ratios above 16:9, such as 2.0, match nothing and keep the
            // current position. Approximately absorbs rounding, such as 1920x1080 giving
            // 1.7777778.
            if(ratio <= sixteenByNine || Mathf.Approximately(ratio, sixteenByNine)) {
                transform.localPosition = sixteenByNinePos;
            }
            if(ratio <= sixteenByTen || Mathf.Approximately(ratio, sixteenByTen)) {
                transform.localPosition = sixteenByTenPos;
            }
            if(ratio <= threeByTwo || Mathf.Approximately(ratio, threeByTwo)) {
                transform.localPosition = threeByTwoPos;
            }
            if(ratio <= fourByThree || Mathf.Approximately(ratio, fourByThree)) {
                transform.localPosition = fourByThreePos;
            }
        } else {
            // Same cascade, applied to the world position.
            if(ratio <= sixteenByNine || Mathf.Approximately(ratio, sixteenByNine)) {
                transform.position = sixteenByNinePos;
            }
            if(ratio <= sixteenByTen || Mathf.Approximately(ratio, sixteenByTen)) {
                transform.position = sixteenByTenPos;
            }
            if(ratio <= threeByTwo || Mathf.Approximately(ratio, threeByTwo)) {
                transform.position = threeByTwoPos;
            }
            if(ratio <= fourByThree || Mathf.Approximately(ratio, fourByThree)) {
                transform.position = fourByThreePos;
            }
        }
    }
}
