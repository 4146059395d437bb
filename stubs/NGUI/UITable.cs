// Stand-in for the NGUI library (UITable): the table component the shop lists carry; the
// scripts only look it up.
using UnityEngine;

public class UITable : MonoBehaviour
{
}
