/*
 * Drives an address-list screen built with NGUI: it fills a grid with one item per receiving
 * address, sends button clicks to HTTP calls on CompontFactory.httpPost, and slides the next
 * screen in with position tweens. SetReceivingModelList and SetEditReceivingModel are the public
 * entry points that take loaded data and either rebuild the list or open the edit screen.
 * Config.isClick works as a shared lock: a slide clears it and the coroutine sets it again after
 * Config.animSpeed seconds, so navigation clicks during an animation are ignored. Before each
 * slide, the current screen is pushed onto Config.uiObjStack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class AddressManagerUI : MonoBehaviour {

    public GameObject addNewAddressUI, editAddressUI;

    public GameObject addressItem;

    public GameObject addressGrid;


    public GameObject deletePanel;

    private List<ReceivingModel> receivingModelList;


    private void Start () {
	
	}

    private void Update ()
    {

    }

  /***********ActionMethod*************/

    private void OnEnable()
    {
        // When coming back from the add or edit screen, the old items are destroyed and the list
        // is requested again, because Refresh only appends children and never clears them.
        if (Config.curUIMode == UIMode.AddNewAddress || Config.curUIMode == UIMode.EditAddress)
        {
            RemoveReceivingListItem();
            CompontFactory.httpPost.HttpGetReceivingListByUserId(Config.curUserInfo.user_id, this.gameObject);
        }

        // Marking this screen as current lets OnClick push it onto the stack before sliding away.
        Config.curUIMode = UIMode.AddressManager;
        Config.curUIObj = this.gameObject; 
    }

    /// <summary>
    /// Holds the Id label text of the item whose DelBtn was pressed, until DelAddressBtn in the
    /// confirm panel uses it.
    /// </summary>
    private string del_re_id;

    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "NewAddressBtn":
                if (Config.isClick)
                {
                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(addNewAddressUI, Config.curUIObj);
                    Config.isClick = false;             
                }         
                break;

            case "EditBtn":
                // Each button sits two levels below its item root, so the record id is read from
                // that item's Bg1/Id label, which Refresh fills in.
                CompontFactory.httpPost.HttpGetReceivingByReId(button.transform.parent.parent.FindChild("Bg1").FindChild("Id").GetComponent<UILabel>().text, this.gameObject);        
                break;

            case "DelBtn":
                del_re_id = button.transform.parent.parent.FindChild("Bg1").FindChild("Id").GetComponent<UILabel>().text;
                deletePanel.SetActive(true); 
                break;

            case "DefaultAddress":
                // Unlike the other requests, this call passes no GameObject.
                CompontFactory.httpPost.HttpEditReceivingIsdefault(button.transform.parent.parent.FindChild("Bg1").FindChild("Id").GetComponent<UILabel>().text, Config.curUserInfo.user_id);  
                break;

            case "DelAddressBtn":
                CompontFactory.httpPost.HttpDeleteReceivingByReId(del_re_id, this.gameObject);            
                deletePanel.SetActive(false);         
                break;

            case "CannelBtn":   
                deletePanel.SetActive(false);
                break;

        }
    }

    /***********OtherMethod*************/


    public void SetReceivingModelList(List<ReceivingModel> receivingModelList)
    {
        this.receivingModelList = receivingModelList;
        Refresh();
    }


    public void SetEditReceivingModel(ReceivingModel receivingModel)
    {
        editAddressUI.GetComponent<EditAddressUI>().SetReceivingModel(receivingModel);
        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(editAddressUI, Config.curUIObj);
            Config.isClick = false;
        }    
    }

    private void Refresh()
    {
        Boolean startScroll;

        // Drag-scrolling is turned on for items only when there are at least four: three addresses
        // keep the list fixed, while four let it scroll.
        if (receivingModelList.Count < 4) {
            startScroll = false;
        } else {
            startScroll = true;
        }

        for (int i = 0; i < receivingModelList.Count; i++)
        {
            GameObject tempObj = NGUITools.AddChild(addressGrid, addressItem);

            tempObj.transform.FindChild("Bg1").FindChild("Name").GetComponent<UILabel>().text = receivingModelList[i].re_user_name;

            tempObj.transform.FindChild("Bg1").FindChild("Id").GetComponent<UILabel>().text = receivingModelList[i].re_id;
            
            tempObj.transform.FindChild("Bg1").FindChild("Telephone").GetComponent<UILabel>().text = receivingModelList[i].re_phone;
                  
            tempObj.transform.FindChild("Bg1").FindChild("Address").GetComponent<UILabel>().text = receivingModelList[i].re_address;


            // is_default is compared as the string "1", and any other value leaves the toggle off.
            if (receivingModelList[i].is_default.Equals("1")) {
                tempObj.transform.FindChild("Bg2").FindChild("DefaultAddress").GetComponent<UIToggle>().startsActive = true;
            } else {
                tempObj.transform.FindChild("Bg2").FindChild("DefaultAddress").GetComponent<UIToggle>().startsActive = false;
            }

            if (startScroll) {
                tempObj.GetComponent<UIDragScrollView>().enabled = true;
            } else {
                tempObj.GetComponent<UIDragScrollView>().enabled = false;
            }
            
            tempObj.SetActive(true);        
        }

        // Asks UIGrid to lay out the newly added children.
        addressGrid.GetComponent<UIGrid>().repositionNow = true;
    }


    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        // Starts the incoming screen 840 units to the right. The coroutine then tweens it to 0 and
        // the old screen to -840, so both move left together.
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);

        fromObj.SetActive(true);
        toObj.SetActive(true);

        StartCoroutine(RightToLeftDrag(fromObj, toObj));

        // The banner is updated at the start of every slide.
        CompontFactory.bannerUI.BannerChange();
    }

    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));

        yield return new WaitForSeconds(Config.animSpeed);
        // After the tween time has passed, clicks are released and the old screen is hidden.
        Config.isClick = true;
        toObj.SetActive(false);
    }


    public void RemoveReceivingListItem()
    {
        // Destroy waits until the end of the frame to remove objects, so childCount and
        // GetChild(i) still see every child during the loop, and each child gets destroyed.
        for (int i = 0; i < addressGrid.transform.childCount; i++) {
            GameObject tempObj = addressGrid.transform.GetChild (i).gameObject;
            Destroy(tempObj);
            addressGrid.GetComponent<UIGrid>().Reposition();
        }
    }
}
