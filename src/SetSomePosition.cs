/*
 * On every enable, places each child at its index times the component-wise product of mPosDistance
 * and mOffset.
 */
using UnityEngine;

public class SetSomePosition : MonoBehaviour
{
		public Vector3 mPosDistance = Vector3.zero;
		public Vector3 mOffset=Vector3.one;

		private Transform[] mTans;
		private int count;

		void OnEnable ()
		{
				count = transform.childCount;		
				mTans = new Transform[count];
				for (int index = 0; index < count; ++index) {
						mTans [index] = transform.GetChild (index);
						// Example: distance (0, -50, 0) with offset one puts child 2 at (0, -100,
						// 0).
						mTans [index].localPosition = new Vector3 (mPosDistance.x* mOffset.x, mPosDistance.y* mOffset.y, mPosDistance.z*mOffset.z) * index;
				}
		}
}
