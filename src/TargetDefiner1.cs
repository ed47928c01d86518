using UnityEngine;

/// <summary>
/// The hero's aiming child; EnemyFireController turns it off while the hero reacts to a shot.
/// </summary>
public class TargetDefiner1 : TargetDefiner {
}
