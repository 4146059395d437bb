// Stand-in for the NGUI library (UIWidget): the base of labels, sprites and textures; keeps its
// colour and alpha and its width and height, the height or width following the other when the
// aspect ratio is kept.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public Color color = Color.white;
	protected int mWidth = 100;
	protected int mHeight = 100;
	AspectRatioSource mKeepAspectRatio = AspectRatioSource.Free;
	float mAspectRatio = 1f;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public AspectRatioSource keepAspectRatio
	{
		get { return mKeepAspectRatio; }
		set
		{
			mKeepAspectRatio = value;
			if (value != AspectRatioSource.Free && mHeight > 0) mAspectRatio = (float)mWidth / mHeight;
		}
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
		if (mKeepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / mAspectRatio);
		else if (mKeepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(mHeight * mAspectRatio);
	}
}
