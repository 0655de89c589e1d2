/*
 * Plays every particle system and legacy Animation under this object, either looping or once; the
 * Space key or the context menu triggers a single play. Playing once also pulses the Animator bool
 * "Attact": it is set true, then cleared 0.1 s later by TurnOff.
 */
using UnityEngine;

public class ParticleAndAnimation : MonoBehaviour {


    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {

        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayOnce();
        }
    }

    [ContextMenu("Play Loop")]
    public void PlayLoop()
    {
        // The true flag includes inactive children as well.
        ParticleSystem[] particle = GetComponentsInChildren<ParticleSystem>(true);

        foreach (ParticleSystem item in particle)
        {
            item.loop = true;
            item.Play();

        }

        Animation[] anims = GetComponentsInChildren<Animation>(true);

        foreach (Animation anim in anims)
        {
            anim.wrapMode = WrapMode.Loop;
            anim.Play();
        }
    }


    [ContextMenu("Play Once")]
    public void PlayOnce()
    {
        ParticleSystem[] particle = GetComponentsInChildren<ParticleSystem>(true);

        foreach (ParticleSystem item in particle)
        {
            item.loop = false;
            item.Play();
        }

        Animation[] anims = GetComponentsInChildren<Animation>(true);

        foreach (Animation anim in anims)
        {
            
            anim.wrapMode = WrapMode.Once;
            anim.Play();
        }

        Animator animator = GetComponent<Animator>();
        animator.SetBool("Attact", true);
        // Invoke finds TurnOff by name, so renaming that method stops the bool from being cleared.
        Invoke("TurnOff", 0.1f);
    }

    public void TurnOff()
    {
        // Expects an Animator on this same object.
        Animator animator = GetComponent<Animator>();
        animator.SetBool("Attact", false);
    }


}
