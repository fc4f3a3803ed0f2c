/*
 * Each frame, sets the pitch of the AudioSource on this object from the level time held by the
 * time-trial game manager.
 */
using NSGamePlay;
using UnityEngine;

namespace NSSoundManager
{
    public class ClsSoundManager : MonoBehaviour
    {
        AudioSource refAudioSource;
        [SerializeField]
        clsGameManagerModeTimeTrial refclsGameManagerModerTimeTrial;

        private void Awake()
        {
            refAudioSource = GetComponent<AudioSource>();
        }
        void Update()
        {
            UpdatePitch();
        }
        private void UpdatePitch()
        {
            // The pitch falls linearly as the level time grows. At _lvlTimeActual 0 it is 1.075,
            // at 15 it is 1.0375, and at 30 it is 1.0. Past 30 it goes below 1.
            refAudioSource.pitch = 1 + (0.075f - (refclsGameManagerModerTimeTrial._lvlTimeActual * 0.075f) / 30f);
        }
    }
}
