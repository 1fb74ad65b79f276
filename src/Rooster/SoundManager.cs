/*
 * Plays looping background music and one-shot sound effects, chosen by clip name from lists set in
 * the inspector. The on/off flags are stored in PlayerPrefs under "music" and "sound". Each music
 * clip gets its own child AudioSource on first play, kept in musicList for reuse. Playing a track
 * stops the others unless isReload is set. Instance finds the scene's SoundManager lazily and
 * never creates one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rooster
{
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager ins;

        public static SoundManager Instance
        {
            get
            {
                if (ins == null) ins = FindObjectOfType<SoundManager>();
                return ins;
            }
        }

        public bool debugLevel = false;

        /// <summary>
        /// Clips are looked up by name; SingleOrDefault throws when two clips share a name.
        /// </summary>
        public List<AudioClip> musics;

        [Range(0, 1)]
        public float volume = 1f;

        [Range(0, 1)]
        public float volumeMusic = 1f;

        /// <summary>
        /// One AudioSource per music clip ever played, each named after its clip so it can be found
        /// again.
        /// </summary>
        private List<AudioSource> musicList = new List<AudioSource>();

        public void PlayMusic(string musicName)
        {
            PlayMusic(musicName, false);
        }

        public void PlayMusic(string musicName, bool isReload)
        {
            // With music off nothing is stopped or started here; MusicOff stops the tracks itself.
            if (!IsMusicOn)
            {
                if (debugLevel)
                {
                    Debug.Log("[SoundManager.class] - Is Music Off : " + musicName);
                }
                return;
            }
            var clipMusic = musics.SingleOrDefault(d => d.name == musicName);

            // With isReload set, other tracks keep running, so two tracks can play together.
            if (musicList.Count > 0 && !isReload)
            {
                foreach (var music in musicList)
                {
                    music.Stop();
                }
            }

            // Matches by name: a component's name is its GameObject's name, which was set to the
            // clip's name when it was created.
            var audio = musicList.SingleOrDefault(d => d.name == clipMusic.name);

            if (audio != null)
            {
                // A source that is already playing is left alone, so repeated calls don't restart
                // the track.
                if (!audio.isPlaying)
                {
                    audio.Play();
                    audio.loop = true;
                }
            }
            else
            {
                var go = new GameObject(clipMusic.name);
                go.AddComponent<AudioSource>();
                go.transform.parent = transform;

                var newMusic = go.GetComponent<AudioSource>();

                newMusic.clip = clipMusic;
                newMusic.loop = true;
                // volumeMusic is read only when a source is created; later changes don't reach
                // existing tracks.
                newMusic.volume = volumeMusic;

                newMusic.Play();
                musicList.Add(newMusic);
            }
        }

        public void StopMusic(string music)
        {
            if (musicList.Count > 0)
            {
                var audio = musicList.SingleOrDefault(d => d.name == music);
                if (audio != null)
                {
                    audio.Stop();
                }
            }
        }

        public void StopAllMusic()
        {
            if (musicList.Count > 0)
            {
                foreach (var music in musicList)
                {
                    music.Stop();
                }
            }
        }

        public void MusicOn()
        {
            // Only stores the flag; nothing plays until PlayMusic is called.
            PlayerPrefs.SetInt("music", 1);
        }

        public void MusicOff()
        {
            StopAllMusic();
            PlayerPrefs.SetInt("music", 0);
        }

        public bool IsMusicOn
        {
            get
            {
                // GetInt returns 0 for a missing key, so music, like sound, stays off until
                // MusicOn or SoundOn has been called once.
                return PlayerPrefs.GetInt("music") == 1;
            }
        }

        public List<AudioClip> sounds;

        public void PlaySound(string soundName)
        {
            // Plays at the world origin with the volume field.
            PlaySound(soundName, Vector3.zero, volume);
        }

        /// <summary>
        /// The volume parameter here hides the field of the same name.
        /// </summary>
        public void PlaySound(string soundName, float volume)
        {
            PlaySound(soundName, Vector3.zero, volume);
        }

        public void PlaySound(string soundName, Vector3 position, float volume)
        {
            if (!IsSoundOn)
            {
                if (debugLevel)
                {
                    Debug.Log("[SoundManager.class] - Is Sound Off : " + soundName);
                }
                return;
            }
            var clip = sounds.SingleOrDefault(d => d.name == soundName);
            // PlayClipAtPoint creates a temporary source at the position, which is removed after
            // the clip ends.
            AudioSource.PlayClipAtPoint(clip, position, volume);
        }

        public void SoundOn()
        {
            PlayerPrefs.SetInt("sound", 1);
        }

        public void SoundOff()
        {
            // Only stores the flag; sounds already playing run to their end.
            PlayerPrefs.SetInt("sound", 0);
        }

        public bool IsSoundOn
        {
            get
            {
                return PlayerPrefs.GetInt("sound") == 1;
            }
        }
    }
}
