/*
 * Drives the attached AudioSource, whose pitch follows control input and whose volume fades with
 * screen fades, and plays one-shot clips on hook, unhook and level-complete events. Handlers are
 * attached to static events only while enabled. FadeVolume changes startVolume, not the source,
 * and Update copies that value to the source each frame unless muted.
 */
using UnityEngine;
using System.Collections;

public class AudioController : MonoBehaviour
{
    public AudioSource hookedSound;
    public AudioSource unhookedSound;
    public AudioSource completeSound;

    private AudioSource source;
    private float startVolume;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        // The inspector volume becomes the unmuted level, and the source stays silent until the
        // first Update applies it.
        startVolume = source.volume;
        source.volume = 0;
    }

    void OnEnable()
    {
        UIController.ScreenWillFade += OnScreenWillFade;
        WinChecker.LevelComplete += OnComplete;
        GrapplingHook.Hooked += OnHooked;
        GrapplingHook.Unhooked += OnUnhooked;
    }

    void OnDisable()
    {
        // Static events keep their handlers after this object is disabled, so each one must be
        // removed here.
        UIController.ScreenWillFade -= OnScreenWillFade;
        WinChecker.LevelComplete -= OnComplete;
        GrapplingHook.Hooked -= OnHooked;
        GrapplingHook.Unhooked -= OnUnhooked;
    }

    void Update()
    {
        if (MuteController.muted)
        {
            source.volume = 0;
        }
        else
        {
            source.volume = startVolume;

            // Each axis adds up to 0.1 by magnitude: pitch 1, roll -0.5 and yaw 0 give 0.8 + 0.1 +
            // 0.05 = 0.95.
            float newPitch = 0.8f;
            newPitch += Mathf.Abs(Input.GetAxis("Pitch")) * 0.1f;
            newPitch += Mathf.Abs(Input.GetAxis("Roll")) * 0.1f;
            newPitch += Mathf.Abs(Input.GetAxis("Yaw")) * 0.1f;

            source.pitch = newPitch;
        }
    }

    public void OnComplete()
    {
        if (!MuteController.muted)
        {
            completeSound.Play();
        }
    }

    public void OnHooked()
    {
        if (!MuteController.muted)
        {
            hookedSound.Play();
        }
    }

    public void OnUnhooked()
    {
        if (!MuteController.muted)
        {
            unhookedSound.Play();
        }
    }

    IEnumerator FadeVolume(float target)
    {
        float start = source.volume;

        float t = 0;

        // t grows by frame time, so the fade lasts about one second.
        while (t < 1f)
        {
            startVolume = Mathf.Lerp(start, target, t);
            t += Time.deltaTime;
            yield return null;
        }

        startVolume = target;
    }

    public void OnScreenWillFade(float targetAlpha)
    {
        if (!MuteController.muted)
        {
            // An alpha of 1 fades the volume to 0, and an alpha of 0 fades it to 1.
            StartCoroutine(FadeVolume(1 - targetAlpha));
        }
    }
}
