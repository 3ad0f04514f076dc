using UnityEngine;

/// <summary>
/// Empty component; there is nothing on this page yet.
/// </summary>
public class OnePayEvaluatedDetailUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
