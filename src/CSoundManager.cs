/*
 * Builds one AudioSource per named clip from the sounds resource folder on a child object, and
 * exposes them through the static s_aSounds dictionary so other scripts can play a sound by name.
 * Muting works globally through AudioListener.volume.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSoundManager : MonoBehaviour {

    public static CSoundManager s_oSoundManager;

    private GameObject _oSoundManager;
    private AudioListener _oAudioListener;

    public static IDictionary<string, AudioSource> s_aSounds = new Dictionary<string, AudioSource>();

    void Awake() {
        // Only the first instance loads sounds; later instances return early and leave the
        // existing dictionary in place.
        if (s_oSoundManager) {
            return;
        }

        s_oSoundManager = GetComponent<CSoundManager>();

        _oSoundManager = new GameObject("SoundManager");
        _oSoundManager.transform.SetParent(gameObject.transform);

        string szPath = "sounds/";
        List<audioType> aAudio = new List<audioType>();
        aAudio.Add(new audioType("soundtrack", 1f, true));
        aAudio.Add(new audioType("press_button", 1f, false));
        aAudio.Add(new audioType("game_over", 1f, false));
        aAudio.Add(new audioType("matching", 1f, false));
        aAudio.Add(new audioType("rollover_tile", 1f, false));
        aAudio.Add(new audioType("win", 1f, false));

        for (int i = 0; i < aAudio.Count; i++) {
            // Keys are the clip names, so a repeated name replaces the earlier entry.
            s_aSounds[aAudio[i].szAudioName] = _addAudio(szPath + aAudio[i].szAudioName, aAudio[i].volume, aAudio[i].loop);
        }

        // Applies CMain's stored audio setting as soon as loading finishes.
        s_oSoundManager.muteAllSounds(!CMain.s_bAudioActive);
        s_aSounds["soundtrack"].Play();
    }

    private AudioSource _addAudio(string szAudioPath, float vol, bool loop) {
        AudioSource oAudioSource = _oSoundManager.AddComponent<AudioSource>();
        oAudioSource.clip = Resources.Load(szAudioPath) as AudioClip;
        oAudioSource.loop = loop;
        oAudioSource.volume = vol;
        return oAudioSource;
    }

    public void muteAllSounds(bool bVal) {
        // Setting the listener volume affects every source at once, including the looping
        // soundtrack.
        if (bVal) {
            AudioListener.volume = 0f;
        } else {
            AudioListener.volume = 1f;
        }
    }
}

public class audioType {
    public bool loop;
    public string szAudioName = string.Empty;
    public float volume = 1f;

    public audioType(string szAudioName, float volume, bool loop) {
        this.szAudioName = szAudioName;
        this.volume = volume;
        this.loop = loop;
    }
}
