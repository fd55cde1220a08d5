/*
 * A view whose lifecycle overrides only forward to the base View, adding no behaviour of its own.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class NoadsView : View
{
    #region Unity Methods

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    #endregion
}
