/*
 * Available once the saved TotalCurrency reaches its minCurrency; zero means always.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class Banner : MonoBehaviour
{
    public int minCurrency;

    public bool CheckIfIsAvailable()
    {
        return GameDataSingleton.GetInstance.TotalCurrency >= minCurrency;
    }
}
