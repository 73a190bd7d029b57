/*
 * Plays a clip on a new GameObject named SFX_ plus the clip's name, with the given loop and
 * volume, returning its source.
 */
using UnityEngine;

namespace RalvoRo
{
    public static class SoundManager
    {
        /// <summary>
        /// 播放音效，返回播放它的AudioSource
        /// </summary>
        public static AudioSource PlaySFX(AudioClip clip, bool isLoop, float volume)
        {
            AudioSource source = new GameObject("SFX_" + clip.name).AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = isLoop;
            source.volume = volume;
            source.Play();
            return source;
        }
    }
}
