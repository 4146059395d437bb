// Stand-in for the NGUI library (NGUIText): the text alignment a UILabel keeps.
public static class NGUIText
{
	public enum Alignment { Automatic, Left }
}
