/*
 * Walks the player on the shared tile grid from keyboard input and single-touch swipes, capturing
 * any thief on the target tile before moving. It also plays the capture and one-left voice lines
 * that EnemyScript.Capture schedules. It starts at grid tile (3, 3) and registers itself as
 * LevelScript.player, so thieves can measure their distance to it.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Animator))]
public class PlayerScript : Movable {

	public AudioClip captureSound;
    public AudioClip[] captureSounds;
    public AudioClip[] oneLeftSounds;

    public static bool inputBlocked = true;

    private int zPos = -2;
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector3 currentSwipe;

    void Start () 
    {
        transform.parent = LevelScript.level.transform.parent;
        speed = 150;
        LevelScript.player = this;
		currentTile = LevelScript.tiles[3, 3]; 

		targetPosition = new Vector3(currentTile.xPos, currentTile.yPos, zPos);
		transform.localPosition = targetPosition;
		transform.localScale = new Vector3(100, 100, 1);
	}

    public void PlayerTryMoveTo(Tile nextTile)
    {
        // Captures go into a separate list because Capture removes the thief from
        // LevelScript.enemies, and changing a List while enumerating it throws.
        List<EnemyScript> enemiesToCapture = new List<EnemyScript>();

        foreach (EnemyScript enemy in LevelScript.enemies)
        {
            if (enemy.currentTile.xIndex == nextTile.xIndex && enemy.currentTile.yIndex == nextTile.yIndex)
            {
                enemiesToCapture.Add(enemy);
            }
        }

        foreach (EnemyScript enemy in enemiesToCapture)
        {
            enemy.Capture();
        }

        // Thieves on the target tile are captured whether or not this move then succeeds.
        TryMoveTo(nextTile, zPos);
    }

        void Update () 
    {
        
        bool swipeLeft = false;
        bool swipeRight = false;
        bool swipeUp = false;
        bool swipeDown = false;

        // Only the first touch is read; its start position is kept across frames until that touch
        // ends.
        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if(t.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(t.position.x, t.position.y);
            }
            if(t.phase == TouchPhase.Ended)
            {
                    secondPressPos = new Vector2(t.position.x, t.position.y);
                    currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                    // After normalizing, a swipe counts for an axis only if the other component is
                    // under 0.5, meaning within 30 degrees of that axis. A swipe of (30, 100)
                    // becomes about (0.29, 0.96) and counts as up, while (100, 100) gives 0.71 on
                    // both and triggers nothing.
                    currentSwipe.Normalize();

                    //swipe up
                    if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                    {
                        swipeUp = true;
                    }
                    //swipe down
                    if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                    {
                        swipeDown = true;
                    }
                    //swipe left
                    if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                    {
                        swipeLeft = true;
                    }
                    //swipe right
                    if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                    {
                        swipeRight = true;
                    }
            }
        }
        
        // Keys are read while held, so holding one walks repeatedly, one step each time the
        // previous step finishes; a swipe lasts one frame.
        bool moveLeft = Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) || swipeLeft;
        bool moveRight = Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) || swipeRight;
        bool moveUp = Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W) || swipeUp;
        bool moveDown = Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S) || swipeDown;

		if (isInputReady)
		{
			Animator mAnimator = GetComponent<Animator>();

            // One direction per step, preferring left, then right, up and down.
            if (moveLeft)
			{
				mAnimator.SetTrigger("PlayerLeft");
                PlayerTryMoveTo(LevelScript.tiles[currentTile.xIndex - 1, currentTile.yIndex]);
			}

			else if (moveRight)
			{
				mAnimator.SetTrigger("PlayerRight");
                PlayerTryMoveTo(LevelScript.tiles[currentTile.xIndex + 1, currentTile.yIndex]);
			}

			else if (moveUp)
			{
				mAnimator.SetTrigger("PlayerUp");
                // Up lowers the y index, which raises yPos by 50.
                PlayerTryMoveTo(LevelScript.tiles[currentTile.xIndex, currentTile.yIndex - 1]);
			}

			else if (moveDown)
			{
				mAnimator.SetTrigger("PlayerDown");
                PlayerTryMoveTo(LevelScript.tiles[currentTile.xIndex, currentTile.yIndex + 1]);
			}
			else
			{
				// Set on every ready frame without input.
				mAnimator.SetTrigger("PlayerStop");
			}
		}

        base.Update();
	}

    /// <summary>
    /// Invoke looks the method up by name, so renaming PlayCaptureDialog or PlayOneLeftDialog
    /// breaks these delays.
    /// </summary>
    public void InvokePlayCaptureDialog(float time = 0.0f)
    {
        Invoke("PlayCaptureDialog", time);
    }

    public void InvokePlayOneLeftDialog(float time = 0.0f)
    {
        Invoke("PlayOneLeftDialog", time);
    }

    public void PlayCaptureDialog()
    {
        AudioSource mAudioSource = GetComponent<AudioSource>();
        // Both one-shots start together and overlap: a fixed capture sound and a random voice
        // line.
        mAudioSource.PlayOneShot(captureSound);

        AudioClip clip = captureSounds[Random.Range(0, captureSounds.Length)];        
        mAudioSource.PlayOneShot(clip);
    }

    public void PlayOneLeftDialog()
    {
        AudioClip clip = oneLeftSounds[Random.Range(0, oneLeftSounds.Length)];
        GetComponent<AudioSource>().PlayOneShot(clip);
    }

}
