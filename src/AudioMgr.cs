using UnityEngine;

/// <summary>
/// Looping music from Resources/Music and one-shot sounds from Resources/Sound, played on an object kept across
/// scenes.
/// </summary>
public class AudioMgr : SingletonBase<AudioMgr>
{
    private AudioSource bkMusic;
    private AudioSource sound;

    public AudioMgr()
    {
        GameObject obj = new GameObject("AudioMgr");
        Object.DontDestroyOnLoad(obj);
        bkMusic = obj.AddComponent<AudioSource>();
        bkMusic.loop = true;
        sound = obj.AddComponent<AudioSource>();
    }

    public void PlayBKMusic(string name)
    {
        bkMusic.clip = Resources.Load<AudioClip>("Music/" + name);
        bkMusic.Play();
    }

    public void PlaySound(string name)
    {
        sound.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
    }

    public void StopAllSound()
    {
        bkMusic.Stop();
        sound.Stop();
    }
}
