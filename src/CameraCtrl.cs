using UnityEngine;

/// <summary>
/// Camera of the level map. It follows the hero marker (targetFollow), zooms in while a ring of
/// levels is open, and eases its position and size back to what GlobelUICtrl stored. It registers
/// itself as GlobeData_UI.myCameraCtrl.
/// </summary>
public class CameraCtrl : MonoBehaviour
{
	public Transform targetFollow;

	private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
	private Camera myCamera;
	private float originSize;
	// A ring of levels is shown at this share of the map's own camera size.
	private float focusScale = 0.8f;

	private bool isFollow = false;
	private bool isMoving = false;
	private bool isSizing = false;
	private Vector3 posTarget;
	private float sizeTarget;
	private float moveSpeed, sizeSpeed;

	void Awake()
	{
		mGoDa.myCameraCtrl = this;
		myCamera = GetComponent<Camera>();
		originSize = myCamera.orthographicSize;
		sizeTarget = originSize;
	}

	/// <summary>
	/// Eases the camera size to size; speed is the share of the gap closed per second.
	/// </summary>
	public void resetTheCameraSize(float size, float speed)
	{
		sizeTarget = size;
		sizeSpeed = speed;
		isSizing = true;
	}

	/// <summary>
	/// Eases the camera back to the local position pos; following the hero resumes once it is there.
	/// </summary>
	public void comeBackTheOriginPos(Vector3 pos, float speed)
	{
		posTarget = pos;
		moveSpeed = speed;
		isMoving = true;
	}

	/// <summary>
	/// From now on the camera stays over the hero marker while the marker is shown.
	/// </summary>
	public void followMyTarget()
	{
		isFollow = true;
		isMoving = false;
		setOverTheTarget();
	}

	/// <summary>
	/// Zooms in on the ring that opened at the hero's place, at the given speed.
	/// </summary>
	public void focusToMyTarget(float t)
	{
		resetTheCameraSize(originSize * focusScale, t);
	}

	void LateUpdate()
	{
		if (isSizing)
		{
			myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, sizeTarget, Mathf.Clamp01(sizeSpeed * Time.deltaTime));
			if (Mathf.Abs(myCamera.orthographicSize - sizeTarget) < 0.001f)
			{
				myCamera.orthographicSize = sizeTarget;
				isSizing = false;
			}
		}
		if (isMoving)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, posTarget, Mathf.Clamp01(moveSpeed * Time.deltaTime));
			if (Vector3.Distance(transform.localPosition, posTarget) < 0.01f)
			{
				transform.localPosition = posTarget;
				isMoving = false;
			}
		}
		else if (isFollow && targetFollow.gameObject.activeInHierarchy)
		{
			setOverTheTarget();
		}
	}

	void setOverTheTarget()
	{
		transform.position = new Vector3(targetFollow.position.x, targetFollow.position.y, transform.position.z);
	}
}
