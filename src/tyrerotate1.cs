using UnityEngine;

/// <summary>
/// A wheel: spins as fanrotate1 does.
/// </summary>
public class tyrerotate1 : fanrotate1 {
}
