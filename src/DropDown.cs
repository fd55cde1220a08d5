#region Using Declarations

using UnityEngine;

#endregion

/// <summary>
/// The object holding the drop-down's options.
/// </summary>
public class DropDown : MonoBehaviour
{
    /// <summary>
    /// Closes the drop-down: hides its options.
    /// </summary>
    public void Reset()
    {
        for (var i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);
    }
}
