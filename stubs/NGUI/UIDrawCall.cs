// Stand-in for the NGUI library (UIDrawCall): the clipping kind of a UIPanel; no scene clips one.
public static class UIDrawCall
{
	public enum Clipping { None }
}
