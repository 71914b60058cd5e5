using UnityEngine;

/// <summary>
/// 粒子沿路径运动，路径的Z应为0
/// </summary>
public class PathParticle : MonoBehaviour {

    public ParticleSystem Par;
    public iTweenPath ParPath;
    public float LifeTime;

    private Vector3[] paths;
    private float pathPercent;
    private float speed;

    // Use this for initialization
    void Start ()
    {
        paths = ParPath.nodes.ToArray();
        // LifeTime 2 gives speed 0.5, so one run along the path takes two seconds; LifeTime 0
        // makes speed infinite.
        speed = 1f / LifeTime;
    }

    // Update is called once per frame
    void Update ()
    {
        pathPercent += speed * Time.deltaTime;
        if (pathPercent > 1f)
        {
            // Past the end the particle goes back to the start of the path.
            pathPercent = 0f;
        }
        Par.transform.position = iTween.PointOnPath(paths, pathPercent);
    }
}
