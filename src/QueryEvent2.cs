/*
 * Category entry that refills the product list panel in place. OnClick gives the panel the
 * parameters 1, 1, 0 and the tapped label text, then clears its items. It requests a category
 * search with the panel as target and hides this object's grandparent.
 */
using UnityEngine;

public class QueryEvent2 : MonoBehaviour {
	
	public GameObject productListUI;
	
	
	public GameObject productGrid;
	public GameObject productItem;
	
	public GameObject featureItem;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick(){

		Debug.Log("name==> " + transform.GetChild (0).GetComponent<UILabel> ().text);

		productListUI.GetComponent<ProductListUI> ().SetParams (1, 1, 0, transform.GetChild (0).GetComponent<UILabel> ().text);
		productListUI.GetComponent<ProductListUI> ().RemoveProductListItem ();
		CompontFactory.httpPost.HttpSearchProductByCategoryId (transform.GetChild (0).GetComponent<UILabel> ().text, "0", "1", productListUI);

		transform.gameObject.transform.parent.parent.gameObject.SetActive (false);
	}
}
