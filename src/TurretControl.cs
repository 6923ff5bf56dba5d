using UnityEngine;

/// <summary>
/// Takes shots as RobotControl does.
/// </summary>
public class TurretControl : RobotControl {
}
