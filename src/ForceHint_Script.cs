/*
 * Pulses the scale of the hint visuals, fades a set of materials, and on teardown restores input
 * and the saved allowed-movement count; Start switches the component off and destroys its object
 * at once.
 */
using UnityEngine;

public class ForceHint_Script : MonoBehaviour {
    public static int savedAllowedMovement = 0;
    Material[] blackFGs;

    void Start() {
        //disable script at the beginning
        this.enabled = false;

        Destroy(this.gameObject);
        return;
    }

    void Update() {
        // The sine term is mapped to 0..1, so the scale swings between 0.9 and 1.1.
        GameObject.Find("Hint_Group/Hint_Visual_Group").transform.localScale = Vector3.Lerp(new Vector3(0.9f, 0.9f, 1f), new Vector3(1.1f, 1.1f, 1f), (1f + Mathf.Sin(Time.time * 5f)) * 0.5f);
    }

    public void FadeFG(float lerpValue) {
        for (int i = 0; i < blackFGs.Length; i++)
            blackFGs[i].color = Color32.Lerp(new Color32(255, 255, 255, 0), new Color32(255, 255, 255, 200), lerpValue);
    }

    public void DestroyFadeFG() {
        Input_Script.stopInputsExceptHint = false;
        Shuffle_Script.allowedMovement = savedAllowedMovement;
        this.enabled = false;

        Destroy(this.gameObject);
    }
}
