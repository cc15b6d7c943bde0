/*
 * Layers background music by water level. Every clip plays at once on its own AudioSource, and
 * only the layers up to the current level are faded in. The level is picked each frame from the
 * shared water level and only ever rises.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class BGMManager : MonoBehaviour
{
    [SerializeField] float _fadeTime = 1f;
    [SerializeField] List<AudioClip> _bgms;
    List<AudioSource> _audioSources;
    [SerializeField] List<float> _requireWaterLevels;
    int _currentLevel;
    // Start is called before the first frame update
    void Start()
    {
        _audioSources = GetComponents<AudioSource>().ToList();
        // Requires at least as many AudioSource components on this object as clips, paired by
        // index.
        for (int i = 0; i < _bgms.Count; i++)
        {
            _audioSources[i].clip = _bgms[i];
            _audioSources[i].Play();
        }
        // Fade time zero sets the volumes at once: only layer 0 is heard, and every higher layer
        // starts silent.
        PlayBGM(0);
    }

    // Update is called once per frame
    void Update()
    {
        // Thresholds are checked from the top down with strict comparison. With thresholds 5 and
        // 10, a water level of 12 picks level 2 and a level of 7 picks level 1. The early returns
        // stop a level from being replayed or lowered. The list needs at least three entries.
        if(_requireWaterLevels[2] < GameManager.waterLevel)
        {
            if(_currentLevel >= 2) return;
            _currentLevel = 2;
            PlayBGM(2, _fadeTime);
        }
        else if(_requireWaterLevels[1] < GameManager.waterLevel)
        {
            if(_currentLevel >= 1) return;
            _currentLevel = 1;
            PlayBGM(1, _fadeTime);
        }
    }

    void PlayBGM(int level, float fadeTime = 0f)
    {
        for (int i = 0; i < _bgms.Count; i++)
        {
            // Layers above the level fade to silence and the rest to full volume. For level 1,
            // sources 0 and 1 sound and source 2 is muted.
            if(i > level)
            {
                _audioSources[i].DOFade(0f, fadeTime);
            }
            else
            {
                _audioSources[i].DOFade(1f, fadeTime);
            }
        }
    }
}
