/*
 * Copies the slider's current value into the audio source's volume when VolumeController runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeSound : MonoBehaviour {

    public Slider volumeSlider;
    public AudioSource volumeAudio;

    public void VolumeController()
    {
        volumeAudio.volume = volumeSlider.value;
    }
}
