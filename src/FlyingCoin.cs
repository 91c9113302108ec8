using UnityEngine;

/// <summary>
/// A chip that flies to a point on the table.
/// </summary>
public class FlyingCoin : MonoBehaviour
{
    /// <summary>
    /// Moves the coin to target over time seconds; with destroyOnArrival it is removed on arrival.
    /// </summary>
    public void MoveTo(Vector3 target, float time, bool destroyOnArrival)
    {
        iTween.MoveTo(gameObject, target, time);
        if (destroyOnArrival)
            Destroy(gameObject, time);
    }
}
