/*
 * Fades a day and a night ambience track in and out each frame, following TOD_Sky's IsDay and
 * IsNight. Each source's starting volume, captured at Start, is its full volume. A lerp factor
 * moves toward 1 or 0 at a rate of 1 / fadeTime per second, and a source is disabled once its
 * volume reaches 0.
 */
using UnityEngine;

public class DordevexAmbienceManager : MonoBehaviour
{
    public AudioSource DayAudioSource;
    float DayAudioVolume;
    public AudioSource NightAudioSource;
    float NightAudioVolume;
    float dayLerpTime;
    float nightLerpTime;
    /// <summary>
    /// Seconds for a full fade; with 2, the factor changes by 0.5 per second.
    /// </summary>
    public float fadeTime = 1f;

    private void Start()
    {
        DayAudioVolume = DayAudioSource.volume;
        NightAudioVolume = NightAudioSource.volume;
    }

    void Update ()
    {
        DayAudio();
        NightAudio();
	}

    private void DayAudio()
    {
        // A source with no clip is skipped entirely and keeps its volume.
        if (DayAudioSource.clip != null)
        {
            int dir = TOD_Sky.Instance.IsDay ? 1 : -1;
            // Clamped to 0..1, so the factor rests at full or silent instead of running past
            // either end.
            dayLerpTime = Mathf.Clamp01(dayLerpTime + dir * Time.deltaTime / fadeTime);

            DayAudioSource.volume = Mathf.Lerp(0, DayAudioVolume, dayLerpTime);
            DayAudioSource.enabled = DayAudioSource.volume > 0;
        }
    }

    private void NightAudio()
    {
        if (NightAudioSource.clip != null)
        {
            int dir = TOD_Sky.Instance.IsNight ? 1 : -1;
            nightLerpTime = Mathf.Clamp01(nightLerpTime + dir * Time.deltaTime / fadeTime);

            NightAudioSource.volume = Mathf.Lerp(0, NightAudioVolume, nightLerpTime);
            NightAudioSource.enabled = NightAudioSource.volume > 0;
        }
    }
}
