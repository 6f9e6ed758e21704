/*
 * Drives one elf. After a delay it triggers the walk animation and plays the optional clip on the
 * parent. SendEvent plays a voice clip chosen by number. On the first hit by a Player-tagged
 * object, it plays a child sound and changes the sphere's shader. Five seconds later it has
 * RandomElves pick new values, then destroys the parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ElvesAnimtior : MonoBehaviour
{
    public AudioClip oneClip, twoClip, threeClip;
    public AnimationClip animationClip;
    public float time;
    private RandomElves RandomElves;
    private SphereShader sphereShader;
    private AudioSource childAudio;
    private Animation animation;
    private Animator animator;
    private AudioSource elvesAudioPlay;
    bool firstCollider = true;

    private void Start()
    {
        animation = GetComponentInParent<Animation>();
        animator = GetComponent<Animator>();
        AnimatorController();
        elvesAudioPlay = GetComponent<AudioSource>();
        RandomElves = GetComponentInParent<RandomElves>();
        // Picks the first AudioSource on this object or its children that is not the one on this
        // object, so the two sounds play from separate sources.
        childAudio = System.Array.Find(gameObject.GetComponentsInChildren<AudioSource>(), audio => audio != elvesAudioPlay);
        sphereShader = GetComponentInChildren<SphereShader>();
    }

    void Update()
    {

    }

    void AnimatorController()
    {
        StartCoroutine(WaitTime());
    }

    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(time);
        animator.SetTrigger("Walk");
        if (animationClip != null)
        {
            Debug.Log(animationClip.name);
            animation.Play(animationClip.name, PlayMode.StopAll);
        }
    }

    public void EndAmintior()
    {
        animator.SetTrigger("End");
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player"&&firstCollider)
        {
            Debug.Log("碰到了");
            childAudio.Play();
            sphereShader.ShaderColorController();
            StartCoroutine(DestoryElvesGameObject());
            // Cleared so that later collisions neither replay the sound nor schedule a second
            // destroy.
            firstCollider = false;
        }
    }

    IEnumerator DestoryElvesGameObject()
    {
        yield return new WaitForSeconds(5);
        RandomElves.RandomValues();
        // Destroying the parent also destroys this object.
        Destroy(this.gameObject.transform.parent.gameObject);
    }

    public void SendEvent(int num)
    {
        // 0, and any value other than 1, 2 or 3, leaves the current clip untouched.
        if (num == 0)
        {
            return;
        }

        if (num == 1)
        {
            elvesAudioPlay.clip = oneClip;
            elvesAudioPlay.Play();
        }
        else if (num == 2)
        {
            elvesAudioPlay.clip = twoClip;
            elvesAudioPlay.Play();
        }
        else if (num == 3)
        {
            elvesAudioPlay.clip = threeClip;
            elvesAudioPlay.Play();
        }
    }
}
