using UnityEngine;

/// <summary>
/// The gunmen's walk, which their EnemyAttack classes stop and restart.
/// </summary>
public class charterscript3 : CharterScript {
}
