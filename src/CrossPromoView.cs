/*
 * A view that adds nothing beyond forwarding Start to the base View.
 */
#region Using Declarations

using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class CrossPromoView : View
{
    #region Unity Methods

    protected override void Start()
    {
        base.Start();
    }

    #endregion
}
