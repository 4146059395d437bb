/*
 * Marks a pull-down refresh on an NGUI scroll view and briefly holds off its SpringPanel after
 * release. OnDrag sets isRefresh once the panel has moved 80 units or more below its starting
 * position. On release, OnPress keeps the spring disabled through Update for about 0.12 s, then
 * waits 0.1 s and asks Update to enable it again.
 */
using UnityEngine;
using System.Collections;


public class UIDragScrollViewForRefresh : MonoBehaviour
{
    [HideInInspector][SerializeField] private UIScrollView draggablePanel;
    public UIScrollView scrollView;
    private SpringPanel mSp;
    private Vector3 pos;
    private bool isRefresh = false;
    private bool isReset = false;
    private bool isup = false;
    private float momentumSpeed = 0f;
    private bool isFal = false;
    private bool isUp = false;

    private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;

    void Start()
    {
        mSp = scrollView.transform.GetComponent<SpringPanel>();
        // Captured once; every later drag is measured against this position.
        pos = scrollView.panel.transform.localPosition;
        momentumSpeed = scrollView.momentumAmount;
    }

    void Update()
    {
        // The flags come from OnPress; Update applies them to the spring each frame.
        if (isFal)
        {
            mSp.enabled = true;
            isFal = false;
        }
        if (isUp)
        {
            mSp.enabled = false;
        }
    }

    void OnDrag()
    {
        // Local y minus starting y at -80 or less sets the flag; e.g. a start of 0 and a current y
        // of -85 gives -85.
        if (scrollView.panel.transform.localPosition.y - pos.y <= -80f)
        {
            isRefresh = true;
        }
    }

    IEnumerator OnPress(bool pressed)
    {
        if (!pressed && isRefresh)
        {
            isUp = true;
            yield return new WaitForSeconds(0.12f);
            isUp = false;
            yield return new WaitForSeconds(0.1f);
            isFal = true;
            isRefresh = false;
        }
    }
}
