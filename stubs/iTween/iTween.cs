// Stand-in for the iTween animation library: MoveTo slides an object's position to a point over
// a time, frame by frame.
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 _from;
    private Vector3 _to;
    private float _time;
    private float _elapsed;

    /// <summary>
    /// Replaces any move already running on the object.
    /// </summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        foreach (var running in target.GetComponents<iTween>())
            Destroy(running);
        if (time <= 0f)
        {
            target.transform.position = position;
            return;
        }
        var tween = target.AddComponent<iTween>();
        tween._from = target.transform.position;
        tween._to = position;
        tween._time = time;
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        var done = _elapsed >= _time;
        transform.position = done ? _to : _from + (_to - _from) * (_elapsed / _time);
        if (done)
            Destroy(this);
    }
}
