// Stand-in for the NGUI library (UIRoot): the UI root's component; the scripts only hold it.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
