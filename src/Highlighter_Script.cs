using UnityEngine;

public class Highlighter_Script : MonoBehaviour {

	Transform visualTransform;
	float lerpTime;

	// Use this for initialization
	void Start ()
	{
		lerpTime = 0;
		// This needs a child named "visual".
		visualTransform = transform.Find("visual");
	}
	
	// Update is called once per frame
	void Update ()
	{
		lerpTime += Time.deltaTime;
		// abs(sin) keeps the bounce between y 0 and 3, with one bounce every π/3 seconds, about
		// 1.05.
		visualTransform.localPosition = new Vector3(visualTransform.localPosition.x,3*Mathf.Abs(Mathf.Sin(lerpTime*3)),visualTransform.localPosition.z);

	}
}
