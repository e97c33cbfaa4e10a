using UnityEngine;

/// <summary>
/// The projectile a ranged spell (SpellRangedData.bullet) fires.
/// </summary>
public class MagicBullet : MonoBehaviour {
}
