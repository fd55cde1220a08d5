#region Using Declarations

using UnityEngine;

#endregion

/// <summary>
/// The game round's logic; only its switch is here.
/// </summary>
public class CoreLogic : MonoBehaviour
{
    public void EnableLogic()
    {
        enabled = true;
    }

    public void DisableLogic()
    {
        enabled = false;
    }
}
