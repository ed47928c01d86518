using UnityEngine;

/// <summary>
/// A wheel: spins as fanrotate does.
/// </summary>
public class tyrerotate : fanrotate {
}
