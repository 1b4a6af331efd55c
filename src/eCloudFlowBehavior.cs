using UnityEngine;

/// <summary>
/// Defines how the cloud will flow on the screen
/// </summary>
public enum eCloudFlowBehavior
{
    /// <summary>
    /// Clouds will switch between left and right
    /// </summary>
    SwitchLeftRight,

    /// <summary>
    /// Clouds will always flow one a single way
    /// </summary>
    FlowTheSameWay
}
