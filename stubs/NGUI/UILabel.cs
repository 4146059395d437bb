// Stand-in for the NGUI library (UILabel): keeps its text and look, and measures the printed text
// (characters of fontSize, ASCII ones half as wide, wrapped at the label's width); with
// ResizeHeight the label's height follows the printed text, otherwise the text is cut at it.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeHeight }

	public string text = "";
	public int fontSize = 16;
	public int spacingX;
	public int spacingY;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;

	public Vector2 printedSize
	{
		get
		{
			int lines = 1;
			float lineWidth = 0f, widest = 0f;
			foreach (char c in text ?? "")
			{
				if (c == '\n')
				{
					lines++;
					lineWidth = 0f;
					continue;
				}
				float w = (c < 128 ? fontSize / 2f : fontSize) + spacingX;
				if (lineWidth > 0f && lineWidth + w > mWidth)
				{
					lines++;
					lineWidth = 0f;
				}
				lineWidth += w;
				widest = Mathf.Max(widest, lineWidth);
			}
			float height = lines * fontSize + (lines - 1) * spacingY;
			if (overflowMethod == Overflow.ResizeHeight) mHeight = Mathf.RoundToInt(height);
			else height = Mathf.Min(height, mHeight);
			return new Vector2(widest, height);
		}
	}
}
