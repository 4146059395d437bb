// Stand-in for the NGUI library (UIDragScrollView): the drag forwarder on a scroll view's content;
// the scripts only switch it on and off.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
