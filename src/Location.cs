/// <summary>
/// Central table of user-facing Chinese message strings, grouped by feature: verification code,
/// input validation, login, address, order, payment and refund results. All are public static
/// mutable fields rather than constants. Any class can read them directly, and any assignment
/// changes the text wherever it is read afterwards.
/// </summary>
public class Location {

	/*
     * 验证码错误提示
	 */
	public static string VerificationCodeText = "短信验证码输入不正确";
	/// <summary>
	/// Meant as a suffix after a remaining-seconds count, e.g. 60 followed by this text;
	/// GetTelephoneWait holds the same text for the phone countdown.
	/// </summary>
	public static string EffectiveTime = "秒后重新获取";
	public static string VerificationCodeBtn = "获取验证码";

	/*
     * 验证信息提示
     */
	public static string PasswordHint = "密码需要控制在6-20位英文字母、数字！";
	public static string TelephoneNull = "电话号码不能为空！";
	public static string TelephoneMatch = "请输入正确的电话号码！";
	/// <summary>
	/// A name meaning visitor or guest, not an error message like its neighbours.
	/// </summary>
	public static string Customer = "游客";
	public static string UsernameNull = "用户名不能为空！";
	public static string EditSuccess = "更改成功！";
	public static string EditError = "更改失败！";
	public static string OriPasswordError = "原始密码不正确！";
	public static string PasswordNo = "新密码不一致！";
	public static string PasswordNull = "密码不能为空！";
	public static string AccountNull = "账号不能为空！";
	public static string LoginSuccess = "登录成功！";
	public static string LoginError = "登录失败！";
	public static string LoginNull = "该账号不存在！";
	public static string GetDataError = "获取数据失败！";
	public static string SearchNull = "请填写搜索内容！";
	public static string NoData = "没有查询到数据！";
	public static string SendSMSSuccess = "短信发送成功！";
	public static string SeadSMSError = "短信发送失败，请检查网络！";
	public static string GetTelephone = "获取商家电话";
	public static string GetTelephoneWait = "秒后重新获取";
	public static string AddNewAddressSuccess = "添加新地址成功！";
	public static string AddNewAddressError = "添加新地址失败！";
	public static string SubmitOrderTimeNull = "时间不能为空！";
	public static string AddressUsernameNull = "收货人不能为空！";
	public static string AddressPhoneNull = "手机号不能为空！";
	public static string AddressNull = "详细地址不能为空！";
	public static string EditAddressSuccess = "收货地址修改成功！";
	public static string EditAddressError = "收货地址修改失败！";
	public static string EditDefaultAddressSuccess = "成功修改默认地址！";
	public static string EditDefaultAddressError = "修改默认地址失败！";
	public static string DelAddressSuccess = "删除地址成功！";
	public static string DelAddressError = "删除地址失败！";
	public static string SubmitOrderAddressNull = "收货地址不能为空！";
	public static string SubmitOrderSuccess = "提交订单成功！";
	public static string SubmitOrderError = "提交订单失败！";
	public static string SaveCommentInfoSuccess = "提交评价成功！";
	public static string SaveCommentInfoError = "提交评价失败！";
	public static string RegisterRepeat = "注册账户已存在！";
	public static string EditHeadSuccess = "修改头像成功！";
	public static string EditHeadError = "修改头像失败！";
	public static string TelephoneExit = "用户电话已存在！";
	public static string AlipayError = "支付宝支付失败！";
    public static string PaySuccessSms = "支付成功，验证码发送至您的手机！";
	public static string HongBaoNull = "很遗憾，您没有抢到红包！";
	public static string RefundAuditSuccess = "申请退款成功！";
	public static string RefundAuditError = "申请退款失败！";
	/// <summary>
	/// Generic failure text asking the user to contact customer service, separate from the specific
	/// shop-offline and sold-out texts below.
	/// </summary>
	public static string ExceptionText = "该操作失败，请联系客服！";
	public static string ExceptionShopError = "该店铺已下线！";
	public static string ExceptionProductError = "该商品已售罄！";
	public static string MySelfSumbitOrder = "您不能购买自己的服务！";
	public static string ContentNull = "填写内容不能为空！";
}
