/*
 * Plays a right-to-left page swap: the incoming object slides in while the outgoing one slides to
 * x = -840, both over Config.animSpeed seconds.
 */
using UnityEngine;
using System.Collections;

public class AnimUtils : MonoBehaviour {


	void Start () {
	
	}

	void Update () {
		
	}
	//从右往左拖动
	public static void RightToLeftDragAnim(GameObject fromObj,GameObject toObj){
		// Each call adds another AnimUtils component to fromObj, which hosts the coroutine.
		AnimUtils animUtils = fromObj.AddComponent<AnimUtils> ();
		animUtils.StartCoroutine (animUtils.RightToLeftDrag (fromObj, toObj));
	}
	IEnumerator RightToLeftDrag(GameObject fromObj,GameObject toObj){
		fromObj.transform.position = new Vector3 (fromObj.transform.position.x + 840, fromObj.transform.position.y, fromObj.transform.position.z);
		TweenPosition.Begin (fromObj,Config.animSpeed,Vector3.zero);
		TweenPosition.Begin (toObj, Config.animSpeed, new Vector3(-840, toObj.transform.position.y, toObj.transform.position.z));
		yield return new WaitForSeconds (Config.animSpeed);
	}
}
