/*
 * Caches the blur effect and animator on this object; FinishCamera removes both, then this script
 * itself.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class PlayIntro : MonoBehaviour {

	void Start () {
        bo = GetComponent<BlurOptimized>();
        a = GetComponent<Animator>();
    }
    public BlurOptimized bo;
    public Animator a;
    public void FinishCamera()
    {
        if (bo != null) Destroy(bo);
        if (a != null) Destroy(a);
        Destroy(this);
    }

}
