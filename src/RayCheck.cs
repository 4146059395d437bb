/*
 * On a left click, casts a ray from camera_ through the mouse and tells any hit object carrying
 * PlayMovePathAnimation to react.
 */
using UnityEngine; 
public class RayCheck : MonoBehaviour
{
	public Camera camera_;
	// Update is called once per frame
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			//screen坐标转换为射线
			Ray ray = camera_.ScreenPointToRay(Input.mousePosition);
			RaycastHit raycasthit;
			
			//如果射线与物体碰撞
			if (Physics.Raycast(ray, out raycasthit))
			{
				PlayMovePathAnimation s = raycasthit.transform.GetComponent<PlayMovePathAnimation>();
				if (s != null)//判断是不是可以控制的人物
				{
					s.OnClickThis();//控制人物的移动

				}
			}
		}
	}

	public void playAnimation()
	{
		// Relies on StartLoading.sl, which StartLoading.Start sets.
		StartLoading.sl.load("AnimationScene");
	}
}
