/*
 * Keeps one audio object alive across scenes and fades its volume linearly over eight real-time
 * seconds. The fade runs between the level in DocFileData.music and 40% of it, or silence when
 * SO_MobileLayer reports no background audio. playAudio and endAudio only set up the fade; Update
 * applies it and stops playback when a fade ends below 0.05.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioDebark : MonoBehaviour
{
    public static AudioDebark instance;
    public List<AudioClip> audioList = new List<AudioClip>();
    public AudioClip backgroundClip;
    float start, end;
    float time = 8;

    bool isStart;
    float startTime;

    void Awake()
    {
        // These initialisations run before the duplicate check, so a second copy still runs them
        // before it is destroyed.
        DocFileData.init();

        SO_MobileLayer.init();

        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            name = GetType().ToString();
            DontDestroyOnLoad(this);
        }
    }
    public void endAudio()
    {
        isStart = true;

        start = DocFileData.music;

        if (SO_MobileLayer.checkPlayGameHaveBackgroundAudio())
            end = 0.4f * DocFileData.music;
        else
            end = 0;

        startTime = Time.realtimeSinceStartup;

    }

    public void pauseAudio()
    {
        audio.Pause();
    }

    public void playAudio()
    {
        isStart = true;
        if (SO_MobileLayer.checkPlayGameHaveBackgroundAudio())
            start = 0.4f * DocFileData.music;
        else
            start = 0;
        end = DocFileData.music;

        startTime = Time.realtimeSinceStartup;
        if (end >= 0.05f)
            audio.Play();

    }

    public void resumeAudio()
    {
        if (SO_MobileLayer.checkPlayGameHaveBackgroundAudio() && audio.volume >= 0.05f)
            audio.Play();
    }

    void Update()
    {
        if (isStart)
        {
            if ((Time.realtimeSinceStartup - startTime) <= time)
            {
                // Example: music 1 with background audio makes playAudio fade from 0.4 to 1; after
                // 4 seconds the volume is 4 / 8 * 0.6 + 0.4 = 0.7.
                float tar = (Time.realtimeSinceStartup - startTime) / time * (end - start) + start;

                audio.volume = tar;
            }
            else
            {
                audio.volume = end;
                if (end < 0.05)
                    audio.Stop();
                isStart = false;
            }


        }
    }
}
