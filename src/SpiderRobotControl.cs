using UnityEngine;

/// <summary>
/// Takes shots as RobotControl does.
/// </summary>
public class SpiderRobotControl : RobotControl {
}
