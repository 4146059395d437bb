/*
 * Sets up one level button on the map. The object's name starts as an index within the current map
 * and is rewritten to the global level index, which then drives the label, the lock and the star
 * display. changeMyLevelNames must run before getMyLevel, which reads the rewritten name.
 */
using UnityEngine;

public class GoToLevel : MonoBehaviour
{

	private int level;
	public UILabel mylevel;
	public GameObject myLock;
	private UIButton myButton;
	private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;
	private CalScore mCaSC=CalScore.GetInstance;
	public UISprite[] myStars = new UISprite[3];
	public UISprite[] myStarsBack = new UISprite[3];
	public GameObject qiPaoAni;

	public void getMyLevel ()
	{
		mCaSC.curLevel = int.Parse (this.name);
	}
	public void changeMyLevelNames ()
	{
		for (int i = 0; i < 3; i++) {
			myStars [i].alpha = 0;
			myStarsBack [i].alpha = 0.3f;
		}
		myButton = GetComponent<UIButton> ();
		mCaSC.MaxLevel = mGoDa.getInt ("MaxLevel", 0);
		// Example: name "2", myMaxOwnLevelNum 20 and CurrentMap 1 give the label "23" and the name
		// "22". A second run would add the map offset again.
		level = int.Parse (this.name);
		mylevel.text = (1 + level + mGoDa.UICtrl.myMaxOwnLevelNum * mGoDa.CurrentMap).ToString ();
		this.name = (level + mGoDa.UICtrl.myMaxOwnLevelNum * mGoDa.CurrentMap).ToString ();
		level = int.Parse (this.name);
		if (level <= mCaSC.MaxLevel && level < CalControl.maxLevel) {
			myLock.SetActive (false);
			mylevel.alpha = 1;
			myButton.collider.enabled = true;
			myButton.SetState (UIButtonColor.State.Normal, true);
			showTheStarsBack (true);
		} else {
			myLock.SetActive (true);
			mylevel.alpha = 0;
			myButton.collider.enabled = false;
			showTheStarsBack (false);
		}
		setTheStarsState ();
		Invoke ("QiPaoAnimatorPlay", Mathf.Tan(level*0.6f));
	}

	void setTheStarsState ()
	{

		// Only levels below MaxLevel show earned stars. StarsInSignleLevel[level] is taken as a
		// count of at most three, the size of the sprite arrays.
		if (level < mCaSC.MaxLevel && level<mGoDa.StarsInSignleLevel.Count) {

			for (int i = 0; i < mGoDa.StarsInSignleLevel [level]; i++) {
				myStars [i].alpha = 1;
				myStarsBack [i].alpha = 0;
			}
        }
	}
	void showTheStarsBack (bool isShow)
	{
		for (int i = 0; i < 3; i++) {
			myStarsBack [i].gameObject.SetActive (isShow);
		}
	}

	public void QiPaoAnimatorPlay(){
		qiPaoAni.GetComponent<eff_qipao> ().CreatNewAnimation ();
	}
}
