using UnityEngine;

/// <summary>
/// Takes shots as RobotControl does.
/// </summary>
public class RobotControl2 : RobotControl {
}
