/*
 * Moves a UI character horizontally through an intro menu. While moveCamera.camActive is set,
 * FixedUpdate advances moveFloat toward 0 at myTime units per second, applies it as the anchored X
 * position and sets animator flags. yesButtons flips the character and sends it back toward -210
 * while switching on the camera.
 */
using UnityEngine;

public class swagRunner : MonoBehaviour {
    public Animator animator;
    public moveCamera moveSystem;
    public RectTransform menuShowwer;
    public float moveFloat;
    public bool yesButton, firstTime;
    /// <summary>
    /// Static, so its value carries across instances and scenes. It decides the "Gothit" flag once
    /// the character reaches 0.
    /// </summary>
    public static bool gotHit = false;
    public float myTime = 7.2f;

    void Awake() {
        moveSystem.cameraActive = false;
        animator.SetBool("Run", false);
        animator.SetBool("SkipButton", true);
    }

    void Start() {
        GetComponent<RectTransform>().anchoredPosition = new Vector2(moveFloat, 0);
    }
    
    void FixedUpdate () {
        if (moveCamera.camActive)
        {
            GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            // Moving forward: passing -50 raises "ShowStart" on the first visit or "StartButtons"
            // otherwise, on every step beyond that point.
            if (!yesButton)
            {
                moveFloat += (myTime * Time.deltaTime);
                if (moveFloat >= -50.0f)
                {
                    if (!firstTime)
                    {
                        animator.SetBool("ShowStart", true);
                    }
                    else {
                        animator.SetBool("StartButtons", true);
                    }
                }
            }
            else
            {
                // Moving back: moveFloat steps down until it drops below -209, then snaps to
                // exactly -210 so the exact equality test below can match.
                if (moveFloat >= -209.0f)
                {
                    moveFloat -= (myTime * Time.deltaTime);
                }
                else
                {
                    moveFloat = -210.0f;
                }
            }

            // At 0 the position is clamped and running stops, with "Gothit" set to the opposite of
            // gotHit. In every other state except the final back position, "Run" stays true and
            // the position is applied.
            if (moveFloat >= 0.0f && !yesButton)
            {
                moveFloat = 0;
                if (!gotHit)
                {
                    animator.SetBool("Gothit", true);
                }
                else
                {
                    animator.SetBool("Gothit", false);
                }
                animator.SetBool("Run", false);
            }
            else if (moveFloat == -210.0f && yesButton)
            {
                animator.SetBool("Run", false);
                GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                GetComponent<RectTransform>().anchoredPosition = new Vector2(moveFloat, 0);
            } else
            {
                animator.SetBool("Run", true);
                GetComponent<RectTransform>().anchoredPosition = new Vector2(moveFloat, 0);
            }
        }
    }

    /// <summary>
    /// Mirrors the character with a negative X scale; the return branch resets the scale once it
    /// reaches -210.
    /// </summary>
    public void yesButtons() {
        GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
        yesButton = true;
        animator.SetBool("SkipButton", true);
        animator.SetBool("ShowStart", false);
        moveSystem.cameraActive = true;
    }
}
