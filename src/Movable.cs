/*
 * Moves a grid character one tile at a time: TryMoveTo accepts a walkable target only after the
 * previous step has finished, sets a direction trigger and the new target, and Update glides there
 * and marks the character ready again on arrival.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]

public class Movable : MonoBehaviour {

	public Tile currentTile;
	public float speed = 150;
	public Vector3 targetPosition;

	public bool isInputReady = false;

	public bool TryMoveTo(Tile nextTile, float zPos)
	{
		if (isInputReady && LevelScript.isInputReady && nextTile.isWalkable)
		{
			Animator mAnimator = GetComponent<Animator>();

			if (nextTile.xIndex > currentTile.xIndex)
			{
				mAnimator.SetTrigger("PlayerRight");
			}
			else if (nextTile.xIndex < currentTile.xIndex)
			{
				mAnimator.SetTrigger("PlayerLeft");
			}
			else if (nextTile.yIndex > currentTile.yIndex)
			{
				// A higher y index is lower on screen, since yPos falls 50 per index.
				mAnimator.SetTrigger("PlayerDown");
			}

			else if (nextTile.yIndex < currentTile.yIndex)
			{
				mAnimator.SetTrigger("PlayerUp");
			}

			isInputReady = false;
			currentTile = nextTile;

			targetPosition = new Vector3(currentTile.xPos, currentTile.yPos, zPos);

			return true;
		}
		else
		{
			return false;
		}
	}
		
	public void Update()
	{
        //Add movt to the character
		float step = speed * Time.deltaTime;

		if (transform.localPosition != targetPosition)
		{
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPosition, step);
		}
		else if (isInputReady == false)
		{
			isInputReady = true;
		}
	}
}
