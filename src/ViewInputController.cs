/*
 * An empty component; it gives its object no behaviour at all.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class ViewInputController : MonoBehaviour
{
}
