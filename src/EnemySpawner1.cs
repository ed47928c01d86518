using UnityEngine;

/// <summary>
/// The spawner behind the door; HeroController enables it when the door is broken.
/// </summary>
public class EnemySpawner1 : EnemySpawner {
}
