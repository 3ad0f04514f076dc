/*
 * Switches the one-pay list to the tapped category: it clears old list items, requests the new
 * category's list, records the category id on a label and plays the category tween in reverse.
 */
using UnityEngine;

public class OnePayCategoryEvent : MonoBehaviour {

	public GameObject tweenCategory;
	public GameObject onePayUI;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		onePayUI.GetComponent<OnePayUI> ().RemoveListItem ();
		string categoryId = transform.FindChild ("Id").GetComponent<UILabel> ().text;
		CompontFactory.httpPost.HttpFindListHappyShopping (categoryId, onePayUI);	
		onePayUI.transform.FindChild ("OnePay").FindChild ("CategoryId").GetComponent<UILabel> ().text = categoryId;
		tweenCategory.transform.parent.transform.FindChild ("SlicedSprite (Row Outline)").GetComponent<UIPlayTween> ().Play (false);
	}
}
