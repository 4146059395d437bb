/// <summary>
/// The SMS billing operator, picked by GlobeData_UI.payMethods_ID (0..3), else no payment.
/// </summary>
public enum PAYTYPE
{
	PAY_MEIMEI,
	PAY_LIANTONG,
	PAY_DIANXIN,
	PAY_YIDONG,
	PAY_NOPAY
}
