/*
 * Shows a list of message summaries in an NGUI grid. The list comes from SetInformationList and is
 * rebuilt each time the page is enabled, except when it is enabled again while the mode is still
 * MessageDetail. In that case the existing items are kept. Each row gets its title, intro, time
 * and id text, and its icon is downloaded by a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageListUI : MonoBehaviour
{
	private List<InformationListModel> informationList;
	public GameObject messageItem;
	public GameObject messageGrid;
	
	void Start ()
	{

	}
	
	void Update ()
	{

	}

	void OnEnable ()
	{
		// Coming back while the mode is MessageDetail keeps the list as it was. From any other
		// page, the list is cleared and built again.
		if (!Config.curUIMode.Equals (UIMode.MessageDetail)) {
			Refresh ();
		}
		Config.curUIMode = UIMode.MessageList;
		Config.curUIObj = this.gameObject;
	}
	
	public void SetInformationList (List<InformationListModel> informationList)
	{
		this.informationList = informationList;
	}

	/*
	 * 刷新界面
	 */
	void Refresh ()
	{
		//重新绘制列表时，先移除旧列表
		RemoveMessageItem ();

		int count = informationList.Count;
		for (int i = 0; i < informationList.Count; i++) {
			//使用NGUITools所提供的流程专门为UI的预制prefab添加子对像方法
			GameObject infoItem = NGUITools.AddChild (messageGrid, messageItem);
			infoItem.transform.FindChild ("MessageName").GetComponent<UILabel> ().text = informationList [i].new_title;
			infoItem.transform.FindChild ("Label").GetComponent<UILabel> ().text = informationList [i].new_intro;
			infoItem.transform.FindChild ("Time").GetComponent<UILabel> ().text = informationList [i].new_createtime;
			// The message id is written into the row's Id label along with the visible fields.
			infoItem.transform.FindChild ("Id").GetComponent<UILabel> ().text = informationList [i].new_id;
			StartCoroutine(LoadImage (informationList [i].new_titleImg, infoItem.transform.FindChild("Icon").GetComponent<UITexture>()));
			//当数目少时，滑动组件失效
			if (count <= 4) {
				infoItem.GetComponent<UIDragScrollView>().enabled = false;
			}
			//将预制体设置为可见的
			infoItem.SetActive(true);
		}
		//每一项信息展示完后，NGUI自动排列
		messageGrid.GetComponent<UIGrid> ().repositionNow = true;

	}
	
	//图片url转成texture
	IEnumerator LoadImage (string url, UITexture texture)
	{
		WWW www = new WWW (url);
		yield return www;
		// The icon is replaced only when the download has no error. Otherwise the prefab's own
		// image stays.
		if (www.error == null) {
			texture.mainTexture = www.texture;
		}
		www.Dispose();
	}

	//根据自身子物体个数遍历删除
	public void RemoveMessageItem() {
		// Unity's Destroy takes effect at the end of the frame, so childCount stays the same while
		// this loop runs.
		for (int i = 0; i < messageGrid.transform.childCount; i++) {
			GameObject obj = messageGrid.transform.GetChild(i).gameObject;
			Destroy(obj);
			messageGrid.GetComponent<UIGrid>().Reposition();
		}
	}

}
