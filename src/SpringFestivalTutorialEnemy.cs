/*
 * Each frame, sweeps a tutorial enemy across the screen horizontally while it bobs up and down.
 */
using UnityEngine;

[System.Serializable]
public class SpringFestivalTutorialEnemy : MonoBehaviour
{
	public Transform tutorialEnemy;
	
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// Beyond ±1250 in x, the enemy gets a new random height and its x scale flips, which
		// reverses its direction.
		if (tutorialEnemy.localPosition.x > 1250 || tutorialEnemy.localPosition.x < -1250)
		{
			float y = Random.Range(-300f, 300f);
			Vector3 localPosition = tutorialEnemy.localPosition;
			tutorialEnemy.localPosition = new Vector3(localPosition.x, y, localPosition.z);
			
			float xScale = -tutorialEnemy.localScale.x;
			Vector3 localScale = tutorialEnemy.localScale;
			tutorialEnemy.localScale = new Vector3(xScale, localScale.y, localScale.z);
		}
		
		//Move
		float targetY = tutorialEnemy.localPosition.y + Mathf.Sin(Time.time);
		Vector3 yValue = tutorialEnemy.localPosition;
		yValue.y = targetY;
		tutorialEnemy.localPosition = yValue;
		
		// Travel runs against the sign of the x scale: a scale of 1 moves x by -4 per frame, and
		// -1 by +4.
		float targetX = tutorialEnemy.localPosition.x + (4 * -tutorialEnemy.localScale.x);
		Vector3 xValue = tutorialEnemy.localPosition;
		xValue.x = targetX;
		tutorialEnemy.localPosition = xValue;
		
	}
}
