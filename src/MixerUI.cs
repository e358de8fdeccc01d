/*
 * Mirrors how full the mixer is with three slot sprites, reading Manager.inMixer from GM every
 * frame. With N ingredients, slots 1 to N show the filled sprite and the rest show empty.
 */
using UnityEngine;

public class MixerUI : MonoBehaviour
{
    public GameObject ui1;
    public GameObject ui2;
    public GameObject ui3;

    public GameObject GM;

    public Sprite empty;
    public Sprite filled;
   

    // Update is called once per frame
    void Update()
    {
        // Only counts 0 to 3 are handled; PutInMixer never lets the list grow past three, and any
        // other count would leave the sprites as they were.
        if (this.GM.GetComponent<Manager>().inMixer.Count == 0)
        {
            this.ui1.GetComponent<SpriteRenderer>().sprite = this.empty;
            this.ui2.GetComponent<SpriteRenderer>().sprite = this.empty;
            this.ui3.GetComponent<SpriteRenderer>().sprite = this.empty;
        }
        else if (this.GM.GetComponent<Manager>().inMixer.Count == 1)
        {
            this.ui1.GetComponent<SpriteRenderer>().sprite = this.filled;
            this.ui2.GetComponent<SpriteRenderer>().sprite = this.empty;
            this.ui3.GetComponent<SpriteRenderer>().sprite = this.empty;
        }
        else if (this.GM.GetComponent<Manager>().inMixer.Count == 2)
        {
            this.ui1.GetComponent<SpriteRenderer>().sprite = this.filled;
            this.ui2.GetComponent<SpriteRenderer>().sprite = this.filled;
            this.ui3.GetComponent<SpriteRenderer>().sprite = this.empty;

        }
        else if (this.GM.GetComponent<Manager>().inMixer.Count == 3)
        {
            this.ui1.GetComponent<SpriteRenderer>().sprite = this.filled;
            this.ui2.GetComponent<SpriteRenderer>().sprite = this.filled;
            this.ui3.GetComponent<SpriteRenderer>().sprite = this.filled;
        }
    }
}
