/*
 * On awake, replaces the clip on the scene object named BackgroundMusic with NewMusic and plays
 * it.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public AudioClip NewMusic;

    public void  Awake (){
        GameObject BGmusic = GameObject.Find("BackgroundMusic");

        BGmusic.audio.clip = NewMusic;
        BGmusic.audio.Play();
    }

}
