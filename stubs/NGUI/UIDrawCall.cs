// Stand-in for the NGUI library (UIDrawCall): the clipping kinds of a UIPanel.
public static class UIDrawCall
{
	public enum Clipping { None, SoftClip }
}
