/// <summary>
/// The characters RandomString draws from: lower and upper letters and digits.
/// </summary>
public enum StringType
{
	LOW_UP_NUMBER
}
