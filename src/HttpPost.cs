/*
 * Runs as a Unity MonoBehaviour that carries the app's requests to its HTTP backend and routes the
 * replies back to its screens. Each public Http* method puts its arguments into a string
 * dictionary, passing passwords through Base64.Base64Encrypt, and starts the HttpPostHandler
 * coroutine with an endpoint relative to Config.serverUrl, an EventModule tag and a target
 * GameObject. The coroutine posts the fields as a WWWForm and shows or hides the shared dailogUI
 * loading panel according to the tag. After the reply arrives it parses the body with LitJson and
 * switches on the same tag to build model objects, update static state in Config, and call a UI
 * component picked from the target object by its name. Avatar and comment uploads use two separate
 * coroutines that add binary form parts. Toasts go through ToastHint, which calls the Android
 * activity and drops any call made within 3.5 seconds of the last toast shown.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;
using System.Text;

public class HttpPost : MonoBehaviour
{

    /// <summary>
    /// Loading panel switched with SetActive around requests. It is not created here, so it must be
    /// assigned before any request whose tag shows it. All requests in flight share this one panel,
    /// so a reply that hides it also hides it for any other request still waiting.
    /// </summary>
    public GameObject dailogUI;

    /// <summary>
    /// Time.time at which the last toast was actually shown. Because it starts at 0, ToastHint
    /// drops anything requested before 3.5 seconds of game time have passed.
    /// </summary>
    float toastTime = 0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Sends the registration fields to saveUserInfo.do under EventModule.Register, with the
    /// password passed through Base64.Base64Encrypt using UTF-8. The reply is handled in the
    /// Register case of HttpPostHandler, which ends by calling RegisterUI.ExecuteAnim on
    /// gameObject, so the object passed in must carry a RegisterUI.
    /// </summary>
    public void HttpRegister(String phone, String validation_code, String password, string account, String username, GameObject gameObject)
    {
        try
        {
            // Keys are the form field names the endpoint receives. Each key can be added only
            // once, because Dictionary.Add throws on a duplicate.
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("phone", phone);
            postData.Add("validation_code", validation_code);
            postData.Add("password", Base64.Base64Encrypt(password, new UTF8Encoding()));
            postData.Add("account", account);
            postData.Add("user_name", username);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserInfo/saveUserInfo.do", postData, EventModule.Register, gameObject));
        }
        catch (Exception ex)
        {
            // This catch sees only exceptions raised while the dictionary is built and the
            // coroutine is started. Anything thrown while the reply is processed happens in a
            // later frame, after this method has returned, and never reaches here. The other
            // builders that have a try block follow the same pattern.
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Asks saveUserCode.do to issue a validation code for phone. EventModule.Validation is in
    /// neither dialog switch of HttpPostHandler, so no loading panel appears. On success the
    /// reply's code and this request's phone are stored in Config.code and Config.codePhone, and
    /// the Validation case never touches gameObject.
    /// </summary>
    public void HttpValidation(String phone, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("phone", phone);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserCode/saveUserCode.do", postData, EventModule.Validation, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }

    }

    /// <summary>
    /// Renames the user through editUsernameByUid.do. The success branch does not take the new name
    /// from the reply or from user_name. It reads the UIInput on the child named "Username" under
    /// gameObject and then calls ChangeUsernameUI.ExecuteAnim, so the object passed in must be that
    /// screen with that child.
    /// </summary>
    public void HttpEditUsernameByUid(string user_name, string user_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            postData.Add("user_name", user_name);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserInfo/editUsernameByUid.do", postData, EventModule.EditUsernameByUid, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Rebinds the user's phone through editUserPhoneByUid.do. A result of "exist" produces the
    /// TelephoneExit toast instead of a change, and any other non-success result shows a generic
    /// failure text.
    /// </summary>
    public void HttpEditPhoneByUid(string telephone, string user_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            postData.Add("phone", telephone);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserInfo/editUserPhoneByUid.do", postData, EventModule.EditPhoneByUid, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Changes the password, passing both the old and the new value through Base64.Base64Encrypt
    /// before posting. On success ChangePasswordUI.ExecuteAnim runs. A result of "01" shows
    /// OriPasswordError, and every other failure shows the generic failure text.
    /// </summary>
    public void HttpEditPasswordByUid(string user_id, string old_password, string new_password, GameObject gameObject)
    {
        try
        {
            print("old_password==> ***");
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            postData.Add("old_password", Base64.Base64Encrypt(old_password, new UTF8Encoding()));
            postData.Add("new_password", Base64.Base64Encrypt(new_password, new UTF8Encoding()));
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserInfo/editUserPasswordByUid.do", postData, EventModule.EditPasswordByUid, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Logs in via getUserInfo.do with account, encoded password and phone. A success reply with
    /// account_info populates Config.curUserInfo, saves it, calls LoginUI.ExecuteAnim and shows
    /// LoginSuccess. "exist" shows TelephoneExit, and both "passerror" and any other result show
    /// LoginError.
    /// </summary>
    public void HttpLogin(string account, string password, string phone, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("account", account);
            postData.Add("password", Base64.Base64Encrypt(password, new UTF8Encoding()));
            postData.Add("phone", phone);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserInfo/getUserInfo.do", postData, EventModule.Login, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Resets the password using phone and validation code. Its success branch reads account_info
    /// without first testing it for "null", so a success reply must carry a full account_info
    /// object. It then overwrites and persists Config.curUserInfo the same way Login does and calls
    /// ForgetPasswordUI.ExecuteAnim.
    /// </summary>
    public void HttpForgetPassword(string phone, string validation_code, string new_password, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("phone", phone);
            postData.Add("validation_code", validation_code);
            postData.Add("new_password", Base64.Base64Encrypt(new_password, new UTF8Encoding()));
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserInfo/findpassword.do", postData, EventModule.ForgetPassword, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Requests a fresh token for a stored user_id. There is no GameObject parameter, so the
    /// gameObject passed on is this component's own. The LoginAuto case only replaces
    /// Config.curUserInfo.token on success, is silent otherwise, and shows no loading panel.
    /// </summary>
    public void HttpAutoLogin(string user_id)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserInfo/getTokenLogin.do", postData, EventModule.LoginAuto, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Searches schools by name. On success the handler refills Config.findSchoolNameList and
    /// notifies BannerUI, GuanLianUI or HomePageUI, depending on whether gameObject's name contains
    /// "Banner" or "GuanLian". A "schoolnull" result calls HttpQueryNull on BannerUI or HomePageUI.
    /// No loading panel is shown for this tag.
    /// </summary>
    public void HttpSearchSchool(string search_name, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("search_name", search_name);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appSchoolInfo/findSchoolListBySchool.do", postData, EventModule.FindSchool, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Fetches one page of shops for a school and a category. pagecount is the page asked for, sent
    /// as text. The reply returns pagecount and totalpages, which the handler converts to integers
    /// and passes along with the parsed item list.
    /// </summary>
    public void HttpSearchProductByCategoryId(string school_name, string category_id, string pagecount, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("school_name", school_name);
            postData.Add("category_id", category_id);
            postData.Add("pagecount", pagecount);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appSchoolInfo/findShopsInfoByCategory.do", postData, EventModule.SearchProductByCategoryId, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Loads one shop's detail. This tag and OnePayInfoByCommId are the only two for which
    /// HttpPostHandler acts on the screen before the reply arrives: it calls InitProductDetailPage
    /// on the component chosen by gameObject's name and then shows the loading panel.
    /// </summary>
    public void HttpSearchShopInfoByShopId(string school_name, string shops_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("school_name", school_name);
            postData.Add("shops_id", shops_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appShopInfo/findShopsInfoByShopsId.do", postData, EventModule.SearchShopByShopId, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Posts shops_id and phone to findShopTelByShopId.do using this component's own gameObject.
    /// The reply only produces a toast, SendSMSSuccess on success or SeadSMSError otherwise, and no
    /// loading panel is involved.
    /// </summary>
    public void HttpGetShopTelByShopId(string shops_id, string phone)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("shops_id", shops_id);
            postData.Add("phone", phone);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appShopInfo/findShopTelByShopId.do", postData, EventModule.SearchShopTelByShopId, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    //获取分类
    public void HttpGetCategory(GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            // The category_id sent here is a fixed literal rather than an argument. On success,
            // each entry's category_name and category_id become a CategoryModel, and the list goes
            // to ProductListUI.SetCategoryModelList on gameObject. Failure is silent.
            postData.Add("category_id", "1111");
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appSchoolInfo/findCategoryByCategoryName.do", postData, EventModule.GetCategory, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    //获取消息列表
    public void HttpGetInformationList(GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            // new_id is also a fixed literal. The InformationListModel list built from the reply
            // goes to MySelfUI.EnterMessageList when gameObject's name contains "Myself", and
            // otherwise to BannerUI.ExecuteAnim. Failure shows GetDataError.
            postData.Add("new_id", "1111");
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appInformation/findListInformation.do", postData, EventModule.GetInformationList, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    //根据新闻ID查询消息详情
    public void HttpGetInfoDetailByNewId(string news_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            // The detail reply is copied into an InfomationDetailModel, including image URLs from
            // newImgsList, and handed to MessageListEvent.ExecuteAnim. An account_info of "null"
            // gives the NoData toast.
            postData.Add("news_id", news_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appInformation/findInformationByNewsId.do", postData, EventModule.GetInfoDetail, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Loads the province, city and area tables. It sends a fixed user_id and uses this component's
    /// own gameObject. The GetAddressList case stores the three lists in Config.addressModel
    /// without calling any UI or showing a toast, even on failure.
    /// </summary>
    public void HttpGetAddressList()
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", "111");
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserReceivingCity/findListCity.do", postData, EventModule.GetAddressList, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Creates a delivery address from a ReceivingModel. The re_* fields map onto unprefixed form
    /// names, and user_id comes from re_user_id. On success AddNewAddressUI.ExecuteAnim runs with
    /// the AddNewAddressSuccess toast, and no loading panel is shown.
    /// </summary>
    public void HttpAddReceiving(ReceivingModel receivingModel, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", receivingModel.re_user_id);
            postData.Add("user_name", receivingModel.re_user_name);
            postData.Add("phone", receivingModel.re_phone);
            postData.Add("mail", receivingModel.re_mail);
            postData.Add("address", receivingModel.re_address);
            postData.Add("province_id", receivingModel.re_province_id);
            postData.Add("city_id", receivingModel.re_city_id);
            postData.Add("area_id", receivingModel.re_area_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appReceiving/saveReceiving.do", postData, EventModule.SaveReceiving, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Lists the user's saved addresses. The handler builds one ReceivingModel per entry and passes
    /// the list to SubmitOrderUI, SubmitOnePayOrderUI or AddressManagerUI according to gameObject's
    /// name. A non-success result is silent.
    /// </summary>
    public void HttpGetReceivingListByUserId(string user_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appReceiving/findReceivingListByUserId.do", postData, EventModule.FindReceivingListByUserId, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Loads one address for editing. Only re_id and the display fields are copied from the reply;
    /// the province, city and area ids are not. The model goes to
    /// AddressManagerUI.SetEditReceivingModel.
    /// </summary>
    public void HttpGetReceivingByReId(string re_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("re_id", re_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appReceiving/findReceivingByReId.do", postData, EventModule.FindReceivingByReId, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Saves changes to an existing address. Unlike HttpAddReceiving, it identifies the record by
    /// re_id and sends no user_id. On success EditAddressUI.ExecuteAnim runs.
    /// </summary>
    public void HttpEditReceiving(ReceivingModel receivingModel, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("re_id", receivingModel.re_id);
            postData.Add("user_name", receivingModel.re_user_name);
            postData.Add("phone", receivingModel.re_phone);
            postData.Add("mail", receivingModel.re_mail);
            postData.Add("address", receivingModel.re_address);
            postData.Add("province_id", receivingModel.re_province_id);
            postData.Add("city_id", receivingModel.re_city_id);
            postData.Add("area_id", receivingModel.re_area_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appReceiving/editReceiving.do", postData, EventModule.EditReceiving, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Deletes an address by re_id. On success the handler first removes the item from
    /// AddressManagerUI. It then requests the whole list again through CompontFactory.httpPost with
    /// the same gameObject, so the list is rebuilt from the server's data when that second reply
    /// arrives in the FindReceivingListByUserId case.
    /// </summary>
    public void HttpDeleteReceivingByReId(string re_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("re_id", re_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appReceiving/deleteReceivingByReId.do", postData, EventModule.DeleteReceiving, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Marks re_id as the user's default address. It uses this component's own gameObject, and the
    /// reply only produces a success or an error toast.
    /// </summary>
    public void HttpEditReceivingIsdefault(string re_id, string user_id)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("re_id", re_id);
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appReceiving/editReceivingIsdefault.do", postData, EventModule.EditReceivingIsdefault, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Fetches the default address for an order screen. An account_info of "null" leads to
    /// NoAddress; anything else is filled into a ReceivingModel, including is_default, for
    /// SetReceivingModel. Both calls go to SubmitOnePayOrderUI when gameObject's name contains
    /// "SubmitOnePayOrder", and to SubmitOrderUI otherwise.
    /// </summary>
    public void HttpFindReceivingDefaultByUserId(string user_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appReceiving/findReceivingDefaultByReId.do", postData, EventModule.FindReceivingDefaultByUserId, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Places a shop order. Several form names differ from the model's: shops_id comes from
    /// product_id, num_day from time, and count_price from total_price. user_id is taken from
    /// Config.curUserInfo rather than from the model, so that object must already hold the
    /// logged-in user.
    /// </summary>
    public void HttpSubmitOrder(SubmitOrderModel submitOrderModel, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("shops_id", submitOrderModel.product_id);
            postData.Add("user_id", Config.curUserInfo.user_id);
            postData.Add("school_name", submitOrderModel.school_name);
            postData.Add("phone", submitOrderModel.phone);
            postData.Add("category_id", submitOrderModel.category_id);
            postData.Add("num_day", submitOrderModel.time);
            postData.Add("count_price", submitOrderModel.total_price);
            postData.Add("re_id", submitOrderModel.re_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appOrderInfo/saveOrderInfo.do", postData, EventModule.SubmitOrder, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Lists the user's orders that have the given trade_status. The handler builds one
    /// MyOrderModel per order and passes the list to MySelfUI, EvaluatedDetailUI, PaySuccessUI or
    /// MyOrderUI according to gameObject's name.
    /// </summary>
    public void HttpFindOrderListByStatus(string user_id, string trade_status, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("trade_status", trade_status);
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appOrderInfo/findOrderInfoByTradeStatus.do", postData, EventModule.FindOrderListByStatus, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Loads one shop order. The reply becomes an OrderInfo. It goes to OrderListEvent if
    /// gameObject's name contains "OrderItem", to PaySuccessUI if it contains "PaySuccessPanel",
    /// and to MyOrderUI otherwise.
    /// </summary>
    public void HttpGetOrderInfoByOrderId(string order_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("order_id", order_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appOrderInfo/findOrderInfoByOrderId.do", postData, EventModule.GetOrderInfoByOrderId, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Lists the user's comments. The handler tests account_info for "null" before it looks at
    /// result, so such a reply always gives MySelfUI.EnterMyEvaluated an empty list plus a NoData
    /// toast. Otherwise each entry, with its commentImgs URLs, becomes an EvaluationListModel.
    /// </summary>
    public void HttpGetEvaluationListByUserId(string user_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appComment/findCommentListByUserId.do", postData, EventModule.GetEvaluationList, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Checks for a newer app version. On success the reply's version_number and version_address
    /// form a VersionModel for BannerUI.NewVersionJudge. customer_service is also stored in
    /// Config.customTelephone.
    /// </summary>
    public void HttpGetNewVersion(string user_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appVersionNum/findNewVersionNum.do", postData, EventModule.GetNewVersion, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Submits a comment with up to five images. The text fields are collected here as in the other
    /// builders, but the post goes through HttpPostHandlerCommentInfo, which appends the images as
    /// binary parts and handles its own reply.
    /// </summary>
    public void HttpSaveCommentInfo(SubmitEvaluationModel submitEvaluationModel, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", submitEvaluationModel.user_id);
            postData.Add("shops_id", submitEvaluationModel.shops_id);
            postData.Add("user_name", submitEvaluationModel.user_name);
            postData.Add("trade_num", submitEvaluationModel.trade_num);
            postData.Add("content", submitEvaluationModel.content);
            postData.Add("service_mark", submitEvaluationModel.service_mark);
            postData.Add("food_mark", submitEvaluationModel.food_mark);
            postData.Add("coach_mark", submitEvaluationModel.coach_mark);
            postData.Add("order_id", submitEvaluationModel.order_id);
            StartCoroutine(HttpPostHandlerCommentInfo(Config.serverUrl + "appComment/saveCommentInfo.do", postData, submitEvaluationModel, EventModule.SaveCommentInfo, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Records a completed shop payment through saveSuccessOrderInfo.do. On success the reply
    /// becomes an OrderSuccessModel that is passed to PayOrderUI.SetOrderSuccessModel on
    /// gameObject. Any other result shows GetDataError.
    /// </summary>
    public void HttpSaveSuccessOrderInfo(string user_id, string trade_num, string buyer_email, string trade_no, string re_id, string transaction_type, string out_trade_no, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            postData.Add("trade_num", trade_num);
            postData.Add("re_id", re_id);
            postData.Add("buyer_email", string.Empty);
            postData.Add("trade_no", string.Empty);
            postData.Add("transaction_type", transaction_type);
            postData.Add("out_trade_no", out_trade_no);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appOrderInfo/saveSuccessOrderInfo.do", postData, EventModule.SaveSuccessOrderInfo, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Posts the purchase identifiers to saveUserShopsCode.do using this component's own
    /// gameObject. A success reply shows the PaySuccessSms toast, anything else is silent, and no
    /// loading panel appears.
    /// </summary>
    public void HttpPaySuccessSms(string user_id, string shops_id, string phone, string trade_num)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            postData.Add("shops_id", shops_id);
            postData.Add("phone", phone);
            postData.Add("trade_num", trade_num);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserShopsCode/saveUserShopsCode.do", postData, EventModule.PaySuccessSms, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Uploads a new avatar. The string dictionary taken by HttpPostHandler cannot hold the image
    /// bytes, so HttpPostEditHeadImage builds its own form with a binary part.
    /// </summary>
    public void HttpEditHead(string user_id, byte[] img, GameObject gameObject)
    {
        try
        {
            StartCoroutine(HttpPostEditHeadImage(Config.serverUrl + "appUserInfo/editUserImgByUserId.do", user_id, img, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Lists shops of interest for school_name. Each entry becomes a ProductInfoListModel, with
    /// shops_desc filled from shops_intro, and the list goes to PayOrderUI.SetProductList. An
    /// account_info of "null" sends an empty list rather than a toast.
    /// </summary>
    public void HttpFindInterestShopsInfo(string school_name, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("school_name", school_name);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appSchoolInfo/findInterestShopsInfo.do", postData, EventModule.InterestShopInfo, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Logs in with a third-party account identified by uid and login_type. A success reply passes
    /// its own user_id and phone fields to LoginUI.LoginForQQAndSinaExist. A "nullphone" result
    /// calls LoginForQQAndSinaNoExist, and any other result is silent.
    /// </summary>
    public void HttpLoginQQAndSina(string uid, string nickname, string sex, string imgurl, string login_type, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("uid", uid);
            postData.Add("nickname", nickname);
            postData.Add("sex", sex);
            postData.Add("imgurl", imgurl);
            postData.Add("login_type", login_type);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserInfo/findQQAndWeiboByLogin.do", postData, EventModule.FindQQAndWeiboByLogin, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Binds a phone to a third-party uid. On success the reply's user_id goes to
    /// TelephonePanelUI.SaveSuccess on gameObject; other results are silent.
    /// </summary>
    public void HttpAddTelephone(string uid, string phone, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("uid", uid);
            postData.Add("phone", phone);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appUserInfo/editPhoneByUid.do", postData, EventModule.EditPhoneQQAndSina, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /**请求红包*/
    public void HttpRedBagSave(string user_id, GameObject gameObject)
    {
        // Requests a red bag for user_id. On success HongBaoUI.ShowHongBao receives the reply's
        // denomination and true. On "rednull" it receives "0" and false.
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appMyRedInfo/saveMyRed.do", postData, EventModule.RedBagSave, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /**我的红包列表*/
    public void HttpFindRedBagList(string user_id, GameObject gameObject)
    {
        // Lists the user's red bags. The reply carries two arrays, redList and account_info, which
        // the MyHongBao case turns into a dictionary and a model list for
        // MySelfUI.HongBaoExecuteAnim.
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appMyRedInfo/findRedBagList.do", postData, EventModule.MyHongBao, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Loads the one-pay categories. Each entry becomes an OnePayCategoryModel, and the list goes
    /// to HomePageUI when gameObject's name contains "HomePage", and otherwise to OnePayUI. Failure
    /// shows GetDataError.
    /// </summary>
    public void HttpFindListHappyCategory(string user_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appHappyCategory/findListHappyCategory.do", postData, EventModule.FindListHappyCategory, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// On success the reply's hour, minute and seconds strings go unchanged to
    /// HomePageUI.EnterHongBaoUI. Failure is silent, and no loading panel is shown.
    /// </summary>
    public void HttpFindRedStartTime(string user_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appMyRedInfo/findRedStartTime.do", postData, EventModule.FindRedStartTime, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Lists one-pay items in a category. The items go to HomePageUI.EnterOnePayUI or
    /// OnePayUI.SetOnePayListByCategoryId, depending on whether the name contains "HomePage". An
    /// account_info of "null" sends an empty list to the same target and then shows NoData.
    /// </summary>
    public void HttpFindListHappyShopping(string category_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("category_id", category_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appHappyShopping/findListHappyShopping.do", postData, EventModule.FindListHappyShopping, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Places a one-pay order. Its reply is handled in the SaveHappyOrderInfo case, which builds a
    /// PayModel for SubmitOnePayOrderUI.ToPayOrder. This tag shows no loading panel.
    /// </summary>
    public void HttpSaveHappyOrderInfo(string comm_id, string user_id, string phone, string category_id, string count_price, string re_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("comm_id", comm_id);
            postData.Add("user_id", user_id);
            postData.Add("phone", phone);
            postData.Add("category_id", category_id);
            postData.Add("count_price", count_price);
            postData.Add("re_id", re_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appHappyOrderInfo/saveHappyOrderInfo.do", postData, EventModule.SaveHappyOrderInfo, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Lists the user's one-pay orders that have the given trade_status. The handler builds one
    /// OnePayOrderListModel per order and chooses the receiving screen by gameObject's name.
    /// </summary>
    public void HttpFindHappyOrderInfoByUserId(string user_id, string trade_status, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            postData.Add("trade_status", trade_status);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appHappyOrderInfo/findHappyOrderInfoByUserId.do", postData, EventModule.FindHappyOrderInfoByUserId, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Records a completed one-pay payment. On success PayOrderUI.SaveOnePayOrder is called on
    /// gameObject, with no data taken from the reply. Otherwise GetDataError is shown.
    /// </summary>
    public void HttpSaveSuccessHappyOrderInfo(string user_id, string trade_num, string buyer_email, string trade_no, string re_id, string transaction_type, string out_trade_no, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            postData.Add("trade_num", trade_num);
            postData.Add("re_id", re_id);
            postData.Add("buyer_email", string.Empty);
            postData.Add("trade_no", string.Empty);
            postData.Add("transaction_type", transaction_type);
            postData.Add("out_trade_no", out_trade_no);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appHappyOrderInfo/saveSuccessHappyOrderInfo.do", postData, EventModule.SaveSuccessHappyOrderInfo, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Loads one one-pay item's detail. As with SearchShopByShopId, the target screen's
    /// InitProductDetailPage runs before the reply arrives, and the loading panel is shown
    /// immediately.
    /// </summary>
    public void HttpOnePayInfoByCommId(string comm_id, GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("comm_id", comm_id);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appHappyShopping/findShopsInfoByShopsId.do", postData, EventModule.OnePayInfoByCommId, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Loads one one-pay order, sending comm_type alongside order_id. The reply becomes an
    /// OnePayOrderInfoModel for OrderOnePayListEvent.EnterOrderInfo, so gameObject must carry that
    /// component.
    /// </summary>
    public void HttpFindOrderInfoByOrderId(string order_id,string comm_type,GameObject gameObject)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("order_id", order_id);
            postData.Add("comm_type", comm_type);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appHappyOrderInfo/findOrderInfoByOrderId.do", postData, EventModule.FindOrderInfoByOrderId, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    //申请退款/(商家超时，退款)
    public void HttpUserRefundAudit(string user_id, string trade_num)
    {
        // Requests a refund for a shop order using this component's own gameObject. The reply only
        // produces RefundAuditSuccess or RefundAuditError, with no loading panel.
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            postData.Add("trade_num", trade_num);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appOrderInfo/userRefundAudit.do", postData, EventModule.UserRefundAudit, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// Same as HttpUserRefundAudit, but posts to the one-pay order endpoint under its own tag. Its
    /// reply produces the same two toasts.
    /// </summary>
    public void HttpOnePayRefundAudit(string user_id, string trade_num)
    {
        try
        {
            Dictionary<string, string> postData = new Dictionary<string, string>();
            postData.Add("user_id", user_id);
            postData.Add("trade_num", trade_num);
            StartCoroutine(HttpPostHandler(Config.serverUrl + "appHappyOrderInfo/userRefundAudit.do", postData, EventModule.UserHappyRefundAudit, gameObject));
        }
        catch (Exception ex)
        {
            MonoBehaviour.print("ex==> " + ex.Message);
            ToastHint(Location.ExceptionText);
        }
    }

    /// <summary>
    /// This builder and those after it have no try/catch, so an exception while building the form
    /// or starting the coroutine reaches the caller instead of becoming an ExceptionText toast. The
    /// MyIntegral reply fills a MyIntegralModel, including its integralList rules, for
    /// MySelfUI.EnterMyIntegral.
    /// </summary>
    public void HttpMyIntegral(string user_id, GameObject gameObject)
    {
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("user_id", user_id);
        StartCoroutine(HttpPostHandler(Config.serverUrl + "appMyIntegralInfo/findMyIntegralList.do", postData, EventModule.MyIntegral, gameObject));
    }

    //是否有新消息
    public void HttpNewMessage(string user_id, GameObject gameObject)
    {
        // On success the reply's message_status is stored in Config.isNewMessage. Then HomePageUI
        // (name contains "Home") or BannerUI is told to refresh through SetNewMessage.
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("user_id", user_id);
        StartCoroutine(HttpPostHandler(Config.serverUrl + "appInformation/findInformationByUserId.do", postData, EventModule.NewMessage, gameObject));
    }

    //修改是否有新消息
    public void HttpUpdateNewMessage(string user_id, GameObject gameObject)
    {
        // On success Config.isNewMessage is set to "0" locally and BannerUI.SetNewMessage is
        // called. The passed object must therefore carry a BannerUI, whichever screen made the
        // request.
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("user_id", user_id);
        StartCoroutine(HttpPostHandler(Config.serverUrl + "appInformation/editInformationByUserId.do", postData, EventModule.UpdateNewMessage, gameObject));
    }

    //首页轮播图
    public void HttpFindSlidesImgs(string user_id, GameObject gameObject)
    {
        // On success each slide's slide_Isnew, slide_id and slide_img form a SliderImgModel, and
        // the list goes to HomePageUI.SliderImageHandler. Failure is silent.
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("user_id", user_id);
        StartCoroutine(HttpPostHandler(Config.serverUrl + "appSlides/findSlidesImgs.do", postData, EventModule.FindSlidesImgs, gameObject));
    }

    //轮播图查看后修改状态
    public void HttpEditSlidesImgsBySlideId(string slide_id)
    {
        // Uses this component's own gameObject. The EditSlidesImgsBySlideId case does nothing with
        // the reply, so the only effect of this call is the post itself.
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("slide_id", slide_id);
        StartCoroutine(HttpPostHandler(Config.serverUrl + "appSlides/editSlidesImgsBySlideId.do", postData, EventModule.EditSlidesImgsBySlideId, gameObject));
    }

    //用户取消订单
    public void HttpCancelOrder(string user_id, string trade_num, GameObject gameObject)
    {
        // Cancels an order. This tag follows the group rule for showing and hiding the panel. On
        // success MyOrderUI.RemoveOneOrder is called on gameObject, and failure is silent.
        Dictionary<string, string> postData = new Dictionary<string, string>();
        postData.Add("user_id", user_id);
        postData.Add("trade_num", trade_num);
        StartCoroutine(HttpPostHandler(Config.serverUrl + "appOrderInfo/userResetOrder.do", postData, EventModule.CancelOrder, gameObject));
    }

    /// <summary>
    /// Posts user_id and the avatar bytes, keeping the loading panel visible for the whole wait. On
    /// success the reply's user_imgurl goes to MySelfUI.ExecuteAnim with the EditHeadSuccess toast.
    /// Any other result shows EditHeadError, and a transport error gives only the network toast.
    /// </summary>
    IEnumerator HttpPostEditHeadImage(string url, string user_id, byte[] img, GameObject gameObject)
    {
        string jsonText = string.Empty;
        WWWForm form = new WWWForm();  //为给服务器传递一个表单
        form.AddField("user_id", user_id);
        // Adding binary data makes WWWForm use multipart encoding; the bytes travel under the
        // field name img.
        form.AddBinaryData("img", img);
        WWW www = new WWW(url, form);//括号里面url:为服务器端地址， form：是表单，为传过去的东西

        // The panel is shown once the request has started and hidden as soon as it ends, before
        // the error check, so it also closes when the request fails.
        dailogUI.SetActive(true);
        yield return www; //等待下载
        dailogUI.SetActive(false);

        // On a transport error jsonText stays empty, and the check below uses that to skip
        // parsing. An empty body from the server is skipped the same way, with no toast.
        if (www.error != null)
        {
            jsonText = string.Empty;
            ToastHint("网络异常！");
            Debug.Log("error is :" + www.error);
        }
        else
        {
            jsonText = www.text;
            Debug.Log("request result :" + www.text);
        }

        // The reply is parsed only when there is text. Its result field then chooses between the
        // success path and the EditHeadError toast.
        if (!string.Empty.Equals(jsonText))
        {
            JsonData data = JsonMapper.ToObject(jsonText);
            if (data["result"].Equals("success"))
            {
                ToastHint(Location.EditHeadSuccess);
                gameObject.GetComponent<MySelfUI>().ExecuteAnim(data["user_imgurl"].ToString());
            }
            else
            {
                ToastHint(Location.EditHeadError);
            }
        }
    }

    /// <summary>
    /// Works like HttpPostHandler but for comment submissions. The string fields are copied into
    /// the form first, and the images are then appended as binary parts. The loading panel is
    /// always shown for the whole wait, and the reply is handled inline rather than through the
    /// large switch.
    /// </summary>
    IEnumerator HttpPostHandlerCommentInfo(string url, Dictionary<string, string> postData, SubmitEvaluationModel submitEvaluationModel, EventModule curEventModule, GameObject gameObject)
    {
        string jsonText = string.Empty;
        WWWForm form = new WWWForm();  //为给服务器传递一个表单
        foreach (KeyValuePair<string, string> postArg in postData)
        {
            form.AddField(postArg.Key, postArg.Value);
        }
        if (submitEvaluationModel.img1 != null)
        {
            form.AddBinaryData("img1", submitEvaluationModel.img1);
        }
        else
        {
            // img1 is always sent: when there is no first image, a one-byte array takes its place.
            // img2 to img5 are added only when present. With images in slots 1 and 3, for example,
            // the form carries only img1 and img3 as binary parts.
            form.AddBinaryData("img1", new byte[1]);
        }

        if (submitEvaluationModel.img2 != null)
        {
            form.AddBinaryData("img2", submitEvaluationModel.img2);
        }
        if (submitEvaluationModel.img3 != null)
        {
            form.AddBinaryData("img3", submitEvaluationModel.img3);
        }
        if (submitEvaluationModel.img4 != null)
        {
            form.AddBinaryData("img4", submitEvaluationModel.img4);
        }
        if (submitEvaluationModel.img5 != null)
        {
            form.AddBinaryData("img5", submitEvaluationModel.img5);
        }
        WWW www = new WWW(url, form);//括号里面url:为服务器端地址， form：是表单，为传过去的东西

        dailogUI.SetActive(true);
        yield return www; //等待下载
        dailogUI.SetActive(false);

        if (www.error != null)
        {
            jsonText = string.Empty;
            ToastHint("网络异常！");
            Debug.Log("error is :" + www.error);
        }
        else
        {
            jsonText = www.text;
            Debug.Log("request result :" + www.text);
        }

        if (!string.Empty.Equals(jsonText))
        {
            JsonData data = JsonMapper.ToObject(jsonText);
            if (data["result"].Equals("success"))
            {
                ToastHint(Location.SaveCommentInfoSuccess);
                // On success the screen is chosen by name. A gameObject whose name contains
                // "MyEvaluated" gets MyEvaluatedUI.ExecuteAnim, and any other gets
                // EvaluatedDetailUI.ExecuteAnim. A non-success result shows SaveCommentInfoError.
                if (gameObject.name.Contains("MyEvaluated"))
                {
                    gameObject.GetComponent<MyEvaluatedUI>().ExecuteAnim();
                }
                else
                {
                    gameObject.GetComponent<EvaluatedDetailUI>().ExecuteAnim();
                }
            }
            else
            {
                ToastHint(Location.SaveCommentInfoError);
            }
        }
    }

    /// <summary>
    /// Shared request coroutine for forms made only of strings. It works in three phases. Before
    /// the wait it may prepare the target screen and show the loading panel. After the wait it
    /// hides the panel for the tags that showed it. Finally it parses the body and runs the branch
    /// for the tag. postData stays in scope the whole time, which the Validation case relies on to
    /// read back the phone it sent.
    /// </summary>
    IEnumerator HttpPostHandler(string url, Dictionary<string, string> postData, EventModule curEventModule, GameObject gameObject)
    {
        string jsonText = string.Empty;
        WWWForm form = new WWWForm();  //为给服务器传递一个表单
        foreach (KeyValuePair<string, string> postArg in postData)
        {
            form.AddField(postArg.Key, postArg.Value);
        }
        // Creating the WWW object starts the request. The switch below runs while the request is
        // in flight, and the yield further down waits for it to finish.
        WWW www = new WWW(url, form);//括号里面url:为服务器端地址， form：是表单，为传过去的东西
        // Before the wait, this switch decides per tag whether to show dailogUI. Tags not listed
        // here, such as Validation, FindSchool, GetCategory or SaveReceiving, never show it. Any
        // tag that shows the panel must also appear in the hiding switch after the yield, or the
        // panel stays up after the reply.
        switch (curEventModule)
        {
            case EventModule.Register:
            case EventModule.EditUsernameByUid:
            case EventModule.EditPhoneByUid:
            case EventModule.EditPasswordByUid:
            case EventModule.Login:
            case EventModule.ForgetPassword:
            case EventModule.SearchProductByCategoryId:
            case EventModule.GetInformationList:
            case EventModule.GetInfoDetail:
            case EventModule.FindReceivingListByUserId:
            case EventModule.FindReceivingByReId:
            case EventModule.SubmitOrder:
            case EventModule.FindOrderListByStatus:
            case EventModule.GetOrderInfoByOrderId:
            case EventModule.GetEvaluationList:
            case EventModule.SaveSuccessOrderInfo:
            case EventModule.InterestShopInfo:
            case EventModule.FindQQAndWeiboByLogin:
            case EventModule.EditPhoneQQAndSina:
            case EventModule.RedBagSave:
            case EventModule.MyHongBao:
            case EventModule.FindListHappyShopping:
            case EventModule.FindHappyOrderInfoByUserId:
            case EventModule.SaveSuccessHappyOrderInfo:
            case EventModule.CancelOrder:
                // For this group the panel is shown unless the target's name contains "Product". A
                // target whose name does contain it must carry a ProductListUI, and the panel then
                // shows only when its isCategotyEvent is true. For example, a target named
                // "HomePage" always shows it, while a "ProductList" target with isCategotyEvent
                // false does not.
                if (!gameObject.name.Contains("Product"))
                {
                    dailogUI.SetActive(true);
                }
                else if (gameObject.GetComponent<ProductListUI>().isCategotyEvent)
                {
                    dailogUI.SetActive(true);
                }
                break;
            case EventModule.SearchShopByShopId:
                if (gameObject.name.Contains("PayDetail"))
                {
                    // Name checks run in order, so a name containing "PayDetail" never reaches the
                    // later tests. A target matching neither substring must carry a
                    // ProductListEvent.
                    gameObject.GetComponent<OrderDetailUI>().InitProductDetailPage();
                }
                else if (gameObject.name.Contains("InterestedProductListItem"))
                {
                    gameObject.GetComponent<InterestProductListEvent>().InitProductDetailPage();
                }
                else
                {
                    gameObject.GetComponent<ProductListEvent>().InitProductDetailPage();
                }
                dailogUI.SetActive(true);
                break;
            // One-pay items follow the same pattern as SearchShopByShopId. The detail screen is
            // prepared first, chosen by "OnePayDetailOrderXuni", then "OnePayDetailOrderShiti",
            // and OnePayUI if neither matches, and then the panel is shown.
            case EventModule.OnePayInfoByCommId:
                if (gameObject.name.Contains("OnePayDetailOrderXuni"))
                {
                    gameObject.GetComponent<OnePayOrderDetailXuni>().InitProductDetailPage();
                }
                else if (gameObject.name.Contains("OnePayDetailOrderShiti"))
                {
                    gameObject.GetComponent<OnePayOrderDetailShiti>().InitProductDetailPage();
                }
                else
                {
                    gameObject.GetComponent<OnePayUI>().InitProductDetailPage();
                }
                dailogUI.SetActive(true);
                break;
            // One-pay order details show the panel unconditionally, and the hiding switch below
            // hides it unconditionally.
            case EventModule.FindOrderInfoByOrderId:
                dailogUI.SetActive(true);
                break;
        }

        // Suspends the coroutine until the WWW request completes, whether or not it failed.
        // Everything after this line runs in a later frame.
        yield return www; //等待下载
        // After the wait, this switch hides the panel for the tags that showed it.
        // SearchShopByShopId, OnePayInfoByCommId and FindOrderInfoByOrderId are hidden
        // unconditionally here. SearchProductByCategoryId is hidden under the same name and
        // isCategotyEvent rule that decided whether it was shown.
        switch (curEventModule)
        {
            case EventModule.Register:
            case EventModule.EditUsernameByUid:
            case EventModule.EditPhoneByUid:
            case EventModule.EditPasswordByUid:
            case EventModule.Login:
            case EventModule.ForgetPassword:
            case EventModule.SearchShopByShopId:
            case EventModule.GetInformationList:
            case EventModule.GetInfoDetail:
            case EventModule.FindReceivingListByUserId:
            case EventModule.FindReceivingByReId:
            case EventModule.SubmitOrder:
            case EventModule.FindOrderListByStatus:
            case EventModule.GetOrderInfoByOrderId:
            case EventModule.GetEvaluationList:
            case EventModule.SaveSuccessOrderInfo:
            case EventModule.InterestShopInfo:
            case EventModule.FindQQAndWeiboByLogin:
            case EventModule.EditPhoneQQAndSina:
            case EventModule.RedBagSave:
            case EventModule.MyHongBao:
            case EventModule.FindListHappyShopping:
            case EventModule.FindHappyOrderInfoByUserId:
            case EventModule.SaveSuccessHappyOrderInfo:
            case EventModule.OnePayInfoByCommId:
            case EventModule.FindOrderInfoByOrderId:
            case EventModule.CancelOrder:
                dailogUI.SetActive(false);
                break;
            case EventModule.SearchProductByCategoryId:
                if (!gameObject.name.Contains("Product"))
                {
                    dailogUI.SetActive(false);
                }
                else if (gameObject.GetComponent<ProductListUI>().isCategotyEvent)
                {
                    dailogUI.SetActive(false);
                }
                break;
            default: break;
        }

        if (www.error != null)
        {
            jsonText = string.Empty;
            ToastHint("网络异常！");
            Debug.Log("error is :" + www.error);
        }
        else
        {
            jsonText = www.text;
            Debug.Log("request result :" + www.text);
        }
        // The body has already been copied into jsonText, so the WWW can be released before
        // parsing; nothing below touches www again.
        www.Dispose();

        // An empty jsonText, whether from a transport error or an empty body, skips every tag's
        // handling. No callback is made and no further toast appears.
        if (!string.Empty.Equals(jsonText))
        {
            // Malformed text makes JsonMapper.ToObject throw. This runs inside the coroutine after
            // the builder has returned, so no caller's catch applies and the rest of this reply's
            // handling does not run.
            JsonData data = JsonMapper.ToObject(jsonText);
            // Handles the reply per tag. Most cases compare result with "success", copy fields
            // from account_info into a model using ToString, and pass the model to a component on
            // gameObject chosen by substrings of gameObject.name. Renaming a screen object
            // therefore changes which branch runs.
            switch (curEventModule)
            {
                // When a success reply has an account_info other than "null", the user it
                // describes becomes the current user. Its fields are copied into
                // Config.curUserInfo, with the password passed back through Base64.Base64Decrypt.
                // The object is then saved with GameData.Save under KeyData.UserInfo before
                // RegisterUI.ExecuteAnim runs.
                case EventModule.Register:
                    if (data["result"].Equals("success"))
                    {
                        if (!data["account_info"].Equals("null"))
                        {
                            Config.curUserInfo.user_id = data["account_info"]["user_id"].ToString();
                            Config.curUserInfo.account = data["account_info"]["account"].ToString();
                            Config.curUserInfo.password = Base64.Base64Decrypt(data["account_info"]["password"].ToString(), new UTF8Encoding());
                            Config.curUserInfo.telephone = data["account_info"]["phone"].ToString();
                            Config.curUserInfo.token = data["account_info"]["token"].ToString();
                            Config.curUserInfo.user_name = data["account_info"]["user_name"].ToString();
                            Config.curUserInfo.user_imgurl = data["account_info"]["user_imgurl"].ToString();
                            GameData.Save<UserInfo>(KeyData.UserInfo.ToString(), Config.curUserInfo);

                            gameObject.GetComponent<RegisterUI>().ExecuteAnim();
                        }
                        else
                        {
                            // A success result whose account_info is "null" produces
                            // RegisterRepeat. This is separate from the "exist" result below,
                            // which produces TelephoneExit.
                            ToastHint(Location.RegisterRepeat);
                        }
                    }
                    else if (data["result"].Equals("exist"))
                    {
                        ToastHint(Location.TelephoneExit);
                    }
                    else
                    {
                        ToastHint("数据获取失败！");
                    }
                    break;
                case EventModule.Validation:
                    if (data["result"].Equals("success"))
                    {
                        Config.code = data["code"].ToString();
                        // postData is the dictionary HttpValidation built, so the stored number is
                        // the one the code was requested for, not whatever the screen holds by the
                        // time the reply arrives.
                        Config.codePhone = postData["phone"];
                        Debug.Log("code==> " + Config.code);
                    }
                    else
                    {
                        ToastHint("数据获取失败！");
                    }
                    break;
                case EventModule.EditUsernameByUid:
                    if (data["result"].Equals("success"))
                    {
                        // FindChild looks up a child named "Username". If that child does not
                        // exist, GetComponent on the null result throws and the coroutine stops
                        // before the success toast.
                        Config.curUserInfo.user_name = gameObject.transform.FindChild("Username").GetComponent<UIInput>().value;
                        gameObject.GetComponent<ChangeUsernameUI>().ExecuteAnim();
                        ToastHint(Location.EditSuccess);
                    }
                    else
                    {
                        ToastHint("更改失败，请检查网络！");
                    }
                    break;
                case EventModule.EditPhoneByUid:
                    if (data["result"].Equals("success"))
                    {
                        // The new number is read from the "Account" child input, so the screen's
                        // field, not the telephone argument given to HttpEditPhoneByUid, becomes
                        // Config.curUserInfo.telephone.
                        string account = gameObject.transform.FindChild("Account").GetComponent<UIInput>().value;
                        Config.curUserInfo.telephone = account;
                        gameObject.GetComponent<ChangeTelephoneBindingUI>().ExecuteAnim();
                        ToastHint(Location.EditSuccess);
                    }
                    else if (data["result"].Equals("exist"))
                    {
                        ToastHint(Location.TelephoneExit);
                    }
                    else
                    {
                        ToastHint("更改失败，请检查网络！");
                    }
                    break;
                case EventModule.EditPasswordByUid:
                    if (data["result"].Equals("success"))
                    {
                        // The value stored is the text typed in the "PasswordNew" child input, as
                        // entered. Login and registration instead store the server's value after
                        // Base64.Base64Decrypt.
                        Config.curUserInfo.password = gameObject.transform.FindChild("PasswordNew").GetComponent<UIInput>().value;
                        gameObject.GetComponent<ChangePasswordUI>().ExecuteAnim();
                        ToastHint(Location.EditSuccess);
                    }
                    else
                    {
                        if (data["result"].Equals("01"))
                        {
                            ToastHint(Location.OriPasswordError);
                        }
                        else
                        {
                            ToastHint("更改失败，请检查网络！");
                        }
                    }
                    break;
                case EventModule.Login:
                    if (data["result"].Equals("success"))
                    {
                        // Same copy and save sequence as in Register. The difference is the
                        // callback, LoginUI.ExecuteAnim, and the LoginSuccess toast that follows
                        // it. An account_info of "null" shows LoginNull instead.
                        if (!data["account_info"].Equals("null"))
                        {
                            Config.curUserInfo.user_id = data["account_info"]["user_id"].ToString();
                            Config.curUserInfo.account = data["account_info"]["account"].ToString();
                            Config.curUserInfo.password = Base64.Base64Decrypt(data["account_info"]["password"].ToString(), new UTF8Encoding());
                            Config.curUserInfo.telephone = data["account_info"]["phone"].ToString();
                            Config.curUserInfo.token = data["account_info"]["token"].ToString();
                            Config.curUserInfo.user_name = data["account_info"]["user_name"].ToString();
                            Config.curUserInfo.user_imgurl = data["account_info"]["user_imgurl"].ToString();
                            GameData.Save<UserInfo>(KeyData.UserInfo.ToString(), Config.curUserInfo);

                            gameObject.GetComponent<LoginUI>().ExecuteAnim();
                            ToastHint(Location.LoginSuccess);
                        }
                        else
                        {
                            ToastHint(Location.LoginNull);
                        }
                    }
                    else if (data["result"].Equals("exist"))
                    {
                        ToastHint(Location.TelephoneExit);
                    }
                    else if (data["result"].Equals("passerror"))
                    {
                        ToastHint(Location.LoginError);
                    }
                    else
                    {
                        ToastHint(Location.LoginError);
                    }
                    break;
                case EventModule.ForgetPassword:
                    if (data["result"].Equals("success"))
                    {
                        Config.curUserInfo.user_id = data["account_info"]["user_id"].ToString();
                        Config.curUserInfo.account = data["account_info"]["account"].ToString();
                        Config.curUserInfo.password = Base64.Base64Decrypt(data["account_info"]["password"].ToString(), new UTF8Encoding());
                        Config.curUserInfo.telephone = data["account_info"]["phone"].ToString();
                        Config.curUserInfo.token = data["account_info"]["token"].ToString();
                        Config.curUserInfo.user_name = data["account_info"]["user_name"].ToString();
                        Config.curUserInfo.user_imgurl = data["account_info"]["user_imgurl"].ToString();
                        GameData.Save<UserInfo>(KeyData.UserInfo.ToString(), Config.curUserInfo);
                        gameObject.GetComponent<ForgetPasswordUI>().ExecuteAnim();
                        ToastHint(Location.EditSuccess);
                    }
                    else
                    {
                        ToastHint(Location.EditError);
                    }
                    break;
                case EventModule.LoginAuto:
                    if (data["result"].Equals("success"))
                    {
                        Config.curUserInfo.token = data["account_info"]["token"].ToString();
                    }
                    break;
                case EventModule.FindSchool:
                    if (data["result"].Equals("success"))
                    {
                        // The shared list is cleared first, so it only ever holds the latest
                        // search's names. With two schools in the reply, for example, it ends with
                        // exactly those two entries.
                        Config.findSchoolNameList.Clear();
                        JsonData schools = data["account_info"];
                        for (int i = 0; i < schools.Count; i++)
                        {
                            Config.findSchoolNameList.Add(schools[i]["s_school_name"].ToString());
                        }
                        // "Banner" is tested before "GuanLian", which matters only for a name
                        // containing both. Any other target is treated as the home page and must
                        // carry a HomePageUI.
                        if (gameObject.name.Contains("Banner"))
                        {
                            gameObject.GetComponent<BannerUI>().HttpQueryCallback();
                        }
                        else if (gameObject.name.Contains("GuanLian"))
                        {
                            gameObject.GetComponent<GuanLianUI>().QueryGuanLianUICallback(Config.findSchoolNameList);
                        }
                        else
                        {
                            gameObject.GetComponent<HomePageUI>().HttpQueryCallback();
                        }
                    }
                    else if (data["result"].Equals("schoolnull"))
                    {
                        // For "schoolnull", a target whose name contains "Banner" gets
                        // BannerUI.HttpQueryNull, and every other target gets
                        // HomePageUI.HttpQueryNull. Other results produce nothing.
                        if (gameObject.name.Contains("Banner"))
                        {
                            gameObject.GetComponent<BannerUI>().HttpQueryNull();
                        }
                        else
                        {
                            gameObject.GetComponent<HomePageUI>().HttpQueryNull();
                        }
                    }
                    break;
                case EventModule.SearchProductByCategoryId:
                    // Unlike the other cases, this one first checks that a result key exists at
                    // all. A reply without one gives NoData instead of reading that key.
                    if (((IDictionary)data).Contains("result"))
                    {
                        if (data["result"].Equals("success"))
                        {
                            // account_info is compared as text here; the value "null" means no
                            // shops on this page and leads to the branch further down.
                            if (!data["account_info"].ToString().Equals("null"))
                            {
                                // int.Parse needs integer text, such as "2" and "5". A non-numeric
                                // value throws FormatException, and the coroutine ends without a
                                // callback.
                                int pagecount = int.Parse(data["pagecount"].ToString());
                                int totalpages = int.Parse(data["totalpages"].ToString());
                                List<ProductInfoListModel> productInfoList = new List<ProductInfoListModel>();
                                JsonData products = data["account_info"];
                                for (int i = 0; i < products.Count; i++)
                                {
                                    ProductInfoListModel itemModel = new ProductInfoListModel();
                                    itemModel.count_comment = products[i]["count_comment"].ToString();
                                    itemModel.shops_latitude = products[i]["shops_latitude"].ToString();
                                    itemModel.shops_longitude = products[i]["shops_longitude"].ToString();
                                    itemModel.shops_desc = products[i]["shops_desc"].ToString();
                                    itemModel.school_longitude = products[i]["school_longitude"].ToString();
                                    itemModel.school_latitude = products[i]["school_latitude"].ToString();
                                    // In the list model, mark is taken from the mark_stars key,
                                    // not from a mark key. The detail case further down reads mark
                                    // and avgmark separately.
                                    itemModel.mark = products[i]["mark_stars"].ToString();
                                    itemModel.shops_cover_img = products[i]["shops_cover_img"].ToString();
                                    itemModel.distance = products[i]["distance"].ToString();

                                    // Each shop's featureList becomes its own BadgeModel list of
                                    // name and colour pairs. An empty array still leaves an empty
                                    // list assigned rather than null.
                                    JsonData badges = products[i]["featureList"];
                                    List<BadgeModel> badgeModelList = new List<BadgeModel>();
                                    for (int j = 0; j < badges.Count; j++)
                                    {
                                        BadgeModel badgeModel = new BadgeModel();
                                        badgeModel.badge_name = badges[j]["badge_name"].ToString();
                                        badgeModel.badge_color = badges[j]["badge_color"].ToString();
                                        badgeModelList.Add(badgeModel);
                                    }
                                    itemModel.badgeModelList = badgeModelList;
                                    itemModel.shops_id = products[i]["shops_id"].ToString();
                                    itemModel.shops_title = products[i]["shops_title"].ToString();
                                    productInfoList.Add(itemModel);
                                }
                                // The exact checks for "QueryItem(Clone)" and
                                // "GuanLianItem(Clone)" must come before the Contains tests.
                                // "GuanLianItem(Clone)" also contains "GuanLian" and would
                                // otherwise reach GuanLianUI. A target matching none of the names
                                // goes to ProductListUI.
                                if (gameObject.name.Equals("QueryItem(Clone)"))
                                {
                                    gameObject.GetComponent<QueryEvent>().ExecuteAnim(pagecount, totalpages, productInfoList);
                                }
                                else if (gameObject.name.Equals("GuanLianItem(Clone)"))
                                {
                                    gameObject.GetComponent<GuanlianListEvent>().ExecuteAnim(pagecount, totalpages, productInfoList);
                                }
                                else if (gameObject.name.Contains("Home"))
                                {
                                    gameObject.GetComponent<HomePageUI>().ExecuteAnim(pagecount, totalpages, productInfoList);
                                }
                                else if (gameObject.name.Contains("GuanLian"))
                                {
                                    gameObject.GetComponent<GuanLianUI>().ExecuteAnim(pagecount, totalpages, productInfoList);
                                }
                                else
                                {
                                    gameObject.GetComponent<ProductListUI>().ExecuteAnim(pagecount, totalpages, productInfoList);
                                }
                            }
                            else
                            {
                                // With no shops on the page, plain product lists only get
                                // HideLoading. Home and GuanLian screens get FindNullCallback plus
                                // NoData, and a QueryItem target gets no call at all.
                                if (!gameObject.name.Contains("Home") &&
                                    !gameObject.name.Contains("QueryItem") &&
                                    !gameObject.name.Contains("GuanLian"))
                                {
                                    gameObject.GetComponent<ProductListUI>().HideLoading();
                                }
                                if (gameObject.name.Contains("Home"))
                                {
                                    gameObject.GetComponent<HomePageUI>().FindNullCallback();
                                    ToastHint(Location.NoData);
                                }
                                else if (gameObject.name.Contains("GuanLian"))
                                {
                                    gameObject.GetComponent<GuanLianUI>().FindNullCallback();
                                    ToastHint(Location.NoData);
                                }
                            }
                        }
                        else
                        {
                            ToastHint(Location.GetDataError);
                        }
                    }
                    else
                    {
                        ToastHint(Location.NoData);
                    }
                    break;
                // The whole detail parse sits inside try/catch, so a key the reply lacks or a
                // component the target lacks ends in the ExceptionShopError toast. A result other
                // than "success" produces nothing.
                case EventModule.SearchShopByShopId:
                    try
                    {
                        if (data["result"].Equals("success"))
                        {
                            if (!data["account_info"].Equals("null"))
                            {
                                ProductInfo productInfo = new ProductInfo();
                                productInfo.count_comment = data["account_info"]["count_comment"].ToString();
                                productInfo.school_name = data["account_info"]["school_name"].ToString();
                                productInfo.school_longitude = data["account_info"]["school_longitude"].ToString();
                                productInfo.school_latitude = data["account_info"]["school_latitude"].ToString();
                                productInfo.shops_address = data["account_info"]["shops_address"].ToString();
                                productInfo.shops_cover_img = data["account_info"]["shops_cover_img"].ToString();
                                productInfo.distance = data["account_info"]["distance"].ToString();

                                JsonData badges = data["account_info"]["featureList"];
                                List<BadgeModel> badgeModelList = new List<BadgeModel>();
                                for (int j = 0; j < badges.Count; j++)
                                {
                                    BadgeModel badgeModel = new BadgeModel();
                                    badgeModel.badge_name = badges[j]["badge_name"].ToString();
                                    badgeModel.badge_color = badges[j]["badge_color"].ToString();
                                    badgeModelList.Add(badgeModel);
                                }
                                productInfo.badgeModelList = badgeModelList;
                                productInfo.shops_id = data["account_info"]["shops_id"].ToString();
                                productInfo.shops_intro = data["account_info"]["shops_intro"].ToString();
                                productInfo.shops_latitude = data["account_info"]["shops_latitude"].ToString();
                                productInfo.shops_longitude = data["account_info"]["shops_longitude"].ToString();

                                productInfo.cooperation_process = data["account_info"]["cooperation_process"].ToString();
                                productInfo.lasts_day = data["account_info"]["lasts_day"].ToString();
                                productInfo.mark = data["account_info"]["mark"].ToString();
                                productInfo.avgmark = data["account_info"]["avgmark"].ToString();
                                productInfo.count_mark = data["account_info"]["count_mark"].ToString();

                                JsonData categorys = data["account_info"]["categoryList"];
                                List<CategoryModel> categoryModelList = new List<CategoryModel>();
                                for (int m = 0; m < categorys.Count; m++)
                                {
                                    CategoryModel categoryModel = new CategoryModel();
                                    categoryModel.cp_category = categorys[m]["cp_category"].ToString();
                                    categoryModel.cp_category_id = categorys[m]["cp_category_id"].ToString();
                                    categoryModel.cp_price = categorys[m]["cp_price"].ToString();
                                    categoryModelList.Add(categoryModel);
                                }
                                productInfo.categroyList = categoryModelList;

                                productInfo.shops_phone = data["account_info"]["shops_phone"].ToString();

                                JsonData comments = data["account_info"]["commentList"];
                                List<Evaluation> evaluationList = new List<Evaluation>();
                                for (int n = 0; n < comments.Count; n++)
                                {
                                    Evaluation evaluation = new Evaluation();
                                    // For shop comments, description and content are both filled
                                    // from the content key.
                                    evaluation.description = comments[n]["content"].ToString();
                                    evaluation.user_name = comments[n]["user_name"].ToString();
                                    evaluation.comment_shop_id = comments[n]["comment_shop_id"].ToString();
                                    evaluation.content = comments[n]["content"].ToString();
                                    JsonData images = comments[n]["commentImgs"];
                                    List<string> imageList = new List<string>();
                                    for (int q = 0; q < images.Count; q++)
                                    {
                                        imageList.Add(images[q]["img_imgurl"].ToString());
                                    }
                                    // A comment whose commentImgs holds exactly one entry equal to
                                    // string.Empty is treated as having no images, and its list is
                                    // emptied. A list with two entries, one of them empty, is kept
                                    // as is.
                                    if (imageList.Count == 1 && string.Empty.Equals(imageList[0]))
                                    {
                                        imageList.Clear();
                                    }
                                    evaluation.imageList = imageList;
                                    evaluation.mark_stars = comments[n]["mark_stars"].ToString();
                                    evaluation.mark = comments[n]["mark"].ToString();
                                    evaluation.user_id = comments[n]["user_id"].ToString();
                                    evaluation.datetime = comments[n]["datetime"].ToString();
                                    evaluationList.Add(evaluation);
                                }
                                productInfo.evaluationList = evaluationList;

                                JsonData introImgs = data["account_info"]["introImgs"];
                                List<string> introImageList = new List<string>();
                                for (int q = 0; q < introImgs.Count; q++)
                                {
                                    string image = introImgs[q]["in_imgurl"].ToString();
                                    introImageList.Add(image);
                                }
                                productInfo.introImageList = introImageList;

                                productInfo.shops_title = data["account_info"]["shops_title"].ToString();
                                // Routing uses the same name tests as the InitProductDetailPage
                                // call made before the request, so the parsed detail reaches the
                                // component that was prepared then.
                                if (gameObject.name.Contains("PayDetail"))
                                {
                                    gameObject.GetComponent<OrderDetailUI>().ExecuteAnim(productInfo);
                                }
                                else if (gameObject.name.Contains("InterestedProductListItem"))
                                {
                                    gameObject.GetComponent<InterestProductListEvent>().ExecuteAnim(productInfo);
                                }
                                else
                                {
                                    gameObject.GetComponent<ProductListEvent>().ExecuteAnim(productInfo);
                                }
                            }
                            else
                            {
                                ToastHint(Location.NoData);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MonoBehaviour.print("ex==> " + ex.Message);
                        ToastHint(Location.ExceptionShopError);
                    }
                    break;
                case EventModule.SearchShopTelByShopId:
                    if (data["result"].Equals("success"))
                    {
                        ToastHint(Location.SendSMSSuccess);
                    }
                    else
                    {
                        ToastHint(Location.SeadSMSError);
                    }
                    break;
                case EventModule.GetCategory:
                    if (data["result"].Equals("success"))
                    {
                        JsonData categorys = data["account_info"];
                        List<CategoryModel> categoryList = new List<CategoryModel>();
                        for (int i = 0; i < categorys.Count; i++)
                        {
                            CategoryModel categoryModel = new CategoryModel();
                            // These replies use the keys category_name and category_id, which fill
                            // the same cp_category and cp_category_id fields that the shop detail
                            // fills from cp_* keys. cp_price is left unset here.
                            categoryModel.cp_category = categorys[i]["category_name"].ToString();
                            categoryModel.cp_category_id = categorys[i]["category_id"].ToString();
                            categoryList.Add(categoryModel);
                        }
                        gameObject.GetComponent<ProductListUI>().SetCategoryModelList(categoryList);
                    }
                    break;
                case EventModule.GetInformationList:
                    if (data["result"].Equals("success"))
                    {
                        JsonData informations = data["account_info"];
                        List<InformationListModel> informationList = new List<InformationListModel>();
                        for (int i = 0; i < informations.Count; i++)
                        {
                            InformationListModel informationModel = new InformationListModel();
                            informationModel.new_createtime = informations[i]["new_createtime"].ToString();
                            informationModel.new_id = informations[i]["new_id"].ToString();
                            informationModel.new_intro = informations[i]["new_intro"].ToString();
                            informationModel.new_title = informations[i]["new_title"].ToString();
                            informationModel.new_titleImg = informations[i]["new_titleImg"].ToString();
                            informationList.Add(informationModel);
                        }
                        if (gameObject.name.Contains("Myself"))
                        {
                            gameObject.GetComponent<MySelfUI>().EnterMessageList(informationList);
                        }
                        else
                        {
                            gameObject.GetComponent<BannerUI>().ExecuteAnim(informationList);
                        }
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.GetInfoDetail:
                    if (data["result"].Equals("success"))
                    {
                        if (!data["account_info"].Equals("null"))
                        {
                            InfomationDetailModel detailModel = new InfomationDetailModel();
                            detailModel.new_createtime = data["account_info"]["new_createtime"].ToString();
                            detailModel.new_content = data["account_info"]["new_content"].ToString();
                            detailModel.new_title = data["account_info"]["new_title"].ToString();
                            detailModel.new_id = data["account_info"]["new_id"].ToString();
                            detailModel.new_intro = data["account_info"]["new_intro"].ToString();
                            JsonData images = data["account_info"]["newImgsList"];
                            List<string> imageList = new List<string>();
                            for (int i = 0; i < images.Count; i++)
                            {
                                // News images are read from the key ing_imgurl, unlike img_imgurl
                                // for comment images and in_imgurl for intro images.
                                imageList.Add(images[i]["ing_imgurl"].ToString());
                            }
                            detailModel.imageList = imageList;
                            gameObject.GetComponent<MessageListEvent>().ExecuteAnim(detailModel);
                        }
                        else
                        {
                            ToastHint(Location.NoData);
                        }
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.GetAddressList:
                    if (data["result"].Equals("success"))
                    {
                        // Each of the three lists replaces the previous one on
                        // Config.addressModel. Cities refer to provinces through city_province_id,
                        // and areas refer to cities through area_city_id.
                        JsonData provinces = data["account_info"]["provinceList"];
                        List<ProvinceListModel> provinceList = new List<ProvinceListModel>();
                        for (int i = 0; i < provinces.Count; i++)
                        {
                            ProvinceListModel provinceListModel = new ProvinceListModel();
                            provinceListModel.province_id = provinces[i]["province_id"].ToString();
                            provinceListModel.province_name = provinces[i]["province_name"].ToString();
                            provinceList.Add(provinceListModel);
                        }
                        Config.addressModel.provinceList = provinceList;

                        JsonData citys = data["account_info"]["cityList"];
                        List<CityListModel> cityList = new List<CityListModel>();
                        for (int j = 0; j < citys.Count; j++)
                        {
                            CityListModel cityListModel = new CityListModel();
                            cityListModel.city_id = citys[j]["city_id"].ToString();
                            cityListModel.city_name = citys[j]["city_name"].ToString();
                            cityListModel.city_province_id = citys[j]["city_province_id"].ToString();
                            cityList.Add(cityListModel);
                        }
                        Config.addressModel.cityList = cityList;

                        JsonData areas = data["account_info"]["areaList"];
                        List<AreaListModel> areaList = new List<AreaListModel>();
                        for (int m = 0; m < areas.Count; m++)
                        {
                            AreaListModel areaListModel = new AreaListModel();
                            areaListModel.area_id = areas[m]["area_id"].ToString();
                            areaListModel.area_name = areas[m]["area_name"].ToString();
                            areaListModel.area_city_id = areas[m]["area_city_id"].ToString();
                            areaList.Add(areaListModel);
                        }
                        Config.addressModel.areaList = areaList;
                    }
                    break;
                case EventModule.SaveReceiving:
                    if (data["result"].Equals("success"))
                    {
                        gameObject.GetComponent<AddNewAddressUI>().ExecuteAnim();
                        ToastHint(Location.AddNewAddressSuccess);
                    }
                    else
                    {
                        ToastHint(Location.AddNewAddressError);
                    }
                    break;
                case EventModule.FindReceivingListByUserId:
                    if (data["result"].Equals("success"))
                    {
                        JsonData informations = data["account_info"];
                        List<ReceivingModel> receivingModelList = new List<ReceivingModel>();
                        for (int i = 0; i < informations.Count; i++)
                        {
                            ReceivingModel receivingModel = new ReceivingModel();
                            receivingModel.re_id = informations[i]["re_id"].ToString();
                            receivingModel.area = informations[i]["area"].ToString();
                            receivingModel.re_area_id = informations[i]["re_area_id"].ToString();
                            receivingModel.re_mail = informations[i]["re_mail"].ToString();
                            receivingModel.re_city_id = informations[i]["re_city_id"].ToString();
                            receivingModel.province = informations[i]["province"].ToString();
                            receivingModel.re_address = informations[i]["re_address"].ToString();
                            receivingModel.is_default = informations[i]["is_default"].ToString();
                            receivingModel.re_phone = informations[i]["re_phone"].ToString();
                            receivingModel.re_province_id = informations[i]["re_province_id"].ToString();
                            receivingModel.city = informations[i]["city"].ToString();
                            receivingModel.re_user_name = informations[i]["re_user_name"].ToString();
                            receivingModel.re_id = informations[i]["re_id"].ToString();
                            receivingModelList.Add(receivingModel);
                        }
                        if (gameObject.name.Contains("SubmitOrder"))
                        {
                            gameObject.GetComponent<SubmitOrderUI>().SetReceivingModelList(receivingModelList);
                        }
                        else if (gameObject.name.Contains("SubmitOnePayOrder"))
                        {
                            gameObject.GetComponent<SubmitOnePayOrderUI>().SetReceivingModelList(receivingModelList);
                        }
                        else
                        {
                            gameObject.GetComponent<AddressManagerUI>().SetReceivingModelList(receivingModelList);
                        }
                    }
                    break;
                case EventModule.FindReceivingByReId:
                    if (data["result"].Equals("success"))
                    {
                        ReceivingModel receivingModel = new ReceivingModel();

                        receivingModel.area = data["account_info"]["area"].ToString();
                        receivingModel.re_mail = data["account_info"]["re_mail"].ToString();
                        receivingModel.re_address = data["account_info"]["re_address"].ToString();
                        receivingModel.province = data["account_info"]["province"].ToString();
                        receivingModel.re_phone = data["account_info"]["re_phone"].ToString();
                        receivingModel.city = data["account_info"]["city"].ToString();
                        receivingModel.re_user_name = data["account_info"]["re_user_name"].ToString();
                        receivingModel.re_id = data["account_info"]["re_id"].ToString();
                        gameObject.GetComponent<AddressManagerUI>().SetEditReceivingModel(receivingModel);
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.EditReceiving:
                    if (data["result"].Equals("success"))
                    {
                        gameObject.GetComponent<EditAddressUI>().ExecuteAnim();
                        ToastHint(Location.EditAddressSuccess);
                    }
                    else
                    {
                        ToastHint(Location.EditAddressError);
                    }
                    break;
                case EventModule.DeleteReceiving:
                    if (data["result"].Equals("success"))
                    {
                        gameObject.GetComponent<AddressManagerUI>().RemoveReceivingListItem();
                        // This happens after the item is removed locally. The list reply arrives
                        // later through the FindReceivingListByUserId case and goes to
                        // AddressManagerUI unless the target's name contains "SubmitOrder" or
                        // "SubmitOnePayOrder".
                        CompontFactory.httpPost.HttpGetReceivingListByUserId(Config.curUserInfo.user_id, gameObject);
                        ToastHint(Location.DelAddressSuccess);
                    }
                    else
                    {
                        ToastHint(Location.DelAddressError);
                    }
                    break;
                case EventModule.EditReceivingIsdefault:
                    if (data["result"].Equals("success"))
                    {
                        ToastHint(Location.EditDefaultAddressSuccess);
                    }
                    else
                    {
                        ToastHint(Location.EditDefaultAddressError);
                    }
                    break;
                case EventModule.FindReceivingDefaultByUserId:
                    if (data["result"].Equals("success"))
                    {
                        // Here account_info is converted to text before comparing with "null". If
                        // it is "null", the order screen is told there is no address, and no toast
                        // is shown.
                        if (data["account_info"].ToString().Equals("null"))
                        {
                            if (gameObject.name.Contains("SubmitOnePayOrder"))
                            {
                                gameObject.GetComponent<SubmitOnePayOrderUI>().NoAddress();
                            }
                            else
                            {
                                gameObject.GetComponent<SubmitOrderUI>().NoAddress();
                            }
                        }
                        else
                        {
                            ReceivingModel receivingModel = new ReceivingModel();

                            receivingModel.area = data["account_info"]["area"].ToString();
                            receivingModel.re_mail = data["account_info"]["re_mail"].ToString();
                            receivingModel.re_address = data["account_info"]["re_address"].ToString();
                            receivingModel.province = data["account_info"]["province"].ToString();
                            receivingModel.re_phone = data["account_info"]["re_phone"].ToString();
                            receivingModel.city = data["account_info"]["city"].ToString();
                            receivingModel.re_user_name = data["account_info"]["re_user_name"].ToString();
                            receivingModel.re_id = data["account_info"]["re_id"].ToString();
                            receivingModel.is_default = data["account_info"]["is_default"].ToString();
                            if (gameObject.name.Contains("SubmitOnePayOrder"))
                            {
                                gameObject.GetComponent<SubmitOnePayOrderUI>().SetReceivingModel(receivingModel);
                            }
                            else
                            {
                                gameObject.GetComponent<SubmitOrderUI>().SetReceivingModel(receivingModel);
                            }
                        }

                    }
                    break;
                case EventModule.SubmitOrder:
                    if (data["result"].Equals("success"))
                    {
                        PayModel payModel = new PayModel();
                        payModel.count_price = data["account_info"]["count_price"].ToString();
                        payModel.shop_id = data["account_info"]["shop_id"].ToString();
                        payModel.trade_num = data["account_info"]["trade_num"].ToString();
                        payModel.user_id = data["account_info"]["user_id"].ToString();
                        payModel.order_id = data["account_info"]["order_id"].ToString();
                        payModel.shops_title = data["account_info"]["shops_title"].ToString();
                        payModel.re_id = data["account_info"]["re_id"].ToString();
                        payModel.actual_pay = data["account_info"]["actual_pay"].ToString();
                        payModel.denomination = data["account_info"]["denomination"].ToString();
                        // derate is optional in the order reply. When it is absent,
                        // payModel.derate keeps whatever default the PayModel gives it.
                        if (((IDictionary)data["account_info"]).Contains("derate"))
                        {
                            payModel.derate = data["account_info"]["derate"].ToString();
                        }
                        // pay_type is fixed to "1" here and to "2" in the SaveHappyOrderInfo case.
                        // Apart from which keys fill each field, it is the only difference between
                        // the PayModel built by these two cases.
                        payModel.pay_type = "1";
                        gameObject.GetComponent<SubmitOrderUI>().ToPayOrder(payModel);
                        ToastHint(Location.SubmitOrderSuccess);
                    }
                    else
                    {
                        ToastHint(Location.SubmitOrderError);
                    }
                    break;
                case EventModule.FindOrderListByStatus:
                    if (data["result"].Equals("success"))
                    {
                        if (!data["account_info"].Equals("null"))
                        {
                            List<MyOrderModel> myOrderModelList = new List<MyOrderModel>();
                            JsonData orders = data["account_info"];
                            for (int i = 0; i < orders.Count; i++)
                            {
                                MyOrderModel myOrderModel = new MyOrderModel();
                                myOrderModel.order_trade_status = orders[i]["order_trade_status"].ToString();
                                myOrderModel.category_name = orders[i]["category_name"].ToString();
                                myOrderModel.order_count_price = orders[i]["order_count_price"].ToString();
                                myOrderModel.order_day = orders[i]["order_day"].ToString();
                                myOrderModel.shops_cover_img = orders[i]["shops_cover_img"].ToString();
                                myOrderModel.order_id = orders[i]["order_id"].ToString();
                                myOrderModel.shops_title = orders[i]["shops_title"].ToString();
                                myOrderModel.shops_intro = orders[i]["shops_intro"].ToString();
                                myOrderModel.trade_num = orders[i]["order_trade_num"].ToString();
                                myOrderModel.shops_id = orders[i]["order_shop_id"].ToString();
                                myOrderModel.order_school_name = orders[i]["order_school_name"].ToString();
                                myOrderModel.re_id = orders[i]["re_id"].ToString();
                                // actual_pay, denomination and derate are optional for each order.
                                // Checking through IDictionary.Contains leaves the model fields
                                // untouched when a key is absent instead of reading it.
                                if (((IDictionary)orders[i]).Contains("actual_pay"))
                                {
                                    myOrderModel.actual_pay = orders[i]["actual_pay"].ToString();
                                }
                                if (((IDictionary)orders[i]).Contains("denomination"))
                                {
                                    myOrderModel.denomination = orders[i]["denomination"].ToString();
                                }
                                if (((IDictionary)orders[i]).Contains("derate"))
                                {
                                    myOrderModel.derate = orders[i]["derate"].ToString();
                                }
                                myOrderModelList.Add(myOrderModel);
                            }
                            if (gameObject.name.Contains("Myself"))
                            {
                                gameObject.GetComponent<MySelfUI>().EnterMyOrder(myOrderModelList);
                            }
                            else if (gameObject.name.Contains("EvaluatedDetail"))
                            {
                                gameObject.GetComponent<EvaluatedDetailUI>().EnterMyOrder(myOrderModelList);
                            }
                            else if (gameObject.name.Contains("PaySuccessPanel"))
                            {
                                gameObject.GetComponent<PaySuccessUI>().EnterMyOrder(myOrderModelList);
                            }
                            else
                            {
                                gameObject.GetComponent<MyOrderUI>().SetMyOrderModelList(myOrderModelList);
                                gameObject.GetComponent<MyOrderUI>().Refresh();
                            }
                        }
                        else
                        {
                            // With no orders, only a Myself target or a MyOrderUI target receives
                            // an empty list. The NoData toast follows in either case.
                            List<MyOrderModel> myOrderModelList = new List<MyOrderModel>();
                            if (gameObject.name.Contains("Myself"))
                            {
                                gameObject.GetComponent<MySelfUI>().EnterMyOrder(myOrderModelList);
                            }
                            else
                            {
                                gameObject.GetComponent<MyOrderUI>().SetMyOrderModelList(myOrderModelList);
                                gameObject.GetComponent<MyOrderUI>().Refresh();
                            }
                            ToastHint(Location.NoData);
                        }
                    }
                    break;
                case EventModule.GetOrderInfoByOrderId:
                    if (data["result"].Equals("success"))
                    {
                        OrderInfo orderInfo = new OrderInfo();
                        orderInfo.order_trade_status = data["account_info"]["order_trade_status"].ToString();
                        orderInfo.school_name = data["account_info"]["school_name"].ToString();
                        orderInfo.order_day = data["account_info"]["order_day"].ToString();
                        // user_code and featureList are read only when present. Every other key in
                        // this block must exist in a success reply.
                        if (((IDictionary)data["account_info"]).Contains("user_code"))
                        {
                            orderInfo.user_code = data["account_info"]["user_code"].ToString();
                        }
                        orderInfo.school_latitude = data["account_info"]["school_latitude"].ToString();
                        orderInfo.shops_address = data["account_info"]["shops_address"].ToString();
                        orderInfo.shops_cover_img = data["account_info"]["shops_cover_img"].ToString();
                        orderInfo.order_id = data["account_info"]["order_id"].ToString();
                        orderInfo.distance = data["account_info"]["distance"].ToString();
                        if (((IDictionary)data["account_info"]).Contains("featureList"))
                        {
                            JsonData features = data["account_info"]["featureList"];
                            List<BadgeModel> badgeModelList = new List<BadgeModel>();
                            for (int i = 0; i < features.Count; i++)
                            {
                                BadgeModel itemModel = new BadgeModel();
                                itemModel.badge_name = features[i]["badge_name"].ToString();
                                itemModel.badge_color = features[i]["badge_color"].ToString();
                                badgeModelList.Add(itemModel);

                            }
                            orderInfo.badgeModelList = badgeModelList;
                        }
                        orderInfo.shops_intro = data["account_info"]["shops_intro"].ToString();
                        orderInfo.shops_latitude = data["account_info"]["shops_latitude"].ToString();
                        orderInfo.shops_longitude = data["account_info"]["shops_longitude"].ToString();

                        orderInfo.category_name = data["account_info"]["category_name"].ToString();
                        orderInfo.trade_num = data["account_info"]["trade_num"].ToString();
                        orderInfo.category_price = data["account_info"]["category_price"].ToString();
                        orderInfo.school_longitude = data["account_info"]["school_longitude"].ToString();
                        orderInfo.order_phone = data["account_info"]["order_phone"].ToString();
                        orderInfo.order_count_price = data["account_info"]["order_count_price"].ToString();
                        orderInfo.shops_phone = data["account_info"]["shops_phone"].ToString();
                        orderInfo.shops_title = data["account_info"]["shops_title"].ToString();
                        orderInfo.shops_id = data["account_info"]["shops_id"].ToString();
                        orderInfo.order_buy_time = data["account_info"]["order_buy_time"].ToString();
                        orderInfo.order_validity_time = data["account_info"]["order_validity_time"].ToString();
                        if (gameObject.name.Contains("OrderItem"))
                        {
                            gameObject.GetComponent<OrderListEvent>().EnterOrderInfo(orderInfo);
                        }
                        else if (gameObject.name.Contains("PaySuccessPanel"))
                        {
                            gameObject.GetComponent<PaySuccessUI>().EnterOrderInfo(orderInfo);
                        }
                        else
                        {
                            gameObject.GetComponent<MyOrderUI>().EnterOrderInfo(orderInfo);
                        }
                    }
                    break;
                case EventModule.GetEvaluationList:
                    // This test runs before result is checked, so an account_info of "null" counts
                    // as "no comments" whatever result says. A non-success reply that carries data
                    // produces nothing.
                    if (data["account_info"].Equals("null"))
                    {
                        List<EvaluationListModel> evaluationListModelList = new List<EvaluationListModel>();
                        gameObject.GetComponent<MySelfUI>().EnterMyEvaluated(evaluationListModelList);
                        ToastHint(Location.NoData);
                    }
                    else if (data["result"].Equals("success"))
                    {
                        List<EvaluationListModel> evaluationListModelList = new List<EvaluationListModel>();
                        JsonData items = data["account_info"];
                        for (int i = 0; i < items.Count; i++)
                        {
                            EvaluationListModel itemModel = new EvaluationListModel();
                            itemModel.content = items[i]["content"].ToString();
                            itemModel.order_trade_status = items[i]["order_trade_status"].ToString();
                            itemModel.mark_stars = items[i]["mark_stars"].ToString();
                            itemModel.user_name = items[i]["user_name"].ToString();
                            itemModel.comment_shop_id = items[i]["comment_shop_id"].ToString();
                            itemModel.mark = items[i]["mark"].ToString();
                            itemModel.user_id = items[i]["user_id"].ToString();
                            itemModel.co_id = items[i]["co_id"].ToString();
                            itemModel.datetime = items[i]["datetime"].ToString();
                            itemModel.order_id = items[i]["order_id"].ToString();
                            itemModel.shops_title = items[i]["shops_title"].ToString();
                            itemModel.shops_intro = items[i]["shops_intro"].ToString();
                            itemModel.shops_cover_img = items[i]["shops_cover_img"].ToString();
                            itemModel.order_day = items[i]["order_day"].ToString();
                            itemModel.order_count_price = items[i]["order_count_price"].ToString();
                            itemModel.order_trade_num = items[i]["order_trade_num"].ToString();
                            itemModel.category_name = items[i]["category_name"].ToString();
                            JsonData images = items[i]["commentImgs"];
                            List<string> imageList = new List<string>();
                            for (int j = 0; j < images.Count; j++)
                            {
                                imageList.Add(images[j]["img_imgurl"].ToString());
                            }
                            itemModel.commentImgList = imageList;
                            evaluationListModelList.Add(itemModel);
                        }
                        gameObject.GetComponent<MySelfUI>().EnterMyEvaluated(evaluationListModelList);
                    }
                    break;
                case EventModule.GetNewVersion:
                    if (data["result"].Equals("success"))
                    {
                        VersionModel versionModel = new VersionModel();
                        versionModel.version_number = data["account_info"]["version_number"].ToString();
                        versionModel.version_address = data["account_info"]["version_address"].ToString();
                        // The customer service number is stored globally here as a side effect of
                        // the version check, before BannerUI.NewVersionJudge runs.
                        Config.customTelephone = data["account_info"]["customer_service"].ToString();
                        gameObject.GetComponent<BannerUI>().NewVersionJudge(versionModel);
                    }
                    break;
                case EventModule.SaveSuccessOrderInfo:
                    if (data["result"].Equals("success"))
                    {
                        OrderSuccessModel orderSuccessModel = new OrderSuccessModel();
                        orderSuccessModel.count_price = data["account_info"]["count_price"].ToString();
                        orderSuccessModel.shop_id = data["account_info"]["shop_id"].ToString();
                        orderSuccessModel.trade_num = data["account_info"]["trade_num"].ToString();
                        orderSuccessModel.user_id = data["account_info"]["user_id"].ToString();
                        orderSuccessModel.order_id = data["account_info"]["order_id"].ToString();
                        orderSuccessModel.shops_title = data["account_info"]["shops_title"].ToString();
                        orderSuccessModel.re_id = data["account_info"]["re_id"].ToString();
                        gameObject.GetComponent<PayOrderUI>().SetOrderSuccessModel(orderSuccessModel);
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.PaySuccessSms:
                    if (data["result"].Equals("success"))
                    {
                        ToastHint(Location.PaySuccessSms);
                    }
                    break;
                case EventModule.InterestShopInfo:
                    if (data["result"].Equals("success"))
                    {
                        if (!data["account_info"].Equals("null"))
                        {
                            List<ProductInfoListModel> productInfoListModelList = new List<ProductInfoListModel>();
                            JsonData products = data["account_info"];
                            for (int i = 0; i < products.Count; i++)
                            {
                                ProductInfoListModel itemModel = new ProductInfoListModel();
                                itemModel.count_comment = products[i]["count_comment"].ToString();
                                itemModel.shops_latitude = products[i]["shops_latitude"].ToString();
                                itemModel.shops_longitude = products[i]["shops_longitude"].ToString();
                                itemModel.school_longitude = products[i]["school_longitude"].ToString();
                                itemModel.school_latitude = products[i]["school_latitude"].ToString();
                                itemModel.mark = products[i]["mark_stars"].ToString();
                                itemModel.shops_cover_img = products[i]["shops_cover_img"].ToString();
                                itemModel.shops_id = products[i]["shops_id"].ToString();
                                itemModel.shops_desc = products[i]["shops_intro"].ToString();
                                itemModel.shops_title = products[i]["shops_title"].ToString();
                                itemModel.distance = products[i]["distance"].ToString();
                                productInfoListModelList.Add(itemModel);
                            }
                            gameObject.GetComponent<PayOrderUI>().SetProductList(productInfoListModelList);
                        }
                        else
                        {
                            List<ProductInfoListModel> productInfoListModelList = new List<ProductInfoListModel>();
                            gameObject.GetComponent<PayOrderUI>().SetProductList(productInfoListModelList);
                        }
                    }
                    break;
                case EventModule.FindQQAndWeiboByLogin:
                    if (data["result"].Equals("success"))
                    {
                        gameObject.GetComponent<LoginUI>().LoginForQQAndSinaExist(data["user_id"].ToString(), data["phone"].ToString());
                    }
                    else if (data["result"].Equals("nullphone"))
                    {
                        gameObject.GetComponent<LoginUI>().LoginForQQAndSinaNoExist();
                    }
                    break;
                case EventModule.EditPhoneQQAndSina:
                    if (data["result"].Equals("success"))
                    {
                        gameObject.GetComponent<TelephonePanelUI>().SaveSuccess(data["user_id"].ToString());
                    }
                    break;
                case EventModule.RedBagSave:
                    if (data["result"].Equals("success"))
                    {
                        gameObject.GetComponent<HongBaoUI>().ShowHongBao(data["denomination"].ToString(), true);
                    }
                    else if (data["result"].Equals("rednull"))
                    {
                        gameObject.GetComponent<HongBaoUI>().ShowHongBao("0", false);
                    }
                    break;
                case EventModule.MyHongBao:
                    if (data["result"].Equals("success"))
                    {
                        if (!data["account_info"].Equals("null"))
                        {
                            // redDic maps each redList entry's red_state to its denomination.
                            // Dictionary.Add throws if two entries share a red_state, which ends
                            // the coroutine before MySelfUI is called.
                            Dictionary<string, string> redDic = new Dictionary<string, string>();
                            JsonData redList = data["redList"];
                            for (int i = 0; i < redList.Count; i++)
                            {
                                redDic.Add(redList[i]["red_state"].ToString(), redList[i]["denomination"].ToString());
                            }

                            List<HongBaoModel> hongbaoModelList = new List<HongBaoModel>();
                            JsonData hongbaoList = data["account_info"];
                            for (int j = 0; j < hongbaoList.Count; j++)
                            {
                                HongBaoModel hongBaoModel = new HongBaoModel();
                                hongBaoModel.start_time = hongbaoList[j]["start_time"].ToString();
                                hongBaoModel.end_time = hongbaoList[j]["end_time"].ToString();
                                hongBaoModel.red_IsUse = hongbaoList[j]["red_IsUse"].ToString();
                                hongBaoModel.denomination = hongbaoList[j]["denomination"].ToString();
                                hongbaoModelList.Add(hongBaoModel);
                            }
                            gameObject.GetComponent<MySelfUI>().HongBaoExecuteAnim(redDic, hongbaoModelList);
                        }
                        else
                        {
                            // When account_info is "null", redDic is still built, with keys "1",
                            // "2" and "3" each set to "0", and an empty bag list. MySelfUI
                            // therefore receives the same shape in both branches.
                            Dictionary<string, string> redDic = new Dictionary<string, string>();
                            redDic.Add("1", "0");
                            redDic.Add("2", "0");
                            redDic.Add("3", "0");

                            List<HongBaoModel> hongbaoModelList = new List<HongBaoModel>();
                            gameObject.GetComponent<MySelfUI>().HongBaoExecuteAnim(redDic, hongbaoModelList);
                        }
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.FindRedStartTime:
                    if (data["result"].Equals("success"))
                    {
                        // hour, minute and seconds are passed on as the strings the server sent.
                        // Nothing is parsed or checked here.
                        string hour = data["account_info"]["hour"].ToString();
                        string minute = data["account_info"]["minute"].ToString();
                        string seconds = data["account_info"]["seconds"].ToString();
                        gameObject.GetComponent<HomePageUI>().EnterHongBaoUI(hour, minute, seconds);
                    }
                    break;
                case EventModule.FindListHappyCategory:
                    if (data["result"].Equals("success"))
                    {
                        List<OnePayCategoryModel> onePayCategoryModelList = new List<OnePayCategoryModel>();
                        JsonData categoryList = data["account_info"];
                        for (int i = 0; i < categoryList.Count; i++)
                        {
                            OnePayCategoryModel itemModel = new OnePayCategoryModel();
                            itemModel.category_icon = categoryList[i]["category_icon"].ToString();
                            itemModel.category_id = categoryList[i]["category_id"].ToString();
                            itemModel.category_name = categoryList[i]["category_name"].ToString();
                            onePayCategoryModelList.Add(itemModel);
                        }
                        if (gameObject.name.Contains("HomePage"))
                        {
                            gameObject.GetComponent<HomePageUI>().SetOnePayCategoryModelList(onePayCategoryModelList);
                        }
                        else
                        {
                            gameObject.GetComponent<OnePayUI>().SetOnePayCategoryModelList(onePayCategoryModelList);
                        }
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.FindListHappyShopping:
                    if (data["result"].Equals("success"))
                    {
                        if (!data["account_info"].Equals("null"))
                        {
                            List<OnePayListModel> onePayListModelList = new List<OnePayListModel>();
                            JsonData onepayList = data["account_info"];
                            for (int i = 0; i < onepayList.Count; i++)
                            {
                                OnePayListModel onePayListModel = new OnePayListModel();
                                onePayListModel.comm_price = onepayList[i]["comm_price"].ToString();
                                onePayListModel.comm_Integral = onepayList[i]["comm_Integral"].ToString();
                                onePayListModel.comm_title = onepayList[i]["comm_title"].ToString();
                                onePayListModel.comm_category_id = onepayList[i]["comm_category_id"].ToString();
                                onePayListModel.comm_imgurl = onepayList[i]["comm_imgurl"].ToString();
                                onePayListModel.comm_id = onepayList[i]["comm_id"].ToString();
                                onePayListModelList.Add(onePayListModel);
                            }
                            if (gameObject.name.Contains("HomePage"))
                            {
                                gameObject.GetComponent<HomePageUI>().EnterOnePayUI(onePayListModelList);
                            }
                            else
                            {
                                gameObject.GetComponent<OnePayUI>().SetOnePayListByCategoryId(onePayListModelList);
                            }
                        }
                        else
                        {
                            List<OnePayListModel> onePayListModelList = new List<OnePayListModel>();
                            if (gameObject.name.Contains("HomePage"))
                            {
                                gameObject.GetComponent<HomePageUI>().EnterOnePayUI(onePayListModelList);
                            }
                            else
                            {
                                gameObject.GetComponent<OnePayUI>().SetOnePayListByCategoryId(onePayListModelList);
                            }
                            ToastHint(Location.NoData);
                        }
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.SaveHappyOrderInfo:
                    if (data["result"].Equals("success"))
                    {
                        PayModel payModel = new PayModel();
                        // The one-pay reply's comm_id and comm_title fill the shop_id and
                        // shops_title fields of PayModel, and integral is read unconditionally. A
                        // non-success result produces no toast.
                        payModel.shop_id = data["account_info"]["comm_id"].ToString();
                        payModel.count_price = data["account_info"]["count_price"].ToString();
                        payModel.trade_num = data["account_info"]["trade_num"].ToString();
                        payModel.shops_title = data["account_info"]["comm_title"].ToString();
                        payModel.user_id = data["account_info"]["user_id"].ToString();
                        payModel.order_id = data["account_info"]["order_id"].ToString();
                        payModel.re_id = data["account_info"]["re_id"].ToString();
                        payModel.actual_pay = data["account_info"]["actual_pay"].ToString();
                        payModel.integral = data["account_info"]["integral"].ToString();
                        payModel.pay_type = "2";
                        gameObject.GetComponent<SubmitOnePayOrderUI>().ToPayOrder(payModel);
                        ToastHint(Location.SubmitOrderSuccess);
                    }
                    break;
                case EventModule.FindHappyOrderInfoByUserId:
                    if (data["result"].Equals("success"))
                    {
                        if (!data["account_info"].Equals("null"))
                        {
                            List<OnePayOrderListModel> onePayOrderListModelList = new List<OnePayOrderListModel>();
                            JsonData orderList = data["account_info"];
                            for (int i = 0; i < orderList.Count; i++)
                            {
                                OnePayOrderListModel onePayOrderListModel = new OnePayOrderListModel();
                                onePayOrderListModel.order_trade_status = orderList[i]["order_trade_status"].ToString();
                                onePayOrderListModel.order_trade_num = orderList[i]["order_trade_num"].ToString();
                                onePayOrderListModel.comm_Integral = orderList[i]["comm_Integral"].ToString();
                                onePayOrderListModel.category_name = orderList[i]["category_name"].ToString();
                                onePayOrderListModel.comm_title = orderList[i]["comm_title"].ToString();
                                onePayOrderListModel.order_count_price = orderList[i]["order_count_price"].ToString();
                                onePayOrderListModel.order_re_id = orderList[i]["order_re_id"].ToString();
                                onePayOrderListModel.comm_imgurl = orderList[i]["comm_imgurl"].ToString();
                                onePayOrderListModel.order_buy_time = orderList[i]["order_buy_time"].ToString();
                                onePayOrderListModel.order_comm_id = orderList[i]["order_comm_id"].ToString();
                                onePayOrderListModel.comm_type = orderList[i]["comm_type"].ToString();
                                onePayOrderListModel.comm_shops_id = orderList[i]["comm_shops_id"].ToString();
                                onePayOrderListModel.category_icon = orderList[i]["category_icon"].ToString();
                                // integral and actual_pay are optional for each one-pay order and
                                // are read only when present. All other keys must exist.
                                if (((IDictionary)orderList[i]).Contains("integral"))
                                {
                                    onePayOrderListModel.integral = orderList[i]["integral"].ToString();
                                }
                                if (((IDictionary)orderList[i]).Contains("actual_pay"))
                                {
                                    onePayOrderListModel.actual_pay = orderList[i]["actual_pay"].ToString();
                                }

                                onePayOrderListModelList.Add(onePayOrderListModel);
                            }
                            // Names are tested in the order OnePayOrderPanel, EvaluatedDetail,
                            // Myself; anything else goes to PayOrderUI. MyOnePayOrderUI receives
                            // the list first and then Refresh.
                            if (gameObject.name.Contains("OnePayOrderPanel"))
                            {
                                gameObject.GetComponent<MyOnePayOrderUI>().SetOnePayListModelList(onePayOrderListModelList);
                                gameObject.GetComponent<MyOnePayOrderUI>().Refresh();
                            }
                            else if (gameObject.name.Contains("EvaluatedDetail"))
                            {
                                gameObject.GetComponent<EvaluatedDetailUI>().EnterOnePayOrder(onePayOrderListModelList);
                            }
                            else if (gameObject.name.Contains("Myself"))
                            {
                                gameObject.GetComponent<MySelfUI>().EnterOnePayOrder(onePayOrderListModelList);
                            }
                            else
                            {
                                gameObject.GetComponent<PayOrderUI>().EnterOnePayOrder(onePayOrderListModelList);
                            }
                        }
                        else
                        {
                            // With no one-pay orders, only a Myself target receives an empty list;
                            // every target still gets the NoData toast.
                            if (gameObject.name.Contains("Myself"))
                            {
                                List<OnePayOrderListModel> onePayOrderListModelList = new List<OnePayOrderListModel>();
                                gameObject.GetComponent<MySelfUI>().EnterOnePayOrder(onePayOrderListModelList);
                            }
                            ToastHint(Location.NoData);
                        }
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.SaveSuccessHappyOrderInfo:
                    if (data["result"].Equals("success"))
                    {
                        gameObject.GetComponent<PayOrderUI>().SaveOnePayOrder();
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.OnePayInfoByCommId:
                    // As with the shop detail, parsing is wrapped in try/catch; any failure while
                    // reading or routing ends in the ExceptionProductError toast.
                    try
                    {
                        if (data["result"].Equals("success"))
                        {
                            OnePayInfoModel onePayInfoModel = new OnePayInfoModel();
                            onePayInfoModel.count_comment = data["account_info"]["count_comment"].ToString();
                            onePayInfoModel.comm_price = data["account_info"]["comm_price"].ToString();
                            onePayInfoModel.category_icon = data["account_info"]["category_icon"].ToString();
                            onePayInfoModel.comm_Integral = data["account_info"]["comm_Integral"].ToString();
                            onePayInfoModel.comm_intro = data["account_info"]["comm_intro"].ToString();
                            onePayInfoModel.category_name = data["account_info"]["category_name"].ToString();
                            onePayInfoModel.comm_title = data["account_info"]["comm_title"].ToString();
                            onePayInfoModel.comm_address = data["account_info"]["comm_address"].ToString();
                            onePayInfoModel.comm_id = data["account_info"]["comm_id"].ToString();
                            onePayInfoModel.comm_desc = data["account_info"]["comm_desc"].ToString();
                            onePayInfoModel.activity_name = data["account_info"]["activity_name"].ToString();
                            onePayInfoModel.count_mark = data["account_info"]["count_mark"].ToString();

                            JsonData comments = data["account_info"]["commentList"];
                            List<Evaluation> evaluationList = new List<Evaluation>();
                            for (int n = 0; n < comments.Count; n++)
                            {
                                Evaluation evaluation = new Evaluation();
                                evaluation.description = comments[n]["content"].ToString();
                                evaluation.content = comments[n]["content"].ToString();
                                evaluation.user_name = comments[n]["user_name"].ToString();
                                JsonData images = comments[n]["commentImgs"];
                                List<string> imageList = new List<string>();
                                for (int q = 0; q < images.Count; q++)
                                {
                                    imageList.Add(images[q]["img_imgurl"].ToString());
                                }
                                if (imageList.Count == 1 && string.Empty.Equals(imageList[0]))
                                {
                                    imageList.Clear();
                                }
                                evaluation.imageList = imageList;
                                evaluation.mark_stars = comments[n]["mark_stars"].ToString();
                                evaluation.mark = comments[n]["mark"].ToString();
                                evaluation.user_id = comments[n]["user_id"].ToString();
                                evaluation.datetime = comments[n]["datetime"].ToString();
                                evaluationList.Add(evaluation);
                            }
                            onePayInfoModel.evaluationList = evaluationList;

                            JsonData introImgs = data["account_info"]["introImgs"];
                            List<string> introImageList = new List<string>();
                            for (int q = 0; q < introImgs.Count; q++)
                            {
                                string image = introImgs[q]["in_imgurl"].ToString();
                                introImageList.Add(image);
                            }
                            onePayInfoModel.introImageList = introImageList;

                            // Routing repeats the name tests used for InitProductDetailPage before
                            // the request, so the model reaches the screen that was prepared then.
                            if (gameObject.name.Contains("OnePayDetailOrderXuni"))
                            {
                                gameObject.GetComponent<OnePayOrderDetailXuni>().SetOnePayInfoModel(onePayInfoModel);
                            }
                            else if (gameObject.name.Contains("OnePayDetailOrderShiti"))
                            {
                                gameObject.GetComponent<OnePayOrderDetailShiti>().SetOnePayInfoModel(onePayInfoModel);
                            }
                            else
                            {
                                gameObject.GetComponent<OnePayUI>().SetOnePayInfoModel(onePayInfoModel);
                            }
                        }
                        else
                        {
                            ToastHint(Location.GetDataError);
                        }
                    }
                    catch (Exception ex)
                    {
                        MonoBehaviour.print("ex==> " + ex.Message);
                        ToastHint(Location.ExceptionProductError);
                    }
                    break;
                case EventModule.FindOrderInfoByOrderId:
                    if (data["result"].Equals("success"))
                    {
                        OnePayOrderInfoModel onePayOrderInfoModel = new OnePayOrderInfoModel();
                        onePayOrderInfoModel.order_trade_status = data["account_info"]["order_trade_status"].ToString();
                        onePayOrderInfoModel.comm_Integral = data["account_info"]["comm_Integral"].ToString();
                        // happy_invalidtime, shops_address, happy_code, comm_imgurl, shops_phone
                        // and shops_title are read only when present. The fields that are read
                        // unconditionally must be in every success reply.
                        if (((IDictionary)data["account_info"]).Contains("happy_invalidtime"))
                        {
                            onePayOrderInfoModel.happy_invalidtime = data["account_info"]["happy_invalidtime"].ToString();
                        }
                        if (((IDictionary)data["account_info"]).Contains("shops_address"))
                        {
                            onePayOrderInfoModel.shops_address = data["account_info"]["shops_address"].ToString();
                        }
                        if (((IDictionary)data["account_info"]).Contains("happy_code"))
                        {
                            onePayOrderInfoModel.happy_code = data["account_info"]["happy_code"].ToString();
                        }
                        onePayOrderInfoModel.order_id = data["account_info"]["order_id"].ToString();
                        onePayOrderInfoModel.trade_num = data["account_info"]["trade_num"].ToString();
                        onePayOrderInfoModel.category_name = data["account_info"]["category_name"].ToString();
                        onePayOrderInfoModel.order_phone = data["account_info"]["order_phone"].ToString();
                        onePayOrderInfoModel.order_count_price = data["account_info"]["order_count_price"].ToString();
                        if (((IDictionary)data["account_info"]).Contains("comm_imgurl"))
                        {
                            onePayOrderInfoModel.comm_imgurl = data["account_info"]["comm_imgurl"].ToString();
                        }
                        if (((IDictionary)data["account_info"]).Contains("shops_phone"))
                        {
                            onePayOrderInfoModel.shops_phone = data["account_info"]["shops_phone"].ToString();
                        }
                        onePayOrderInfoModel.order_buy_time = data["account_info"]["order_buy_time"].ToString();
                        onePayOrderInfoModel.comm_type = data["account_info"]["comm_type"].ToString();
                        if (((IDictionary)data["account_info"]).Contains("shops_title"))
                        {
                            onePayOrderInfoModel.shops_title = data["account_info"]["shops_title"].ToString();
                        }
                        onePayOrderInfoModel.category_id = data["account_info"]["category_id"].ToString();
                        onePayOrderInfoModel.comm_id = data["account_info"]["comm_id"].ToString();
                        onePayOrderInfoModel.category_icon = data["account_info"]["category_icon"].ToString();
                        onePayOrderInfoModel.comm_title = data["account_info"]["comm_title"].ToString();

                        gameObject.GetComponent<OrderOnePayListEvent>().EnterOrderInfo(onePayOrderInfoModel);
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.UserRefundAudit:
                    if (data["result"].Equals("success"))
                    {
                        ToastHint(Location.RefundAuditSuccess);
                    }
                    else
                    {
                        ToastHint(Location.RefundAuditError);
                    }
                    break;
                case EventModule.UserHappyRefundAudit:
                    if (data["result"].Equals("success"))
                    {
                        ToastHint(Location.RefundAuditSuccess);
                    }
                    else
                    {
                        ToastHint(Location.RefundAuditError);
                    }
                    break;
                case EventModule.MyIntegral:
                    if (data["result"].Equals("success"))
                    {
                        MyIntegralModel myIntegralModel = new MyIntegralModel();
                        myIntegralModel.cash = data["account_info"]["cash"].ToString();
                        myIntegralModel.user_id = data["account_info"]["user_id"].ToString();
                        myIntegralModel.integral = data["account_info"]["integral"].ToString();

                        List<RuleModel> ruleModelList = new List<RuleModel>();
                        JsonData integralList = data["account_info"]["integralList"];
                        for (int i = 0; i < integralList.Count; i++)
                        {
                            RuleModel ruleModel = new RuleModel();
                            ruleModel.rule_id = integralList[i]["rule_id"].ToString();
                            ruleModel.rule_title = integralList[i]["rule_title"].ToString();
                            ruleModel.rule_content = integralList[i]["rule_content"].ToString();
                            ruleModelList.Add(ruleModel);
                        }
                        myIntegralModel.ruleModelList = ruleModelList;
                        gameObject.GetComponent<MySelfUI>().EnterMyIntegral(myIntegralModel);
                    }
                    else
                    {
                        ToastHint(Location.GetDataError);
                    }
                    break;
                case EventModule.NewMessage:
                    if (data["result"].Equals("success"))
                    {
                        Config.isNewMessage = data["message_status"].ToString();
                        if (gameObject.name.Contains("Home"))
                        {
                            gameObject.GetComponent<HomePageUI>().SetNewMessage();
                        }
                        else
                        {
                            gameObject.GetComponent<BannerUI>().SetNewMessage();
                        }
                    }
                    break;
                case EventModule.UpdateNewMessage:
                    if (data["result"].Equals("success"))
                    {
                        Config.isNewMessage = "0";
                        gameObject.GetComponent<BannerUI>().SetNewMessage();
                    }
                    break;
                case EventModule.FindSlidesImgs:
                    if (data["result"].Equals("success"))
                    {
                        List<SliderImgModel> sliderList = new List<SliderImgModel>();
                        JsonData sliders = data["account_info"];
                        for (int i = 0; i < sliders.Count; i++)
                        {
                            SliderImgModel sliderImgModel = new SliderImgModel();
                            sliderImgModel.slide_Isnew = sliders[i]["slide_Isnew"].ToString();
                            sliderImgModel.slide_id = sliders[i]["slide_id"].ToString();
                            sliderImgModel.slide_img = sliders[i]["slide_img"].ToString();
                            sliderList.Add(sliderImgModel);
                        }
                        gameObject.GetComponent<HomePageUI>().SliderImageHandler(sliderList);
                    }
                    break;
                case EventModule.EditSlidesImgsBySlideId:

                    break;
                case EventModule.CancelOrder:
                    if (data["result"].Equals("success"))
                    {
                        gameObject.GetComponent<MyOrderUI>().RemoveOneOrder();
                    }
                    break;
                default: break;
            }
        }
    }

    /**
	 * toast提示打印
	 */
    public void ToastHint(String tips)
    {
        // A message is shown only if more than 3.5 seconds of Time.time have passed since the last
        // toast shown; dropped messages are not logged either. For example, with toastTime at
        // 10.0, a call at 12.0 is dropped because 2.0 is not above 3.5, while a call at 13.6 is
        // shown and moves toastTime to 13.6.
        if ((Time.time - toastTime) > 3.5f)
        {
            // Reaches the Java side through Unity's UnityPlayer class and its static
            // currentActivity field. It then calls a method named ToastHint on that activity with
            // the text, so the activity must define such a method.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ToastHint", tips);
            Debug.Log(tips);

            // toastTime is updated only after a toast is shown, so dropped calls do not extend the
            // quiet period.
            toastTime = Time.time;
        }
    }
}
