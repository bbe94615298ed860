/*
 * Keeps music and SFX volumes in public fields, copied from two sliders that Initialize finds
 * under SliderPanel; Initialize must run before either slider handler, or the handler reads a null
 * slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingUI : MonoBehaviour{
    Slider MusicSlider;
    Slider SFXSlider;
    public float MusicVolume=1;
    public float SFXVolume=1;

    public void Initialize(){
        MusicSlider = transform.FindChild("SliderPanel").FindChild("Music").GetComponent<Slider>();
        SFXSlider = transform.FindChild("SliderPanel").FindChild("SFX").GetComponent<Slider>();
    }

    public void EnterUI(){
    }

    public void LeaveUI(){
    }

    public void MusicSliderValueChange(){
        MusicVolume = MusicSlider.value;
    }

    public void SFXSliderValueChange(){
        SFXVolume = SFXSlider.value;
    }

    public void ReturnToTitleScreen(){
    }
}
