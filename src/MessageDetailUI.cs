/*
 * Shows one message's title, time, images and text in a scroll view, and turns scrolling off when
 * everything fits on one screen. Callers pass the message in with SetInformationDetailModel before
 * the page is enabled, because OnEnable then builds the page from it. Each image is added as a
 * copy of imageItem and tracked in UISpritsInSceneList. DestoryPage later resets the scroll view
 * and hands that list to Config.Dealloc. Each image downloads in its own coroutine, so the layout
 * is set before any picture arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageDetailUI : MonoBehaviour
{
	private InfomationDetailModel detailModel;
	public GameObject imageItem;
	private List<GameObject> UISpritsInSceneList = new List<GameObject>();
	
	void Start ()
	{

	}

	void Update ()
	{

	}

	void OnEnable ()
	{
		// The page is rebuilt unless the current mode is already MessageDetail. After that, the
		// mode and the current UI object are set to this page.
		if (!Config.curUIMode.Equals (UIMode.MessageDetail)) {
			Refresh ();
		}
		Config.curUIMode = UIMode.MessageDetail;
		Config.curUIObj = this.gameObject;
	}
	
	public void SetInformationDetailModel (InfomationDetailModel detailModel)
	{
		this.detailModel = detailModel;
	}

	public void DestoryPage() {
		// Puts the scroll panel back to a fixed clip offset and position, so the next message
		// opens at the top.
		UIPanel panel = transform.FindChild ("MessageDetailScrollView").GetComponent<UIPanel> ();
		panel.clipOffset = new Vector2 (0, 2);
		transform.FindChild ("MessageDetailScrollView").transform.localPosition = new Vector3 (0, -103, 0);
		Config.Dealloc(UISpritsInSceneList);
	}
		
	/*
	 * 刷新界面
	 */
	void Refresh ()
	{
		transform.FindChild ("MessageDetail").FindChild ("Image").FindChild ("MessageName").GetComponent<UILabel> ().text = detailModel.new_title;
		transform.FindChild ("MessageDetail").FindChild ("Image").FindChild ("DateTime").GetComponent<UILabel> ().text = detailModel.new_createtime;
		// topImageY ends as the y of the last image added, or stays 0 when there are no images.
		// SumHeight adds 350 for each image.
		float topImageY = 0;
		int SumHeight = 0;
		for (int i = 0; i < this.detailModel.imageList.Count; i++) {
			GameObject loadImageObj = NGUITools.AddChild (transform.FindChild ("MessageDetailScrollView").FindChild ("Message").gameObject, imageItem);
			StartCoroutine(LoadImage (this.detailModel.imageList [i], loadImageObj.GetComponent<UITexture> ()));

			// Images stack 372 units apart below the prefab's own y, so the third image (i = 2)
			// sits 744 units lower.
			loadImageObj.transform.localPosition = new Vector3 (0, loadImageObj.transform.localPosition.y - i * 372, 0);
			topImageY = loadImageObj.transform.localPosition.y;
			loadImageObj.SetActive(true);
			UISpritsInSceneList.Add(loadImageObj);
			SumHeight += 350;
		}

		GameObject contentObj = transform.FindChild ("MessageDetailScrollView").FindChild ("Message").FindChild ("Content").gameObject;
		contentObj.GetComponent<UILabel> ().text = detailModel.new_content;
		// The text starts 224 units under the lowest image.
		contentObj.transform.localPosition = new Vector3 (contentObj.transform.localPosition.x, topImageY - 224, contentObj.transform.localPosition.z);
		contentObj.GetComponent<UIDragScrollView> ().enabled = true;
		//因图片加载问题，重新设置内容宽高
		contentObj.GetComponent<UILabel> ().SetDimensions (735, (int)(detailModel.new_content.Length/45f*90));
		contentObj.SetActive (true);
		SumHeight += contentObj.GetComponent<UILabel>().height;
		// With two images (700) and a height of 450 for the text, the total is 1150. That is over
		// 1030, so dragging stays on. At 1030 or below, dragging is switched off on the text and
		// on every image.
		if (SumHeight <= 1030) {
			contentObj.GetComponent<UIDragScrollView> ().enabled = false;
			foreach(GameObject child in UISpritsInSceneList) {
				child.GetComponent<UIDragScrollView>().enabled = false;
			}
		}
	}
	
	//图片url转成texture
	IEnumerator LoadImage (string url, UITexture texture)
	{
		WWW www = new WWW (url);
		yield return www;
		// The texture is set only when the download reports done, and the request is then
		// disposed.
		if (www.isDone) {
			texture.mainTexture = www.texture;
		}
		www.Dispose();
	}
}
