using UnityEngine;
/// <summary>
/// UI状态枚举
/// </summary>
public enum UIMode
{
	/// <summary>
	/// 首页
	/// </summary>
	HomePage,
	/// <summary>
	/// 用户登录
	/// </summary>
	Login,
	/// <summary>
	/// 用户注册
	/// </summary>
	Register,
	/// <summary>
	/// 消息列表
	/// </summary>
	MessageList,
	/// <summary>
	/// 消息详情
	/// </summary>
	MessageDetail,
	/// <summary>
	/// 商品列表
	/// </summary>
	ProductList,
	/// <summary>
	/// 商品详情
	/// </summary>
	ProductDetail,
	/// <summary>
	/// 提交订单
	/// </summary>
	SubmitOrder,
	/// <summary>
	/// 支付订单
	/// </summary>
	PayOrder,
	/// <summary>
	/// 支付成功
	/// </summary>
	PaySuccess,
	/// <summary>
	/// 订单详情
	/// </summary>
	OrderDetail,
	/// <summary>
	/// 我的订单
	/// </summary>
	MyOrder,
	/// <summary>
	/// 忘记密码
	/// </summary>
	ForgetPassword,
	/// <summary>
	/// 个人中心
	/// </summary>
	MySelf,
	/// <summary>
	/// 账户设置
	/// </summary>
	AccountSetting,
	/// <summary>
	/// 我的评价
	/// </summary>
	MyEvaluated,
    /// <summary>
    /// 修改账户绑定手机
    /// </summary>
    ChangeTelephoneBinding,
    /// <summary>
    /// 修改密码
    /// </summary>
    ChangePassword,
    /// <summary>
    /// 修改名称
    /// </summary>
    ChangeUsername,
    /// <summary>
    /// 管理地址
    /// </summary>
    AddressManager,
    /// <summary>
    /// 增加新地址
    /// </summary>
    AddNewAddress,
    /// <summary>
    /// 编辑地址
    /// </summary>
    EditAddress,
    /// <summary>
    /// 评价
    /// </summary>
    SaveCommentInfo,
    /// <summary>
    /// 我的红包
    /// </summary>
    MyHongBao,
    /// <summary>
    /// 红包
    /// </summary>
    HongBao,
    /// <summary>
    /// 幸运购界面
    /// </summary>
    OnePay,
    /// <summary>
    /// 提交幸运购订单
    /// </summary>
    SubmitOnePayOrder,
    /// <summary>
    /// 我的幸运购订单
    /// </summary>
    MyOnePayOrder,
    /// <summary>
    /// 幸运购详情
    /// </summary>
    OnePayDetail,
    /// <summary>
    /// 幸运购详情模拟界面
    /// </summary>
    OnePayOrderDetailXuni, 
    /// <summary>
    /// 幸运购详情真实界面
    /// </summary>
    OnePayOrderDetailShiti,
    /// <summary>
    /// APP推荐界面
    /// </summary>
    GuanLian,
    /// <summary>
    /// 我的积分界面
    /// </summary>
    MyIntegral,
    /// <summary>
    /// 关于界面
    /// </summary>
    AboutUI,
    None
}
/// <summary>
/// Server request types, a separate type from UIMode. Members are numbered implicitly by position,
/// so inserting or reordering one shifts every later value; adding new members at the end keeps
/// existing values. Names shared with UIMode do not share values: Register is 2 in UIMode but 0
/// here, and SubmitOrder is 7 there but 23 here.
/// </summary>
public enum EventModule
{
    /// <summary>
    /// 注册
    /// </summary>
    Register,
    /// <summary>
    /// 验证
    /// </summary>
    Validation,
    /// <summary>
    /// 修改昵称
    /// </summary>
    EditUsernameByUid,
    /// <summary>
    /// 修改手机号
    /// </summary>
    EditPhoneByUid,
    /// <summary>
    /// 修改密码
    /// </summary>
    EditPasswordByUid,
    /// <summary>
    /// 登录
    /// </summary>
    Login,
    /// <summary>
    /// 忘了密码
    /// </summary>
    ForgetPassword,
    /// <summary>
    /// 自动登录
    /// </summary>
    LoginAuto,
    /// <summary>
    /// 获取学校 
    /// </summary>
    FindSchool,
    /// <summary>
    /// 少分类查商品列表和条件查询接口
    /// </summary>
    SearchProductByCategoryId,
    /// <summary>
    /// 店家属性查询
    /// </summary>
    SearchShopByShopId,
    /// <summary>
    /// 店家拨打电话接口
    /// </summary>
    SearchShopTelByShopId,
    /// <summary>
    /// 分类
    /// </summary>
    GetCategory,
    /// <summary>
    /// 消息列表
    /// </summary>
    GetInformationList,
    /// <summary>
    /// 消息详情
    /// </summary>
    GetInfoDetail,
    /// <summary>
    /// 地址列表
    /// </summary>
    GetAddressList,
    /// <summary>
    /// 保存新地址
    /// </summary>
    SaveReceiving,
    /// <summary>
    /// 查看列表
    /// </summary>
    FindReceivingListByUserId,
    /// <summary>
    /// 按收获地址ID
    /// </summary>
    FindReceivingByReId,
    /// <summary>
    /// 编辑地址
    /// </summary>
    EditReceiving,
    /// <summary>
    /// 删除地址
    /// </summary>
    DeleteReceiving,
    /// <summary>
    /// 修改接口
    /// </summary>
    EditReceivingIsdefault,
    /// <summary>
    /// 账户默认地址
    /// </summary>
    FindReceivingDefaultByUserId,
    /// <summary>
    /// 提交订单
    /// </summary>
    SubmitOrder,
    /// <summary>
    /// 查看订单列表根据状态
    /// </summary>
    FindOrderListByStatus,
    /// <summary>
    /// 订单详情
    /// </summary>
    GetOrderInfoByOrderId,
    /// <summary>
    /// 保存评价内容
    /// </summary>
    SaveCommentInfo,
    /// <summary>
    /// 查看产品评价内容
    /// </summary>
    GetEvaluationList,
    /// <summary>
    /// 检查最新版本
    /// </summary>
    GetNewVersion,
    /// <summary>
    /// 保存订单成功
    /// </summary>
    SaveSuccessOrderInfo,
    /// <summary>
    /// 付款提醒
    /// </summary>
    PaySuccessSms,
    /// <summary>
    /// 关注店家
    /// </summary>
    InterestShopInfo,
    /// <summary>
    /// 根据账户查询QQ与微博的绑定情况
    /// </summary>
    FindQQAndWeiboByLogin,
    /// <summary>
    /// 保存手机号码以及绑定类型
    /// </summary>
    EditPhoneQQAndSina,
    /// <summary>
    /// 保存红包
    /// </summary>
    RedBagSave,
    /// <summary>
    /// 按用户ID查询红包对象
    /// </summary>
    MyHongBao,
    /// <summary>
    /// 查看领取红包时间
    /// </summary>
    FindRedStartTime,
    /// <summary>
    /// 查找欢乐购分类
    /// </summary>
    FindListHappyCategory,
    /// <summary>
    /// 查找欢乐购商品的列表
    /// </summary>
    FindListHappyShopping,
    /// <summary>
    /// 保存欢乐购订单
    /// </summary>
    SaveHappyOrderInfo,
    /// <summary>
    /// 欢乐购个人中心订单
    /// </summary>
    FindHappyOrderInfoByUserId,
    /// <summary>
    /// 保存欢乐购订单成功
    /// </summary>
    SaveSuccessHappyOrderInfo,
    /// <summary>
    /// 幸运购订单接口
    /// </summary>
    OnePayInfoByCommId,
    /// <summary>
    /// 根据单号查询幸运购详情
    /// </summary>
    FindOrderInfoByOrderId,
    /// <summary>
    /// 用户进行订单退款
    /// </summary>
    UserRefundAudit,
    /// <summary>
    /// 用户进行欢乐购订单退款
    /// </summary>
    UserHappyRefundAudit,
    /// <summary>
    /// 我的积分接口
    /// </summary>
    MyIntegral,
    /// <summary>
    /// 新消息提醒
    /// </summary>
    NewMessage,
    /// <summary>
    /// 修改新消息
    /// </summary>
    UpdateNewMessage,

    /// <summary>
    /// 查找广告
    /// </summary>
    FindSlidesImgs,

    /// <summary>
    /// 修改广告
    /// </summary>
    EditSlidesImgsBySlideId,

    /// <summary>
    /// 取消订单
    /// </summary>
    CancelOrder,
}
/// <summary>
/// Values follow declaration order, so UserInfo is 0 and LoginAuto is 1. ToString() yields the
/// member name, so renaming a member changes any string built from it.
/// </summary>
public enum KeyData
{
    UserInfo,
    /// <summary>
    /// This shares its name with EventModule.LoginAuto but is a different type with a different
    /// value, 1 here and 7 there. Converting between the two by number would not map one LoginAuto
    /// to the other.
    /// </summary>
    LoginAuto
}
