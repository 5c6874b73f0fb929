using UnityEngine;

/// <summary>
/// The game's sound layer on the ConfigSound rows. Clips load from Resources "Sound/" + row.Name
/// and play through AudioSource components on one kept GameObject named "Voice", made on first
/// use. Sound effects play only while sound is on; the looping background music ("Common:bg")
/// plays only while music is on.
/// </summary>
public static class Voice
{
    const string bgMusicKey = "Common:bg";

    static GameObject voiceObj;
    static AudioSource effectSource;    // 音效
    static AudioSource musicSource;     // 背景音乐

    static bool isVoice = true;
    static bool isMusic = true;
    static bool isBgMusicPlay;          // 已经开始播放背景音乐

    static void Init()
    {
        if (voiceObj)
        {
            return;
        }
        voiceObj = new GameObject("Voice");
        Object.DontDestroyOnLoad(voiceObj);
        effectSource = voiceObj.AddComponent<AudioSource>();
        musicSource = voiceObj.AddComponent<AudioSource>();
    }

    static bool GetClip(string key, out ConfigSound config, out AudioClip clip)
    {
        clip = null;
        config = ConfigSound.Tem(key);
        if (config == null)
        {
            Debug.LogError("配置表<ConfigSound>中没有<" + key + ">");
            return false;
        }
        clip = Resources.Load<AudioClip>("Sound/" + config.Name);
        if (clip == null)
        {
            Debug.LogError("没有找到音频<Sound/" + config.Name + ">");
            return false;
        }
        return true;
    }

    /// <summary>
    /// 音效开关
    /// </summary>
    public static void SetVoice(bool isOn)
    {
        isVoice = isOn;
    }

    /// <summary>
    /// 音乐开关，关闭时停止背景音乐；applyNow 时打开立即重新播放
    /// </summary>
    public static void SetMusic(bool isOn, bool applyNow)
    {
        isMusic = isOn;
        if (!isMusic)
        {
            if (musicSource && musicSource.isPlaying)
            {
                musicSource.Stop();
            }
        }
        else if (applyNow && isBgMusicPlay)
        {
            PlayMusic();
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public static void PlayBgMusic()
    {
        isBgMusicPlay = true;
        if (isMusic)
        {
            PlayMusic();
        }
    }

    static void PlayMusic()
    {
        Init();
        if (musicSource.isPlaying)
        {
            return;
        }
        if (!GetClip(bgMusicKey, out ConfigSound config, out AudioClip clip))
        {
            return;
        }
        musicSource.clip = clip;
        musicSource.loop = config.IsLoop;
        musicSource.volume = config.Volume;
        musicSource.Play();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public static void PlayEffect(string key)
    {
        if (!isVoice)
        {
            return;
        }
        Init();
        if (!GetClip(key, out ConfigSound config, out AudioClip clip))
        {
            return;
        }
        effectSource.PlayOneShot(clip, config.Volume);
    }
}
