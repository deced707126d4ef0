/*
 * Holds the game's audio clips and the two sources other scripts play them through; on Start the
 * ambience clip plays once on the ambience source.
 */
using UnityEngine;

public class SoundLibrary : MonoBehaviour
{
    [Header("Audio Sources")]
    public AudioSource ambienceSource;
    public AudioSource normalSource;

    [Header("Ambience")]
    public AudioClip ambience;

    [Header("Footsteps")]
    public AudioClip footstepsDirt;
    public AudioClip footstepsGrass;

    [Header("Item Sounds")]
    public AudioClip equip;
    public AudioClip axeHit;
    public AudioClip pickaxeHit;
    public AudioClip hoeHit;
    public AudioClip takeFlower;

    [Header("Environmental Actions")]
    public AudioClip plantSeed;
    public AudioClip treeFall;

    [Header("UI")]
    public AudioClip buttonClick;
    public AudioClip shopOpenClose;
    public AudioClip shopBuy;

    void Start()
    {
        // PlayOneShot plays the clip a single time and does not loop it.
        ambienceSource.PlayOneShot(ambience);
    }
}
