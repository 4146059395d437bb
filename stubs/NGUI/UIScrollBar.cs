// Stand-in for the NGUI library (UIScrollBar): the star bar's component; the scripts only hold it.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
}
