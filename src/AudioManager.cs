/*
 * Plays sound effects and looping sounds through one AudioSource on an object that persists across
 * scenes, using clips preloaded by index. GetInstance creates that object on first use, and Awake
 * adds the source, loads the clips and keeps the object alive between scene loads. Play calls do
 * nothing while the source is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    private AudioSource m_audio;

    private Dictionary<int, AudioClip> m_audioclipDic = new Dictionary<int, AudioClip>();

    private static AudioManager mInstance = null;

    /// <summary>
    /// AddComponent runs Awake at once, so the returned instance already has its source and clips
    /// loaded.
    /// </summary>
    public static AudioManager GetInstance()
    {

        if (mInstance == null)
        {
            GameObject go = new GameObject();
            mInstance = go.AddComponent<AudioManager>();
            go.name = "AudioManager";
        }
        return mInstance;
    }

    // Use this for initialization
    void Awake()
    {
        m_audio = this.gameObject.AddComponent<AudioSource>();
        InitAudioClips();

        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // Lets an instance placed in a scene become the shared one if GetInstance has not already
        // created one.
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void InitAudioClips()
    {
        // Key i holds the clip for config ID i + 1, so key 0 loads ID 1; an ID with no config gets
        // no key.
        for (int i = 0; i < 33; ++i)
        {

            SoundConfig config = SoundConfigManager.GetInstance().getSoundConfig(i + 1, SoundConfigManager.SoundConfigType.ID);
            if (config != null)
            {
                m_audioclipDic[i] = Resources.Load<AudioClip>("Audio/" + config.soundName);
            }
        }
    }


    public void StopSound(bool on)
    {
        if (on)
        {
            m_audio.enabled = true;
        }
        else
        {
            m_audio.enabled = false;
        }
    }

    public void PauseSound()
    {
        m_audio.Pause();
        m_audio.loop = false;
        m_audio.clip = null;

    }

    public void PlaySound(SoundConfig.SoundConfigRowType type)
    {

        if (m_audio.enabled)
        {
            // The value of (int)type must be a loaded key, or the dictionary lookup throws.
            m_audio.PlayOneShot(m_audioclipDic[(int)type]);
        }
    }

    public void PlaySoundLoop(SoundConfig.SoundConfigRowType type)
    {
        if (m_audio.enabled)
        {
            m_audio.clip = m_audioclipDic[(int)type];
            m_audio.loop = true;
            m_audio.Play();
        }

    }
}
