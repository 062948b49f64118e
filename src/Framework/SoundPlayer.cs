using UnityEngine;

/// <summary>
/// Plays the sounds pushed on the Sounds channel: event 1 plays the named music in a loop,
/// SoundsEvent.StopMusic stops it, SoundsEvent.PlaySound plays the named effect once.
/// </summary>
public class SoundPlayer : MonoSingleton<SoundPlayer>
{
    private AudioSource music;
    private AudioSource effect;

    void Awake()
    {
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
        effect = gameObject.AddComponent<AudioSource>();
        Notification.AddListener(NotificationType.Sounds, OnSound);
    }

    void OnDestroy()
    {
        Notification.RemoveListener(NotificationType.Sounds, OnSound);
    }

    private void OnSound(int evt, object data)
    {
        if (evt == SoundsEvent.StopMusic)
        {
            music.Stop();
        }
        else if (evt == SoundsEvent.PlaySound)
        {
            effect.PlayOneShot(Resources.Load<AudioClip>("Sound/" + data));
        }
        else
        {
            music.clip = Resources.Load<AudioClip>("Sound/" + data);
            music.Play();
        }
    }
}
