/*
 * Plays a one-shot hit effect. On a collision the mesh is hidden, the trail particles stop and the
 * splash plays, and the object destroys itself two seconds later.
 */
using UnityEngine;

public class FxSplash : MonoBehaviour
{
    private Rigidbody rb;
    public ParticleSystem Ps_Splash;
    public ParticleSystem Ps_Trail;
    private MeshRenderer mh;

    // Use this for initialization
    void Start ()
    {
        rb = gameObject.GetComponent<Rigidbody>();
        mh = gameObject.GetComponent<MeshRenderer>();
    }
	
    void OnCollisionEnter(Collision collision)
    {
        mh.enabled = false;
        Ps_Trail.Stop();
        Ps_Splash.Play();
        Invoke("DestroyFx", 2.0f);
    }

    void DestroyFx()
    {
        Destroy(gameObject);
    }
}
