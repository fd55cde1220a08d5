#region Using Declarations

using UnityEngine;

#endregion

/// <summary>
/// The base of every screen: the lifecycle methods that the views override, and how many times the view was enabled.
/// </summary>
public class View : MonoBehaviour
{
    #region Public Properties

    public int EnabledTimes { get; private set; }

    #endregion

    #region Unity Methods

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    public virtual void OnEnable()
    {
        EnabledTimes++;
    }

    public virtual void OnDisable()
    {
    }

    #endregion
}
